/*
 * Wraps a remote customer service contract in a client proxy that offers each operation three
 * ways: a blocking call, a Begin/End pair on the channel, and an event-based Async call. For the
 * event-based form, the public XAsync method boxes its arguments into an object array and hands
 * them to ClientBase.InvokeAsync. OnBeginX then unpacks that array by position and calls BeginX,
 * and OnEndX calls EndX and wraps the reply in a one-element array. OnXCompleted finally raises
 * the matching XCompleted event. Each operation keeps its own three delegate fields, which are
 * created on first use and then reused by every later call on the same client instance.
 */
namespace Ixdenex.Middleware.CorePlugin.TigerOldOCS {
    using System;
    using System.ComponentModel;
    using System.Data;
    
    public partial class CustomerServiceClient : System.ServiceModel.ClientBase<ICustomerService>, ICustomerService {
        /// <summary>
        /// Starts the event-based form of the RegditDelayAdd operation by packing the single entity
        /// argument into a one-element array that the begin delegate later unpacks by index.
        /// </summary>
        public void RegditDelayAddAsync(current_purchased_product_history entity, object userState) {
            // The begin, end and completion delegates are created on the first call and kept in
            // fields, so repeated calls on this client reuse the same three delegate objects.
            if ((this.onBeginRegditDelayAddDelegate == null)) {
                this.onBeginRegditDelayAddDelegate = new BeginOperationDelegate(this.OnBeginRegditDelayAdd);
            }
            if ((this.onEndRegditDelayAddDelegate == null)) {
                this.onEndRegditDelayAddDelegate = new EndOperationDelegate(this.OnEndRegditDelayAdd);
            }
            // The completion callback is a SendOrPostCallback because ClientBase posts it to the
            // synchronization context captured when InvokeAsync starts, so handlers run in that
            // context.
            if ((this.onRegditDelayAddCompletedDelegate == null)) {
                this.onRegditDelayAddCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegditDelayAddCompleted);
            }
            // InvokeAsync calls the begin delegate with this array, calls the end delegate when
            // the channel finishes, and posts the completion callback with the results, any error
            // and userState.
            this.InvokeAsync(this.onBeginRegditDelayAddDelegate, new object[] {
                        entity}, this.onEndRegditDelayAddDelegate, this.onRegditDelayAddCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread until the service replies; communication errors and faults
        /// surface as exceptions thrown from this call rather than through any event.
        /// </summary>
        public CSResponseOfCustomerRegisterDelayQueryResKAoO8uje CheckCustomerRegisterDelay(int key_no, string userID, CheckStatus status) {
            return base.Channel.CheckCustomerRegisterDelay(key_no, userID, status);
        }
        
        /// <summary>
        /// Starts the same call without blocking; the returned IAsyncResult must later be passed to
        /// EndCheckCustomerRegisterDelay to get the response or the error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckCustomerRegisterDelay(int key_no, string userID, CheckStatus status, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckCustomerRegisterDelay(key_no, userID, status, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes a call started by BeginCheckCustomerRegisterDelay; if the call has not
        /// completed yet it waits, and an error from the call is thrown here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfCustomerRegisterDelayQueryResKAoO8uje EndCheckCustomerRegisterDelay(System.IAsyncResult result) {
            return base.Channel.EndCheckCustomerRegisterDelay(result);
        }
        
        /// <summary>
        /// Unpacks the array built in CheckCustomerRegisterDelayAsync by position, so for a call
        /// with (5, "u1", status) index 0 yields 5, index 1 "u1" and index 2 the status.
        /// </summary>
        private System.IAsyncResult OnBeginCheckCustomerRegisterDelay(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The unboxing cast needs the slot to hold a boxed int exactly; putting a different
            // type or order in the array makes this cast throw.
            int key_no = ((int)(inValues[0]));
            string userID = ((string)(inValues[1]));
            CheckStatus status = ((CheckStatus)(inValues[2]));
            return this.BeginCheckCustomerRegisterDelay(key_no, userID, status, callback, asyncState);
        }
        
        /// <summary>
        /// Runs when the channel call completes and turns the typed response into a one-element
        /// array, so the completion arguments carry the response at index 0.
        /// </summary>
        private object[] OnEndCheckCustomerRegisterDelay(System.IAsyncResult result) {
            CSResponseOfCustomerRegisterDelayQueryResKAoO8uje ret = this.EndCheckCustomerRegisterDelay(result);
            return new object[] {
                    ret};
        }
        
        /// <summary>
        /// Runs in the context captured by InvokeAsync and converts the general completion
        /// arguments into the operation-specific event arguments.
        /// </summary>
        private void OnCheckCustomerRegisterDelayCompleted(object state) {
            // With no subscribers the result, including any error, is discarded without notice.
            if ((this.CheckCustomerRegisterDelayCompleted != null)) {
                // The state object passed by ClientBase is its own InvokeAsyncCompletedEventArgs,
                // so this cast matches what InvokeAsync posts.
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                // Results, Error, Cancelled and UserState are passed through unchanged; when the
                // end step threw, Error holds that exception instead of it being raised here.
                this.CheckCustomerRegisterDelayCompleted(this, new CheckCustomerRegisterDelayCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState, so handlers cannot tell concurrent
        /// calls apart by state.
        /// </summary>
        public void CheckCustomerRegisterDelayAsync(int key_no, string userID, CheckStatus status) {
            this.CheckCustomerRegisterDelayAsync(key_no, userID, status, null);
        }
        
        /// <summary>
        /// userState is carried through untouched to the Completed event, which lets a caller match
        /// each event to the call that started it.
        /// </summary>
        public void CheckCustomerRegisterDelayAsync(int key_no, string userID, CheckStatus status, object userState) {
            if ((this.onBeginCheckCustomerRegisterDelayDelegate == null)) {
                this.onBeginCheckCustomerRegisterDelayDelegate = new BeginOperationDelegate(this.OnBeginCheckCustomerRegisterDelay);
            }
            // Same lazy creation as the begin delegate; once set, the field stays assigned for the
            // life of this client.
            if ((this.onEndCheckCustomerRegisterDelayDelegate == null)) {
                this.onEndCheckCustomerRegisterDelayDelegate = new EndOperationDelegate(this.OnEndCheckCustomerRegisterDelay);
            }
            if ((this.onCheckCustomerRegisterDelayCompletedDelegate == null)) {
                this.onCheckCustomerRegisterDelayCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckCustomerRegisterDelayCompleted);
            }
            // The order key_no, userID, status must match the indexes read in
            // OnBeginCheckCustomerRegisterDelay, since nothing else ties array slots to
            // parameters.
            this.InvokeAsync(this.onBeginCheckCustomerRegisterDelayDelegate, new object[] {
                        key_no,
                        userID,
                        status}, this.onEndCheckCustomerRegisterDelayDelegate, this.onCheckCustomerRegisterDelayCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes only key_no and userID, with no status argument, and returns a different response
        /// type from CheckCustomerRegisterDelay.
        /// </summary>
        public CSResponseOfCustomerRegisterQueryResKAoO8uje CheckCustomerRegisterDelayNew(int key_no, string userID) {
            return base.Channel.CheckCustomerRegisterDelayNew(key_no, userID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckCustomerRegisterDelayNew(int key_no, string userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckCustomerRegisterDelayNew(key_no, userID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfCustomerRegisterQueryResKAoO8uje EndCheckCustomerRegisterDelayNew(System.IAsyncResult result) {
            return base.Channel.EndCheckCustomerRegisterDelayNew(result);
        }
        
        /// <summary>
        /// Reads two slots only; the array built in CheckCustomerRegisterDelayNewAsync holds key_no
        /// at index 0 and userID at index 1.
        /// </summary>
        private System.IAsyncResult OnBeginCheckCustomerRegisterDelayNew(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int key_no = ((int)(inValues[0]));
            string userID = ((string)(inValues[1]));
            return this.BeginCheckCustomerRegisterDelayNew(key_no, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the response in a one-element array that becomes Results in the completion
        /// arguments.
        /// </summary>
        private object[] OnEndCheckCustomerRegisterDelayNew(System.IAsyncResult result) {
            CSResponseOfCustomerRegisterQueryResKAoO8uje ret = this.EndCheckCustomerRegisterDelayNew(result);
            return new object[] {
                    ret};
        }
        
        /// <summary>
        /// Raises CheckCustomerRegisterDelayNewCompleted only when a handler is attached; otherwise
        /// the reply is dropped.
        /// </summary>
        private void OnCheckCustomerRegisterDelayNewCompleted(object state) {
            if ((this.CheckCustomerRegisterDelayNewCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.CheckCustomerRegisterDelayNewCompleted(this, new CheckCustomerRegisterDelayNewCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the call with a null userState.
        /// </summary>
        public void CheckCustomerRegisterDelayNewAsync(int key_no, string userID) {
            this.CheckCustomerRegisterDelayNewAsync(key_no, userID, null);
        }
        
        /// <summary>
        /// Uses its own three delegate fields, separate from those of CheckCustomerRegisterDelay,
        /// so both operations can be started on the same client.
        /// </summary>
        public void CheckCustomerRegisterDelayNewAsync(int key_no, string userID, object userState) {
            if ((this.onBeginCheckCustomerRegisterDelayNewDelegate == null)) {
                this.onBeginCheckCustomerRegisterDelayNewDelegate = new BeginOperationDelegate(this.OnBeginCheckCustomerRegisterDelayNew);
            }
            if ((this.onEndCheckCustomerRegisterDelayNewDelegate == null)) {
                this.onEndCheckCustomerRegisterDelayNewDelegate = new EndOperationDelegate(this.OnEndCheckCustomerRegisterDelayNew);
            }
            if ((this.onCheckCustomerRegisterDelayNewCompletedDelegate == null)) {
                this.onCheckCustomerRegisterDelayNewCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckCustomerRegisterDelayNewCompleted);
            }
            // Argument order here has to match the indexes read in
            // OnBeginCheckCustomerRegisterDelayNew.
            this.InvokeAsync(this.onBeginCheckCustomerRegisterDelayNewDelegate, new object[] {
                        key_no,
                        userID}, this.onEndCheckCustomerRegisterDelayNewDelegate, this.onCheckCustomerRegisterDelayNewCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes no arguments and returns the service's response wrapper around a date and time
        /// value.
        /// </summary>
        public CSResponseOfdateTime GetSystime() {
            return base.Channel.GetSystime();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSystime(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSystime(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfdateTime EndGetSystime(System.IAsyncResult result) {
            return base.Channel.EndGetSystime(result);
        }
        
        /// <summary>
        /// Ignores inValues, which is why GetSystimeAsync can pass null for the argument array.
        /// </summary>
        private System.IAsyncResult OnBeginGetSystime(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetSystime(callback, asyncState);
        }
        
        /// <summary>
        /// Puts the time response at index 0 of the results array.
        /// </summary>
        private object[] OnEndGetSystime(System.IAsyncResult result) {
            CSResponseOfdateTime ret = this.EndGetSystime(result);
            return new object[] {
                    ret};
        }
        
        /// <summary>
        /// Raises GetSystimeCompleted with the wrapped results when a handler is attached.
        /// </summary>
        private void OnGetSystimeCompleted(object state) {
            if ((this.GetSystimeCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSystimeCompleted(this, new GetSystimeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the call with a null userState.
        /// </summary>
        public void GetSystimeAsync() {
            this.GetSystimeAsync(null);
        }
        
        /// <summary>
        /// Follows the same lazy delegate setup as the other Async methods, using the fields for
        /// GetSystime.
        /// </summary>
        public void GetSystimeAsync(object userState) {
            if ((this.onBeginGetSystimeDelegate == null)) {
                this.onBeginGetSystimeDelegate = new BeginOperationDelegate(this.OnBeginGetSystime);
            }
            if ((this.onEndGetSystimeDelegate == null)) {
                this.onEndGetSystimeDelegate = new EndOperationDelegate(this.OnEndGetSystime);
            }
            if ((this.onGetSystimeCompletedDelegate == null)) {
                this.onGetSystimeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSystimeCompleted);
            }
            // Passes null instead of an argument array; this works only because OnBeginGetSystime
            // never indexes inValues, and adding a parameter would require building an array here.
            this.InvokeAsync(this.onBeginGetSystimeDelegate, null, this.onEndGetSystimeDelegate, this.onGetSystimeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the filter object to the service and returns its wrapped array of component
        /// version packages.
        /// </summary>
        public CSResponseOfArrayOfComponentVersionPackageResKAoO8uje GetComponentVersionPackages(ComponentVersionPackageFilter filter) {
            return base.Channel.GetComponentVersionPackages(filter);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetComponentVersionPackages(ComponentVersionPackageFilter filter, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetComponentVersionPackages(filter, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfArrayOfComponentVersionPackageResKAoO8uje EndGetComponentVersionPackages(System.IAsyncResult result) {
            return base.Channel.EndGetComponentVersionPackages(result);
        }
        
        /// <summary>
        /// Index 0 holds the filter placed there by GetComponentVersionPackagesAsync; a null filter
        /// passes through the cast unchanged.
        /// </summary>
        private System.IAsyncResult OnBeginGetComponentVersionPackages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ComponentVersionPackageFilter filter = ((ComponentVersionPackageFilter)(inValues[0]));
            return this.BeginGetComponentVersionPackages(filter, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the package response in a one-element results array.
        /// </summary>
        private object[] OnEndGetComponentVersionPackages(System.IAsyncResult result) {
            CSResponseOfArrayOfComponentVersionPackageResKAoO8uje ret = this.EndGetComponentVersionPackages(result);
            return new object[] {
                    ret};
        }
        
        /// <summary>
        /// Raises GetComponentVersionPackagesCompleted when a handler is attached.
        /// </summary>
        private void OnGetComponentVersionPackagesCompleted(object state) {
            if ((this.GetComponentVersionPackagesCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetComponentVersionPackagesCompleted(this, new GetComponentVersionPackagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the call with a null userState.
        /// </summary>
        public void GetComponentVersionPackagesAsync(ComponentVersionPackageFilter filter) {
            this.GetComponentVersionPackagesAsync(filter, null);
        }
        
        /// <summary>
        /// Builds or reuses the delegates for this operation before handing the single filter
        /// argument to InvokeAsync.
        /// </summary>
        public void GetComponentVersionPackagesAsync(ComponentVersionPackageFilter filter, object userState) {
            if ((this.onBeginGetComponentVersionPackagesDelegate == null)) {
                this.onBeginGetComponentVersionPackagesDelegate = new BeginOperationDelegate(this.OnBeginGetComponentVersionPackages);
            }
            if ((this.onEndGetComponentVersionPackagesDelegate == null)) {
                this.onEndGetComponentVersionPackagesDelegate = new EndOperationDelegate(this.OnEndGetComponentVersionPackages);
            }
            if ((this.onGetComponentVersionPackagesCompletedDelegate == null)) {
                this.onGetComponentVersionPackagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetComponentVersionPackagesCompleted);
            }
            // The filter is the only element of the argument array.
            this.InvokeAsync(this.onBeginGetComponentVersionPackagesDelegate, new object[] {
                        filter}, this.onEndGetComponentVersionPackagesDelegate, this.onGetComponentVersionPackagesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the whole array of grid settings in one call and returns a wrapped boolean from
        /// the service.
        /// </summary>
        public CSResponseOfboolean UpdateUserGridSetup(sys_user_grid[] gridConfigs) {
            return base.Channel.UpdateUserGridSetup(gridConfigs);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateUserGridSetup(sys_user_grid[] gridConfigs, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateUserGridSetup(gridConfigs, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfboolean EndUpdateUserGridSetup(System.IAsyncResult result) {
            return base.Channel.EndUpdateUserGridSetup(result);
        }
        
        private System.IAsyncResult OnBeginUpdateUserGridSetup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The slot holds the whole array object, not its items, so the cast is to the array
            // type.
            sys_user_grid[] gridConfigs = ((sys_user_grid[])(inValues[0]));
            return this.BeginUpdateUserGridSetup(gridConfigs, callback, asyncState);
        }
        
        /// <summary>
        /// Puts the boolean response at index 0 of the results array.
        /// </summary>
        private object[] OnEndUpdateUserGridSetup(System.IAsyncResult result) {
            CSResponseOfboolean ret = this.EndUpdateUserGridSetup(result);
            return new object[] {
                    ret};
        }
        
        /// <summary>
        /// Raises UpdateUserGridSetupCompleted when a handler is attached.
        /// </summary>
        private void OnUpdateUserGridSetupCompleted(object state) {
            if ((this.UpdateUserGridSetupCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateUserGridSetupCompleted(this, new UpdateUserGridSetupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the call with a null userState.
        /// </summary>
        public void UpdateUserGridSetupAsync(sys_user_grid[] gridConfigs) {
            this.UpdateUserGridSetupAsync(gridConfigs, null);
        }
        
        /// <summary>
        /// Uses the delegate fields for UpdateUserGridSetup, created on first use.
        /// </summary>
        public void UpdateUserGridSetupAsync(sys_user_grid[] gridConfigs, object userState) {
            if ((this.onBeginUpdateUserGridSetupDelegate == null)) {
                this.onBeginUpdateUserGridSetupDelegate = new BeginOperationDelegate(this.OnBeginUpdateUserGridSetup);
            }
            if ((this.onEndUpdateUserGridSetupDelegate == null)) {
                this.onEndUpdateUserGridSetupDelegate = new EndOperationDelegate(this.OnEndUpdateUserGridSetup);
            }
            if ((this.onUpdateUserGridSetupCompletedDelegate == null)) {
                this.onUpdateUserGridSetupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateUserGridSetupCompleted);
            }
            // The array is stored as one element rather than spread, so three grid configs still
            // give an argument array of length one.
            this.InvokeAsync(this.onBeginUpdateUserGridSetupDelegate, new object[] {
                        gridConfigs}, this.onEndUpdateUserGridSetupDelegate, this.onUpdateUserGridSetupCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends a serial number and returns the wrapped deploy address response.
        /// </summary>
        public CSResponseOfProductDeployAddressResKAoO8uje GetProductDeployAddress(string serialNo) {
            return base.Channel.GetProductDeployAddress(serialNo);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetProductDeployAddress(string serialNo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProductDeployAddress(serialNo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfProductDeployAddressResKAoO8uje EndGetProductDeployAddress(System.IAsyncResult result) {
            return base.Channel.EndGetProductDeployAddress(result);
        }
        
        /// <summary>
        /// Index 0 holds the serial number string given to GetProductDeployAddressAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetProductDeployAddress(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string serialNo = ((string)(inValues[0]));
            return this.BeginGetProductDeployAddress(serialNo, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the address response for the completion arguments.
        /// </summary>
        private object[] OnEndGetProductDeployAddress(System.IAsyncResult result) {
            CSResponseOfProductDeployAddressResKAoO8uje ret = this.EndGetProductDeployAddress(result);
            return new object[] {
                    ret};
        }
        
        /// <summary>
        /// Raises GetProductDeployAddressCompleted when a handler is attached.
        /// </summary>
        private void OnGetProductDeployAddressCompleted(object state) {
            if ((this.GetProductDeployAddressCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetProductDeployAddressCompleted(this, new GetProductDeployAddressCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the call with a null userState.
        /// </summary>
        public void GetProductDeployAddressAsync(string serialNo) {
            this.GetProductDeployAddressAsync(serialNo, null);
        }
        
        /// <summary>
        /// Builds or reuses this operation's delegates, then starts the call.
        /// </summary>
        public void GetProductDeployAddressAsync(string serialNo, object userState) {
            if ((this.onBeginGetProductDeployAddressDelegate == null)) {
                this.onBeginGetProductDeployAddressDelegate = new BeginOperationDelegate(this.OnBeginGetProductDeployAddress);
            }
            if ((this.onEndGetProductDeployAddressDelegate == null)) {
                this.onEndGetProductDeployAddressDelegate = new EndOperationDelegate(this.OnEndGetProductDeployAddress);
            }
            if ((this.onGetProductDeployAddressCompletedDelegate == null)) {
                this.onGetProductDeployAddressCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProductDeployAddressCompleted);
            }
            // The serial number is the single element of the argument array.
            this.InvokeAsync(this.onBeginGetProductDeployAddressDelegate, new object[] {
                        serialNo}, this.onEndGetProductDeployAddressDelegate, this.onGetProductDeployAddressCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the SQL text and table name as given and returns the service's wrapped byte
        /// array.
        /// </summary>
        public CSResponseOfbase64Binary GetDynamicDataTableToBytes(string sql, string tableName) {
            return base.Channel.GetDynamicDataTableToBytes(sql, tableName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDynamicDataTableToBytes(string sql, string tableName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDynamicDataTableToBytes(sql, tableName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfbase64Binary EndGetDynamicDataTableToBytes(System.IAsyncResult result) {
            return base.Channel.EndGetDynamicDataTableToBytes(result);
        }
        
        /// <summary>
        /// Both slots are strings, so swapping them in the Async method would not make a cast fail;
        /// the service would receive the table name as SQL.
        /// </summary>
        private System.IAsyncResult OnBeginGetDynamicDataTableToBytes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string sql = ((string)(inValues[0]));
            string tableName = ((string)(inValues[1]));
            return this.BeginGetDynamicDataTableToBytes(sql, tableName, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the byte response in a one-element results array.
        /// </summary>
        private object[] OnEndGetDynamicDataTableToBytes(System.IAsyncResult result) {
            CSResponseOfbase64Binary ret = this.EndGetDynamicDataTableToBytes(result);
            return new object[] {
                    ret};
        }
        
        /// <summary>
        /// Raises GetDynamicDataTableToBytesCompleted when a handler is attached.
        /// </summary>
        private void OnGetDynamicDataTableToBytesCompleted(object state) {
            if ((this.GetDynamicDataTableToBytesCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDynamicDataTableToBytesCompleted(this, new GetDynamicDataTableToBytesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the call with a null userState.
        /// </summary>
        public void GetDynamicDataTableToBytesAsync(string sql, string tableName) {
            this.GetDynamicDataTableToBytesAsync(sql, tableName, null);
        }
        
        /// <summary>
        /// Uses its own delegate fields, separate from those of GetDynamicDataTable, even though
        /// both take the same arguments.
        /// </summary>
        public void GetDynamicDataTableToBytesAsync(string sql, string tableName, object userState) {
            if ((this.onBeginGetDynamicDataTableToBytesDelegate == null)) {
                this.onBeginGetDynamicDataTableToBytesDelegate = new BeginOperationDelegate(this.OnBeginGetDynamicDataTableToBytes);
            }
            if ((this.onEndGetDynamicDataTableToBytesDelegate == null)) {
                this.onEndGetDynamicDataTableToBytesDelegate = new EndOperationDelegate(this.OnEndGetDynamicDataTableToBytes);
            }
            if ((this.onGetDynamicDataTableToBytesCompletedDelegate == null)) {
                this.onGetDynamicDataTableToBytesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDynamicDataTableToBytesCompleted);
            }
            // sql goes in index 0 and tableName in index 1, matching the reads in
            // OnBeginGetDynamicDataTableToBytes.
            this.InvokeAsync(this.onBeginGetDynamicDataTableToBytesDelegate, new object[] {
                        sql,
                        tableName}, this.onEndGetDynamicDataTableToBytesDelegate, this.onGetDynamicDataTableToBytesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same two arguments as GetDynamicDataTableToBytes, but the response wraps a DataTable
        /// instead of bytes.
        /// </summary>
        public CSResponseOfDataTableymujubN2 GetDynamicDataTable(string sql, string tableName) {
            return base.Channel.GetDynamicDataTable(sql, tableName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDynamicDataTable(string sql, string tableName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDynamicDataTable(sql, tableName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfDataTableymujubN2 EndGetDynamicDataTable(System.IAsyncResult result) {
            return base.Channel.EndGetDynamicDataTable(result);
        }
        
        /// <summary>
        /// Reads sql from index 0 and tableName from index 1, the order GetDynamicDataTableAsync
        /// writes them.
        /// </summary>
        private System.IAsyncResult OnBeginGetDynamicDataTable(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string sql = ((string)(inValues[0]));
            string tableName = ((string)(inValues[1]));
            return this.BeginGetDynamicDataTable(sql, tableName, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the table response in a one-element results array.
        /// </summary>
        private object[] OnEndGetDynamicDataTable(System.IAsyncResult result) {
            CSResponseOfDataTableymujubN2 ret = this.EndGetDynamicDataTable(result);
            return new object[] {
                    ret};
        }
        
        /// <summary>
        /// Raises GetDynamicDataTableCompleted when a handler is attached.
        /// </summary>
        private void OnGetDynamicDataTableCompleted(object state) {
            if ((this.GetDynamicDataTableCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDynamicDataTableCompleted(this, new GetDynamicDataTableCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the call with a null userState.
        /// </summary>
        public void GetDynamicDataTableAsync(string sql, string tableName) {
            this.GetDynamicDataTableAsync(sql, tableName, null);
        }
        
        /// <summary>
        /// Builds or reuses the delegates for GetDynamicDataTable before starting the call.
        /// </summary>
        public void GetDynamicDataTableAsync(string sql, string tableName, object userState) {
            if ((this.onBeginGetDynamicDataTableDelegate == null)) {
                this.onBeginGetDynamicDataTableDelegate = new BeginOperationDelegate(this.OnBeginGetDynamicDataTable);
            }
            if ((this.onEndGetDynamicDataTableDelegate == null)) {
                this.onEndGetDynamicDataTableDelegate = new EndOperationDelegate(this.OnEndGetDynamicDataTable);
            }
            if ((this.onGetDynamicDataTableCompletedDelegate == null)) {
                this.onGetDynamicDataTableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDynamicDataTableCompleted);
            }
            // Argument order here must stay in step with OnBeginGetDynamicDataTable.
            this.InvokeAsync(this.onBeginGetDynamicDataTableDelegate, new object[] {
                        sql,
                        tableName}, this.onEndGetDynamicDataTableDelegate, this.onGetDynamicDataTableCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends a table name, a field name and a condition string and returns a wrapped string
        /// value; the parameter spelling conditon is used throughout this operation.
        /// </summary>
        public CSResponseOfstring GetFieldValue(string tableName, string fieldName, string conditon) {
            return base.Channel.GetFieldValue(tableName, fieldName, conditon);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetFieldValue(string tableName, string fieldName, string conditon, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFieldValue(tableName, fieldName, conditon, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfstring EndGetFieldValue(System.IAsyncResult result) {
            return base.Channel.EndGetFieldValue(result);
        }
        
        /// <summary>
        /// All three slots are strings, so only the order tableName, fieldName, conditon keeps each
        /// value in its intended parameter.
        /// </summary>
        private System.IAsyncResult OnBeginGetFieldValue(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tableName = ((string)(inValues[0]));
            string fieldName = ((string)(inValues[1]));
            string conditon = ((string)(inValues[2]));
            return this.BeginGetFieldValue(tableName, fieldName, conditon, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the string response for the completion arguments.
        /// </summary>
        private object[] OnEndGetFieldValue(System.IAsyncResult result) {
            CSResponseOfstring ret = this.EndGetFieldValue(result);
            return new object[] {
                    ret};
        }
        
        /// <summary>
        /// Raises GetFieldValueCompleted when a handler is attached.
        /// </summary>
        private void OnGetFieldValueCompleted(object state) {
            if ((this.GetFieldValueCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetFieldValueCompleted(this, new GetFieldValueCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the call with a null userState.
        /// </summary>
        public void GetFieldValueAsync(string tableName, string fieldName, string conditon) {
            this.GetFieldValueAsync(tableName, fieldName, conditon, null);
        }
        
        /// <summary>
        /// Builds or reuses this operation's delegates before starting the call.
        /// </summary>
        public void GetFieldValueAsync(string tableName, string fieldName, string conditon, object userState) {
            if ((this.onBeginGetFieldValueDelegate == null)) {
                this.onBeginGetFieldValueDelegate = new BeginOperationDelegate(this.OnBeginGetFieldValue);
            }
            if ((this.onEndGetFieldValueDelegate == null)) {
                this.onEndGetFieldValueDelegate = new EndOperationDelegate(this.OnEndGetFieldValue);
            }
            if ((this.onGetFieldValueCompletedDelegate == null)) {
                this.onGetFieldValueCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFieldValueCompleted);
            }
            // Order must match the indexes read in OnBeginGetFieldValue.
            this.InvokeAsync(this.onBeginGetFieldValueDelegate, new object[] {
                        tableName,
                        fieldName,
                        conditon}, this.onEndGetFieldValueDelegate, this.onGetFieldValueCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Multi-field form of GetFieldValue: it takes an array of field names and returns a
        /// wrapped DataTable instead of a single string.
        /// </summary>
        public CSResponseOfDataTableymujubN2 GetFieldsValue(string tableName, string[] fields, string condition) {
            return base.Channel.GetFieldsValue(tableName, fields, condition);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetFieldsValue(string tableName, string[] fields, string condition, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFieldsValue(tableName, fields, condition, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfDataTableymujubN2 EndGetFieldsValue(System.IAsyncResult result) {
            return base.Channel.EndGetFieldsValue(result);
        }
        
        private System.IAsyncResult OnBeginGetFieldsValue(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tableName = ((string)(inValues[0]));
            // Index 1 holds the field-name array as one object, so a mismatch between string and
            // string[] positions would make this cast throw.
            string[] fields = ((string[])(inValues[1]));
            string condition = ((string)(inValues[2]));
            return this.BeginGetFieldsValue(tableName, fields, condition, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the table response in a one-element results array.
        /// </summary>
        private object[] OnEndGetFieldsValue(System.IAsyncResult result) {
            CSResponseOfDataTableymujubN2 ret = this.EndGetFieldsValue(result);
            return new object[] {
                    ret};
        }
        
        /// <summary>
        /// Raises GetFieldsValueCompleted when a handler is attached.
        /// </summary>
        private void OnGetFieldsValueCompleted(object state) {
            if ((this.GetFieldsValueCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetFieldsValueCompleted(this, new GetFieldsValueCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the call with a null userState.
        /// </summary>
        public void GetFieldsValueAsync(string tableName, string[] fields, string condition) {
            this.GetFieldsValueAsync(tableName, fields, condition, null);
        }
        
        /// <summary>
        /// Builds or reuses the delegates for GetFieldsValue before starting the call.
        /// </summary>
        public void GetFieldsValueAsync(string tableName, string[] fields, string condition, object userState) {
            if ((this.onBeginGetFieldsValueDelegate == null)) {
                this.onBeginGetFieldsValueDelegate = new BeginOperationDelegate(this.OnBeginGetFieldsValue);
            }
            if ((this.onEndGetFieldsValueDelegate == null)) {
                this.onEndGetFieldsValueDelegate = new EndOperationDelegate(this.OnEndGetFieldsValue);
            }
            if ((this.onGetFieldsValueCompletedDelegate == null)) {
                this.onGetFieldsValueCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFieldsValueCompleted);
            }
            // tableName, fields and condition occupy indexes 0, 1 and 2 in that order.
            this.InvokeAsync(this.onBeginGetFieldsValueDelegate, new object[] {
                        tableName,
                        fields,
                        condition}, this.onEndGetFieldsValueDelegate, this.onGetFieldsValueCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends a DataTable together with an array of SQL statements in one call and returns a
        /// wrapped boolean from the service.
        /// </summary>
        public CSResponseOfboolean SaveDataTable(System.Data.DataTable dt, string[] executeSql) {
            return base.Channel.SaveDataTable(dt, executeSql);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSaveDataTable(System.Data.DataTable dt, string[] executeSql, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveDataTable(dt, executeSql, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfboolean EndSaveDataTable(System.IAsyncResult result) {
            return base.Channel.EndSaveDataTable(result);
        }
        
        /// <summary>
        /// Unpacks the table from index 0 and the statement array from index 1 before starting the
        /// channel call.
        /// </summary>
        private System.IAsyncResult OnBeginSaveDataTable(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The cast needs a DataTable, or null, in slot 0; any other object there throws.
            System.Data.DataTable dt = ((System.Data.DataTable)(inValues[0]));
            string[] executeSql = ((string[])(inValues[1]));
            return this.BeginSaveDataTable(dt, executeSql, callback, asyncState);
        }
    }
}
