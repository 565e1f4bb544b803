// Stand-in for the site's GameService.asmx: runs the SQL that the game sends against the database.
using System.ServiceModel;

namespace GameService
{
    [ServiceContract(Namespace = "http://tempuri.org/")]
    public interface IGameService
    {
        /// <summary>The rows as DataSet XML: NewDataSet, a Table element a row, a child a column.</summary>
        [OperationContract]
        string GetDataTable(string Sql);

        [OperationContract]
        bool UpdateDataBase(string Sql);
    }

    public class GameService : IGameService
    {
        private readonly GameDatabase _database;

        public GameService(GameDatabase database) { _database = database; }

        public string GetDataTable(string Sql) { return _database.Query(Sql); }

        public bool UpdateDataBase(string Sql)
        {
            _database.Execute(Sql);
            return true;
        }
    }
}
