namespace BallBounce.ServiceReference1 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfString", Namespace="http://tempuri.org/", ItemName="string")]
    public class ArrayOfString : System.Collections.Generic.List<string> {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UpdateDataBaseRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UpdateDataBase", Namespace="http://tempuri.org/", Order=0)]
        public BallBounce.ServiceReference1.UpdateDataBaseRequestBody Body;
        
        public UpdateDataBaseRequest() {
        }
        
        public UpdateDataBaseRequest(BallBounce.ServiceReference1.UpdateDataBaseRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class UpdateDataBaseRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Sql;
        
        public UpdateDataBaseRequestBody() {
        }
        
        public UpdateDataBaseRequestBody(string Sql) {
            this.Sql = Sql;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UpdateDataBaseResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UpdateDataBaseResponse", Namespace="http://tempuri.org/", Order=0)]
        public BallBounce.ServiceReference1.UpdateDataBaseResponseBody Body;
        
        public UpdateDataBaseResponse() {
        }
        
        public UpdateDataBaseResponse(BallBounce.ServiceReference1.UpdateDataBaseResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class UpdateDataBaseResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool UpdateDataBaseResult;
        
        public UpdateDataBaseResponseBody() {
        }
        
        public UpdateDataBaseResponseBody(bool UpdateDataBaseResult) {
            this.UpdateDataBaseResult = UpdateDataBaseResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetDataTableRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetDataTable", Namespace="http://tempuri.org/", Order=0)]
        public BallBounce.ServiceReference1.GetDataTableRequestBody Body;
        
        public GetDataTableRequest() {
        }
        
        public GetDataTableRequest(BallBounce.ServiceReference1.GetDataTableRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetDataTableRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Sql;
        
        public GetDataTableRequestBody() {
        }
        
        public GetDataTableRequestBody(string Sql) {
            this.Sql = Sql;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetDataTableResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetDataTableResponse", Namespace="http://tempuri.org/", Order=0)]
        public BallBounce.ServiceReference1.GetDataTableResponseBody Body;
        
        public GetDataTableResponse() {
        }
        
        public GetDataTableResponse(BallBounce.ServiceReference1.GetDataTableResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetDataTableResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetDataTableResult;
        
        public GetDataTableResponseBody() {
        }
        
        public GetDataTableResponseBody(string GetDataTableResult) {
            this.GetDataTableResult = GetDataTableResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class InsertHighScoreRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="InsertHighScore", Namespace="http://tempuri.org/", Order=0)]
        public BallBounce.ServiceReference1.InsertHighScoreRequestBody Body;
        
        public InsertHighScoreRequest() {
        }
        
        public InsertHighScoreRequest(BallBounce.ServiceReference1.InsertHighScoreRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class InsertHighScoreRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string name;
                [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int score;
        
        public InsertHighScoreRequestBody() {
        }
        
        public InsertHighScoreRequestBody(string name, int score) {
            this.name = name;
            this.score = score;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class InsertHighScoreResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="InsertHighScoreResponse", Namespace="http://tempuri.org/", Order=0)]
        public BallBounce.ServiceReference1.InsertHighScoreResponseBody Body;
        
        public InsertHighScoreResponse() {
        }
        
        public InsertHighScoreResponse(BallBounce.ServiceReference1.InsertHighScoreResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class InsertHighScoreResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool InsertHighScoreResult;
        
        public InsertHighScoreResponseBody() {
        }
        
        public InsertHighScoreResponseBody(bool InsertHighScoreResult) {
            this.InsertHighScoreResult = InsertHighScoreResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetHighScoresRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetHighScores", Namespace="http://tempuri.org/", Order=0)]
        public BallBounce.ServiceReference1.GetHighScoresRequestBody Body;
        
        public GetHighScoresRequest() {
        }
        
        public GetHighScoresRequest(BallBounce.ServiceReference1.GetHighScoresRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetHighScoresRequestBody {
        
        public GetHighScoresRequestBody() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetHighScoresResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetHighScoresResponse", Namespace="http://tempuri.org/", Order=0)]
        public BallBounce.ServiceReference1.GetHighScoresResponseBody Body;
        
        public GetHighScoresResponse() {
        }
        
        public GetHighScoresResponse(BallBounce.ServiceReference1.GetHighScoresResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetHighScoresResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public BallBounce.ServiceReference1.ArrayOfString GetHighScoresResult;
        
        public GetHighScoresResponseBody() {
        }
        
        public GetHighScoresResponseBody(BallBounce.ServiceReference1.ArrayOfString GetHighScoresResult) {
            this.GetHighScoresResult = GetHighScoresResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class UpdateDataBaseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public UpdateDataBaseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class GetDataTableCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetDataTableCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class InsertHighScoreCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public InsertHighScoreCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class GetHighScoresCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetHighScoresCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public BallBounce.ServiceReference1.ArrayOfString Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((BallBounce.ServiceReference1.ArrayOfString)(this.results[0]));
            }
        }
    }
}
