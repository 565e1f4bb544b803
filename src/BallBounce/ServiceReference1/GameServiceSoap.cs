namespace BallBounce.ServiceReference1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference1.GameServiceSoap")]
    public interface GameServiceSoap {

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/UpdateDataBase", ReplyAction="*")]
        System.IAsyncResult BeginUpdateDataBase(BallBounce.ServiceReference1.UpdateDataBaseRequest request, System.AsyncCallback callback, object asyncState);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetDataTable", ReplyAction="*")]
        System.IAsyncResult BeginGetDataTable(BallBounce.ServiceReference1.GetDataTableRequest request, System.AsyncCallback callback, object asyncState);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/InsertHighScore", ReplyAction="*")]
        System.IAsyncResult BeginInsertHighScore(BallBounce.ServiceReference1.InsertHighScoreRequest request, System.AsyncCallback callback, object asyncState);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetHighScores", ReplyAction="*")]
        System.IAsyncResult BeginGetHighScores(BallBounce.ServiceReference1.GetHighScoresRequest request, System.AsyncCallback callback, object asyncState);
        
        UpdateDataBaseResponse EndUpdateDataBase(System.IAsyncResult result);

        GetDataTableResponse EndGetDataTable(System.IAsyncResult result);

        InsertHighScoreResponse EndInsertHighScore(System.IAsyncResult result);

        GetHighScoresResponse EndGetHighScores(System.IAsyncResult result);
    }
}
