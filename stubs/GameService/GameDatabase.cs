// Stand-in for the site's SQL Server database: a SQLite file with the game's two tables, made on
// first start, and the few SQL Server forms that the game sends turned into SQLite's.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace GameService
{
    public class GameDatabase
    {
        private const string Schema =
            "create table if not exists ball_levels (ID integer primary key autoincrement, LevelName text, Description text, " +
            "BallX real, BallY real, GoalX real, GoalY real, WallData text, HoleNumber integer, Par integer, CourseName text, SignX real, SignY real);" +
            "create table if not exists SilverPuttHighScores (ID integer primary key autoincrement, Name text, Score integer, Time text, Date text);";

        private readonly string _connection;

        public GameDatabase(string path)
        {
            _connection = new SqliteConnectionStringBuilder { DataSource = path }.ToString();
            Execute(Schema);
        }

        public string Query(string sql)
        {
            StringBuilder xml = new StringBuilder("<NewDataSet>");
            using (SqliteConnection db = Open())
            using (SqliteCommand command = new SqliteCommand(Translate(db, sql), db))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    xml.Append("<Table>");
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        if (reader.IsDBNull(i)) continue;
                        // Element text escapes only what XmlWriter escapes there: &, < and >.
                        string value = Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture).Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
                        xml.Append('<').Append(reader.GetName(i)).Append('>').Append(value).Append("</").Append(reader.GetName(i)).Append('>');
                    }
                    xml.Append("</Table>");
                }
            }
            return xml.Append("</NewDataSet>").ToString();
        }

        public void Execute(string sql)
        {
            using (SqliteConnection db = Open())
            using (SqliteCommand command = new SqliteCommand(Translate(db, sql), db))
            {
                command.ExecuteNonQuery();
            }
        }

        private SqliteConnection Open()
        {
            SqliteConnection db = new SqliteConnection(_connection);
            db.Open();
            return db;
        }

        /// <summary>"select top N ..." gets "limit N", getdate() and isnull() their SQLite names, and
        /// "insert into T select ..." the list of T's columns after ID, which SQL Server fills itself.</summary>
        internal static string Translate(SqliteConnection db, string sql)
        {
            // getdate() gives the server's local time as a datetime, but SQLite's datetime('now')
            // gives UTC as text in the form yyyy-MM-dd HH:mm:ss.
            sql = Regex.Replace(sql, @"\bgetdate\(\)", "datetime('now')", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bisnull\(", "ifnull(", RegexOptions.IgnoreCase);
            // Only a top at the very start of the statement is rewritten; a select top inside a
            // subquery or a union is passed on as it is, and SQLite rejects it.
            Match top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s+", RegexOptions.IgnoreCase);
            if (top.Success) sql = "select " + sql.Substring(top.Length) + " limit " + top.Groups[1].Value;
            Match insert = Regex.Match(sql, @"^\s*insert\s+into\s+(\w+)\s+select\s", RegexOptions.IgnoreCase);
            if (insert.Success)
            {
                List<string> columns = new List<string>();
                using (SqliteCommand command = new SqliteCommand("select name from pragma_table_info($table) where name <> 'ID' order by cid", db))
                {
                    command.Parameters.AddWithValue("$table", insert.Groups[1].Value);
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read()) columns.Add(reader.GetString(0));
                    }
                }
                sql = sql.Insert(insert.Groups[1].Index + insert.Groups[1].Length, " (" + string.Join(",", columns) + ")");
            }
            return sql;
        }
    }
}
