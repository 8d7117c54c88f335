namespace Ixdenex.Middleware.CorePlugin.TigerOldOCS {
    using System.ComponentModel;
    using System.Runtime.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AppInstanceStatus", Namespace="http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")]
    public enum AppInstanceStatus : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Normal = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Stop = 1,
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CheckStatus", Namespace="http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")]
    public enum CheckStatus : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnCheck = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HasCheck = 1,
    }
    
    public partial class CustomerServiceClient : System.ServiceModel.ClientBase<Ixdenex.Middleware.CorePlugin.TigerOldOCS.ICustomerService>, Ixdenex.Middleware.CorePlugin.TigerOldOCS.ICustomerService {
                
        private object[] OnEndSaveDataTable(System.IAsyncResult result) {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean retVal = this.EndSaveDataTable(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSaveDataTableCompleted(object state) {
            if ((this.SaveDataTableCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SaveDataTableCompleted(this, new SaveDataTableCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveDataTableAsync(System.Data.DataTable dt, string[] executeSql) {
            this.SaveDataTableAsync(dt, executeSql, null);
        }
        
        public void SaveDataTableAsync(System.Data.DataTable dt, string[] executeSql, object userState) {
            if ((this.onBeginSaveDataTableDelegate == null)) {
                this.onBeginSaveDataTableDelegate = new BeginOperationDelegate(this.OnBeginSaveDataTable);
            }
            if ((this.onEndSaveDataTableDelegate == null)) {
                this.onEndSaveDataTableDelegate = new EndOperationDelegate(this.OnEndSaveDataTable);
            }
            if ((this.onSaveDataTableCompletedDelegate == null)) {
                this.onSaveDataTableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveDataTableCompleted);
            }
            base.InvokeAsync(this.onBeginSaveDataTableDelegate, new object[] {
                        dt,
                        executeSql}, this.onEndSaveDataTableDelegate, this.onSaveDataTableCompletedDelegate, userState);
        }
        
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfDataTableymujubN2 GetDataTable(string tableName) {
            return base.Channel.GetDataTable(tableName);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDataTable(string tableName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDataTable(tableName, callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfDataTableymujubN2 EndGetDataTable(System.IAsyncResult result) {
            return base.Channel.EndGetDataTable(result);
        }
        
        private System.IAsyncResult OnBeginGetDataTable(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tableName = ((string)(inValues[0]));
            return this.BeginGetDataTable(tableName, callback, asyncState);
        }
        
        private object[] OnEndGetDataTable(System.IAsyncResult result) {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfDataTableymujubN2 retVal = this.EndGetDataTable(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDataTableCompleted(object state) {
            if ((this.GetDataTableCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetDataTableCompleted(this, new GetDataTableCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDataTableAsync(string tableName) {
            this.GetDataTableAsync(tableName, null);
        }
        
        public void GetDataTableAsync(string tableName, object userState) {
            if ((this.onBeginGetDataTableDelegate == null)) {
                this.onBeginGetDataTableDelegate = new BeginOperationDelegate(this.OnBeginGetDataTable);
            }
            if ((this.onEndGetDataTableDelegate == null)) {
                this.onEndGetDataTableDelegate = new EndOperationDelegate(this.OnEndGetDataTable);
            }
            if ((this.onGetDataTableCompletedDelegate == null)) {
                this.onGetDataTableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDataTableCompleted);
            }
            base.InvokeAsync(this.onBeginGetDataTableDelegate, new object[] {
                        tableName}, this.onEndGetDataTableDelegate, this.onGetDataTableCompletedDelegate, userState);
        }
        
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean UpdateDataSet(System.Data.DataSet ds, string[] executeSql) {
            return base.Channel.UpdateDataSet(ds, executeSql);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateDataSet(System.Data.DataSet ds, string[] executeSql, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateDataSet(ds, executeSql, callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean EndUpdateDataSet(System.IAsyncResult result) {
            return base.Channel.EndUpdateDataSet(result);
        }
        
        private System.IAsyncResult OnBeginUpdateDataSet(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Data.DataSet ds = ((System.Data.DataSet)(inValues[0]));
            string[] executeSql = ((string[])(inValues[1]));
            return this.BeginUpdateDataSet(ds, executeSql, callback, asyncState);
        }
        
        private object[] OnEndUpdateDataSet(System.IAsyncResult result) {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean retVal = this.EndUpdateDataSet(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpdateDataSetCompleted(object state) {
            if ((this.UpdateDataSetCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateDataSetCompleted(this, new UpdateDataSetCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateDataSetAsync(System.Data.DataSet ds, string[] executeSql) {
            this.UpdateDataSetAsync(ds, executeSql, null);
        }
        
        public void UpdateDataSetAsync(System.Data.DataSet ds, string[] executeSql, object userState) {
            if ((this.onBeginUpdateDataSetDelegate == null)) {
                this.onBeginUpdateDataSetDelegate = new BeginOperationDelegate(this.OnBeginUpdateDataSet);
            }
            if ((this.onEndUpdateDataSetDelegate == null)) {
                this.onEndUpdateDataSetDelegate = new EndOperationDelegate(this.OnEndUpdateDataSet);
            }
            if ((this.onUpdateDataSetCompletedDelegate == null)) {
                this.onUpdateDataSetCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateDataSetCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateDataSetDelegate, new object[] {
                        ds,
                        executeSql}, this.onEndUpdateDataSetDelegate, this.onUpdateDataSetCompletedDelegate, userState);
        }
        
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfDataSetymujubN2 GetDataSetByArrayTableName(string[] arrayTable) {
            return base.Channel.GetDataSetByArrayTableName(arrayTable);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDataSetByArrayTableName(string[] arrayTable, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDataSetByArrayTableName(arrayTable, callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfDataSetymujubN2 EndGetDataSetByArrayTableName(System.IAsyncResult result) {
            return base.Channel.EndGetDataSetByArrayTableName(result);
        }
        
        private System.IAsyncResult OnBeginGetDataSetByArrayTableName(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string[] arrayTable = ((string[])(inValues[0]));
            return this.BeginGetDataSetByArrayTableName(arrayTable, callback, asyncState);
        }
        
        private object[] OnEndGetDataSetByArrayTableName(System.IAsyncResult result) {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfDataSetymujubN2 retVal = this.EndGetDataSetByArrayTableName(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDataSetByArrayTableNameCompleted(object state) {
            if ((this.GetDataSetByArrayTableNameCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetDataSetByArrayTableNameCompleted(this, new GetDataSetByArrayTableNameCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDataSetByArrayTableNameAsync(string[] arrayTable) {
            this.GetDataSetByArrayTableNameAsync(arrayTable, null);
        }
        
        public void GetDataSetByArrayTableNameAsync(string[] arrayTable, object userState) {
            if ((this.onBeginGetDataSetByArrayTableNameDelegate == null)) {
                this.onBeginGetDataSetByArrayTableNameDelegate = new BeginOperationDelegate(this.OnBeginGetDataSetByArrayTableName);
            }
            if ((this.onEndGetDataSetByArrayTableNameDelegate == null)) {
                this.onEndGetDataSetByArrayTableNameDelegate = new EndOperationDelegate(this.OnEndGetDataSetByArrayTableName);
            }
            if ((this.onGetDataSetByArrayTableNameCompletedDelegate == null)) {
                this.onGetDataSetByArrayTableNameCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDataSetByArrayTableNameCompleted);
            }
            base.InvokeAsync(this.onBeginGetDataSetByArrayTableNameDelegate, new object[] {
                        arrayTable}, this.onEndGetDataSetByArrayTableNameDelegate, this.onGetDataSetByArrayTableNameCompletedDelegate, userState);
        }
        
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfDataSetymujubN2 GetDataSetByArraySQL(string[] arrayTable, string[] sqlArray) {
            return base.Channel.GetDataSetByArraySQL(arrayTable, sqlArray);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDataSetByArraySQL(string[] arrayTable, string[] sqlArray, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDataSetByArraySQL(arrayTable, sqlArray, callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfDataSetymujubN2 EndGetDataSetByArraySQL(System.IAsyncResult result) {
            return base.Channel.EndGetDataSetByArraySQL(result);
        }
        
        private System.IAsyncResult OnBeginGetDataSetByArraySQL(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string[] arrayTable = ((string[])(inValues[0]));
            string[] sqlArray = ((string[])(inValues[1]));
            return this.BeginGetDataSetByArraySQL(arrayTable, sqlArray, callback, asyncState);
        }
        
        private object[] OnEndGetDataSetByArraySQL(System.IAsyncResult result) {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfDataSetymujubN2 retVal = this.EndGetDataSetByArraySQL(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDataSetByArraySQLCompleted(object state) {
            if ((this.GetDataSetByArraySQLCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetDataSetByArraySQLCompleted(this, new GetDataSetByArraySQLCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDataSetByArraySQLAsync(string[] arrayTable, string[] sqlArray) {
            this.GetDataSetByArraySQLAsync(arrayTable, sqlArray, null);
        }
        
        public void GetDataSetByArraySQLAsync(string[] arrayTable, string[] sqlArray, object userState) {
            if ((this.onBeginGetDataSetByArraySQLDelegate == null)) {
                this.onBeginGetDataSetByArraySQLDelegate = new BeginOperationDelegate(this.OnBeginGetDataSetByArraySQL);
            }
            if ((this.onEndGetDataSetByArraySQLDelegate == null)) {
                this.onEndGetDataSetByArraySQLDelegate = new EndOperationDelegate(this.OnEndGetDataSetByArraySQL);
            }
            if ((this.onGetDataSetByArraySQLCompletedDelegate == null)) {
                this.onGetDataSetByArraySQLCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDataSetByArraySQLCompleted);
            }
            base.InvokeAsync(this.onBeginGetDataSetByArraySQLDelegate, new object[] {
                        arrayTable,
                        sqlArray}, this.onEndGetDataSetByArraySQLDelegate, this.onGetDataSetByArraySQLCompletedDelegate, userState);
        }
    }
}
