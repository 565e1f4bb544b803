namespace BallBounce.ServiceReference1 {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class GameServiceSoapClient : System.ServiceModel.ClientBase<GameServiceSoap>, GameServiceSoap {
        
        private System.ServiceModel.ClientBase<GameServiceSoap>.BeginOperationDelegate onBeginUpdateDataBaseDelegate;
        
        private System.ServiceModel.ClientBase<GameServiceSoap>.EndOperationDelegate onEndUpdateDataBaseDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateDataBaseCompletedDelegate;
        
        private System.ServiceModel.ClientBase<GameServiceSoap>.BeginOperationDelegate onBeginGetDataTableDelegate;
        
        private System.ServiceModel.ClientBase<GameServiceSoap>.EndOperationDelegate onEndGetDataTableDelegate;
        
        private System.Threading.SendOrPostCallback onGetDataTableCompletedDelegate;
        
        private System.ServiceModel.ClientBase<GameServiceSoap>.BeginOperationDelegate onBeginInsertHighScoreDelegate;
        
        private System.ServiceModel.ClientBase<GameServiceSoap>.EndOperationDelegate onEndInsertHighScoreDelegate;
        
        private System.Threading.SendOrPostCallback onInsertHighScoreCompletedDelegate;
        
        private System.ServiceModel.ClientBase<GameServiceSoap>.BeginOperationDelegate onBeginGetHighScoresDelegate;
        
        private System.ServiceModel.ClientBase<GameServiceSoap>.EndOperationDelegate onEndGetHighScoresDelegate;
        
        private System.Threading.SendOrPostCallback onGetHighScoresCompletedDelegate;
        
        private System.ServiceModel.ClientBase<GameServiceSoap>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<GameServiceSoap>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<GameServiceSoap>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<GameServiceSoap>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public GameServiceSoapClient() : 
                base(new System.ServiceModel.BasicHttpBinding(), new System.ServiceModel.EndpointAddress(ClientConfigAddress())) {
        }
        
        // Silverlight read the endpoint from ServiceReferences.ClientConfig, which is embedded in the assembly.
        private static string ClientConfigAddress() {
            using (System.IO.Stream config = typeof(GameServiceSoapClient).Assembly.GetManifestResourceStream("ServiceReferences.ClientConfig")) {
                return System.Linq.Enumerable.First(System.Xml.Linq.XDocument.Load(config).Descendants("endpoint")).Attribute("address").Value;
            }
        }
        
        public GameServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public GameServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public GameServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public GameServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<UpdateDataBaseCompletedEventArgs> UpdateDataBaseCompleted;
        
        public event System.EventHandler<GetDataTableCompletedEventArgs> GetDataTableCompleted;
        
        public event System.EventHandler<InsertHighScoreCompletedEventArgs> InsertHighScoreCompleted;
        
        public event System.EventHandler<GetHighScoresCompletedEventArgs> GetHighScoresCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GameServiceSoap.BeginUpdateDataBase(UpdateDataBaseRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateDataBase(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginUpdateDataBase(string Sql, System.AsyncCallback callback, object asyncState) {
            UpdateDataBaseRequest inValue = new UpdateDataBaseRequest();
            inValue.Body = new UpdateDataBaseRequestBody();
            inValue.Body.Sql = Sql;
            return ((GameServiceSoap)(this)).BeginUpdateDataBase(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateDataBaseResponse GameServiceSoap.EndUpdateDataBase(System.IAsyncResult result) {
            return base.Channel.EndUpdateDataBase(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool EndUpdateDataBase(System.IAsyncResult result) {
            UpdateDataBaseResponse retVal = ((GameServiceSoap)(this)).EndUpdateDataBase(result);
            return retVal.Body.UpdateDataBaseResult;
        }
        
        private System.IAsyncResult OnBeginUpdateDataBase(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Sql = ((string)(inValues[0]));
            return this.BeginUpdateDataBase(Sql, callback, asyncState);
        }
        
        private object[] OnEndUpdateDataBase(System.IAsyncResult result) {
            bool retVal = this.EndUpdateDataBase(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpdateDataBaseCompleted(object state) {
            if ((this.UpdateDataBaseCompleted != null)) {
                System.ServiceModel.ClientBase<GameServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<GameServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateDataBaseCompleted(this, new UpdateDataBaseCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateDataBaseAsync(string Sql) {
            this.UpdateDataBaseAsync(Sql, null);
        }
        
        public void UpdateDataBaseAsync(string Sql, object userState) {
            if ((this.onBeginUpdateDataBaseDelegate == null)) {
                this.onBeginUpdateDataBaseDelegate = new System.ServiceModel.ClientBase<GameServiceSoap>.BeginOperationDelegate(this.OnBeginUpdateDataBase);
            }
            if ((this.onEndUpdateDataBaseDelegate == null)) {
                this.onEndUpdateDataBaseDelegate = new System.ServiceModel.ClientBase<GameServiceSoap>.EndOperationDelegate(this.OnEndUpdateDataBase);
            }
            if ((this.onUpdateDataBaseCompletedDelegate == null)) {
                this.onUpdateDataBaseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateDataBaseCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateDataBaseDelegate, new object[] {
                        Sql}, this.onEndUpdateDataBaseDelegate, this.onUpdateDataBaseCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GameServiceSoap.BeginGetDataTable(GetDataTableRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDataTable(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetDataTable(string Sql, System.AsyncCallback callback, object asyncState) {
            GetDataTableRequest inValue = new GetDataTableRequest();
            inValue.Body = new GetDataTableRequestBody();
            inValue.Body.Sql = Sql;
            return ((GameServiceSoap)(this)).BeginGetDataTable(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDataTableResponse GameServiceSoap.EndGetDataTable(System.IAsyncResult result) {
            return base.Channel.EndGetDataTable(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private string EndGetDataTable(System.IAsyncResult result) {
            GetDataTableResponse retVal = ((GameServiceSoap)(this)).EndGetDataTable(result);
            return retVal.Body.GetDataTableResult;
        }
        
        private System.IAsyncResult OnBeginGetDataTable(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Sql = ((string)(inValues[0]));
            return this.BeginGetDataTable(Sql, callback, asyncState);
        }
        
        private object[] OnEndGetDataTable(System.IAsyncResult result) {
            string retVal = this.EndGetDataTable(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDataTableCompleted(object state) {
            if ((this.GetDataTableCompleted != null)) {
                System.ServiceModel.ClientBase<GameServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<GameServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDataTableCompleted(this, new GetDataTableCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDataTableAsync(string Sql) {
            this.GetDataTableAsync(Sql, null);
        }
        
        public void GetDataTableAsync(string Sql, object userState) {
            if ((this.onBeginGetDataTableDelegate == null)) {
                this.onBeginGetDataTableDelegate = new System.ServiceModel.ClientBase<GameServiceSoap>.BeginOperationDelegate(this.OnBeginGetDataTable);
            }
            if ((this.onEndGetDataTableDelegate == null)) {
                this.onEndGetDataTableDelegate = new System.ServiceModel.ClientBase<GameServiceSoap>.EndOperationDelegate(this.OnEndGetDataTable);
            }
            if ((this.onGetDataTableCompletedDelegate == null)) {
                this.onGetDataTableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDataTableCompleted);
            }
            base.InvokeAsync(this.onBeginGetDataTableDelegate, new object[] {
                        Sql}, this.onEndGetDataTableDelegate, this.onGetDataTableCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GameServiceSoap.BeginInsertHighScore(InsertHighScoreRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginInsertHighScore(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginInsertHighScore(string name, int score, System.AsyncCallback callback, object asyncState) {
            InsertHighScoreRequest inValue = new InsertHighScoreRequest();
            inValue.Body = new InsertHighScoreRequestBody();
            inValue.Body.name = name;
            inValue.Body.score = score;
            return ((GameServiceSoap)(this)).BeginInsertHighScore(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InsertHighScoreResponse GameServiceSoap.EndInsertHighScore(System.IAsyncResult result) {
            return base.Channel.EndInsertHighScore(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool EndInsertHighScore(System.IAsyncResult result) {
            InsertHighScoreResponse retVal = ((GameServiceSoap)(this)).EndInsertHighScore(result);
            return retVal.Body.InsertHighScoreResult;
        }
        
        private System.IAsyncResult OnBeginInsertHighScore(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string name = ((string)(inValues[0]));
            int score = ((int)(inValues[1]));
            return this.BeginInsertHighScore(name, score, callback, asyncState);
        }
        
        private object[] OnEndInsertHighScore(System.IAsyncResult result) {
            bool retVal = this.EndInsertHighScore(result);
            return new object[] {
                    retVal};
        }
        
        private void OnInsertHighScoreCompleted(object state) {
            if ((this.InsertHighScoreCompleted != null)) {
                System.ServiceModel.ClientBase<GameServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<GameServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.InsertHighScoreCompleted(this, new InsertHighScoreCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void InsertHighScoreAsync(string name, int score) {
            this.InsertHighScoreAsync(name, score, null);
        }
        
        public void InsertHighScoreAsync(string name, int score, object userState) {
            if ((this.onBeginInsertHighScoreDelegate == null)) {
                this.onBeginInsertHighScoreDelegate = new System.ServiceModel.ClientBase<GameServiceSoap>.BeginOperationDelegate(this.OnBeginInsertHighScore);
            }
            if ((this.onEndInsertHighScoreDelegate == null)) {
                this.onEndInsertHighScoreDelegate = new System.ServiceModel.ClientBase<GameServiceSoap>.EndOperationDelegate(this.OnEndInsertHighScore);
            }
            if ((this.onInsertHighScoreCompletedDelegate == null)) {
                this.onInsertHighScoreCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnInsertHighScoreCompleted);
            }
            base.InvokeAsync(this.onBeginInsertHighScoreDelegate, new object[] {
                        name,
                        score}, this.onEndInsertHighScoreDelegate, this.onInsertHighScoreCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GameServiceSoap.BeginGetHighScores(GetHighScoresRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetHighScores(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetHighScores(System.AsyncCallback callback, object asyncState) {
            GetHighScoresRequest inValue = new GetHighScoresRequest();
            inValue.Body = new GetHighScoresRequestBody();
            return ((GameServiceSoap)(this)).BeginGetHighScores(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetHighScoresResponse GameServiceSoap.EndGetHighScores(System.IAsyncResult result) {
            return base.Channel.EndGetHighScores(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ArrayOfString EndGetHighScores(System.IAsyncResult result) {
            GetHighScoresResponse retVal = ((GameServiceSoap)(this)).EndGetHighScores(result);
            return retVal.Body.GetHighScoresResult;
        }
        
        private System.IAsyncResult OnBeginGetHighScores(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetHighScores(callback, asyncState);
        }
        
        private object[] OnEndGetHighScores(System.IAsyncResult result) {
            ArrayOfString retVal = this.EndGetHighScores(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetHighScoresCompleted(object state) {
            if ((this.GetHighScoresCompleted != null)) {
                System.ServiceModel.ClientBase<GameServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<GameServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetHighScoresCompleted(this, new GetHighScoresCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetHighScoresAsync() {
            this.GetHighScoresAsync(null);
        }
        
        public void GetHighScoresAsync(object userState) {
            if ((this.onBeginGetHighScoresDelegate == null)) {
                this.onBeginGetHighScoresDelegate = new System.ServiceModel.ClientBase<GameServiceSoap>.BeginOperationDelegate(this.OnBeginGetHighScores);
            }
            if ((this.onEndGetHighScoresDelegate == null)) {
                this.onEndGetHighScoresDelegate = new System.ServiceModel.ClientBase<GameServiceSoap>.EndOperationDelegate(this.OnEndGetHighScores);
            }
            if ((this.onGetHighScoresCompletedDelegate == null)) {
                this.onGetHighScoresCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetHighScoresCompleted);
            }
            base.InvokeAsync(this.onBeginGetHighScoresDelegate, null, this.onEndGetHighScoresDelegate, this.onGetHighScoresCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<GameServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<GameServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<GameServiceSoap>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<GameServiceSoap>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<GameServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<GameServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<GameServiceSoap>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<GameServiceSoap>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override GameServiceSoap CreateChannel() {
            return new GameServiceSoapClientChannel(this);
        }
        
        private class GameServiceSoapClientChannel : System.ServiceModel.ClientBase<GameServiceSoap>.ChannelBase<GameServiceSoap>, GameServiceSoap {
            
            public GameServiceSoapClientChannel(System.ServiceModel.ClientBase<GameServiceSoap> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginUpdateDataBase(UpdateDataBaseRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("UpdateDataBase", _args, callback, asyncState);
                return _result;
            }
            
            public UpdateDataBaseResponse EndUpdateDataBase(System.IAsyncResult result) {
                object[] _args = new object[0];
                UpdateDataBaseResponse _result = ((UpdateDataBaseResponse)(base.EndInvoke("UpdateDataBase", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetDataTable(GetDataTableRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetDataTable", _args, callback, asyncState);
                return _result;
            }
            
            public GetDataTableResponse EndGetDataTable(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetDataTableResponse _result = ((GetDataTableResponse)(base.EndInvoke("GetDataTable", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginInsertHighScore(InsertHighScoreRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("InsertHighScore", _args, callback, asyncState);
                return _result;
            }
            
            public InsertHighScoreResponse EndInsertHighScore(System.IAsyncResult result) {
                object[] _args = new object[0];
                InsertHighScoreResponse _result = ((InsertHighScoreResponse)(base.EndInvoke("InsertHighScore", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetHighScores(GetHighScoresRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetHighScores", _args, callback, asyncState);
                return _result;
            }
            
            public GetHighScoresResponse EndGetHighScores(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetHighScoresResponse _result = ((GetHighScoresResponse)(base.EndInvoke("GetHighScores", _args, result)));
                return _result;
            }
        }
    }
}
