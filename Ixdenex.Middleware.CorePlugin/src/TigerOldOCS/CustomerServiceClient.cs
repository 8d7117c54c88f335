/*
 * A client for a remote customer service: every operation is offered as a blocking call, as a
 * Begin/End pair, and as an event-based Async call, and all three forward to the service channel
 * that ClientBase<ICustomerService> provides. In the event-based path, XAsync lazily builds and
 * caches three delegates, packs its arguments into an object array, and hands them to
 * ClientBase.InvokeAsync. InvokeAsync calls OnBeginX, which unpacks the array and calls BeginX.
 * When the reply arrives it calls OnEndX, which wraps the result in a one-element array. It then
 * posts OnXCompleted, which raises the public XCompleted event with typed arguments. The argument
 * order in each packed array must match the indexes its OnBeginX reads.
 */
namespace Ixdenex.Middleware.CorePlugin.TigerOldOCS {
    using System.ComponentModel;
    using System;
    using System.CodeDom.Compiler;
    
    
    public partial class CustomerServiceClient : System.ServiceModel.ClientBase<Ixdenex.Middleware.CorePlugin.TigerOldOCS.ICustomerService>, Ixdenex.Middleware.CorePlugin.TigerOldOCS.ICustomerService {
        
        /// <summary>
        /// Each event is raised once per finished XAsync call, after the reply arrives or the call
        /// fails. Subscribers get typed event args carrying the results array, any error, the
        /// cancelled flag and the caller's userState. A call made while no handler is attached
        /// still runs, but its result and any error are dropped.
        /// </summary>
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetServersCompletedEventArgs> GetServersCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.CreateServerCompletedEventArgs> CreateServerCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.UpdateServerDeployInstanceOtherCompletedEventArgs> UpdateServerDeployInstanceOtherCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.ModifyServerCompletedEventArgs> ModifyServerCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.DeleteServerCompletedEventArgs> DeleteServerCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetServerDeployInstancesCompletedEventArgs> GetServerDeployInstancesCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetPurhaseRecordsCompletedEventArgs> GetPurhaseRecordsCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetPurhaseRecordCompletedEventArgs> GetPurhaseRecordCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.AddServerDeployInstanceCompletedEventArgs> AddServerDeployInstanceCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.UpdateAppStatusCompletedEventArgs> UpdateAppStatusCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.UpdateAppVersionCompletedEventArgs> UpdateAppVersionCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetProductEditionCompletedEventArgs> GetProductEditionCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.CustomerRegisterProductCompletedEventArgs> CustomerRegisterProductCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetUsersCompletedEventArgs> GetUsersCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.CreateUserCompletedEventArgs> CreateUserCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.ModifyUserCompletedEventArgs> ModifyUserCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.DeleteUserCompletedEventArgs> DeleteUserCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.UserLoginCompletedEventArgs> UserLoginCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetAccountInfoByWeiXinCompletedEventArgs> GetAccountInfoByWeiXinCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.BindWeixinAccountCompletedEventArgs> BindWeixinAccountCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.MrpBindWeixinAccountCompletedEventArgs> MrpBindWeixinAccountCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.UnBundWeiXinAccountCompletedEventArgs> UnBundWeiXinAccountCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetOrgnizationsCompletedEventArgs> GetOrgnizationsCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetOrgnizationJsonCompletedEventArgs> GetOrgnizationJsonCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.CheckCustomerCompletedEventArgs> CheckCustomerCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetSysConfigCompletedEventArgs> GetSysConfigCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.UpdateSysConfigCompletedEventArgs> UpdateSysConfigCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetWSCEditionsCompletedEventArgs> GetWSCEditionsCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetEditionVersionsCompletedEventArgs> GetEditionVersionsCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.BatchUpdateWebAppVersionCompletedEventArgs> BatchUpdateWebAppVersionCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetRolesCompletedEventArgs> GetRolesCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.CreateRoleCompletedEventArgs> CreateRoleCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.ModifyRoleCompletedEventArgs> ModifyRoleCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.DeleteRoleCompletedEventArgs> DeleteRoleCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetCustomerRegisterRecordsCompletedEventArgs> GetCustomerRegisterRecordsCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.CheckCustomerRegisterCompletedEventArgs> CheckCustomerRegisterCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetCustomerRegisterDelayRecordsCompletedEventArgs> GetCustomerRegisterDelayRecordsCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.RegditDelayAddCompletedEventArgs> RegditDelayAddCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.CheckCustomerRegisterDelayCompletedEventArgs> CheckCustomerRegisterDelayCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.CheckCustomerRegisterDelayNewCompletedEventArgs> CheckCustomerRegisterDelayNewCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetSystimeCompletedEventArgs> GetSystimeCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetComponentVersionPackagesCompletedEventArgs> GetComponentVersionPackagesCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.UpdateUserGridSetupCompletedEventArgs> UpdateUserGridSetupCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetProductDeployAddressCompletedEventArgs> GetProductDeployAddressCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetDynamicDataTableToBytesCompletedEventArgs> GetDynamicDataTableToBytesCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetDynamicDataTableCompletedEventArgs> GetDynamicDataTableCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetFieldValueCompletedEventArgs> GetFieldValueCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetFieldsValueCompletedEventArgs> GetFieldsValueCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.SaveDataTableCompletedEventArgs> SaveDataTableCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetDataTableCompletedEventArgs> GetDataTableCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.UpdateDataSetCompletedEventArgs> UpdateDataSetCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetDataSetByArrayTableNameCompletedEventArgs> GetDataSetByArrayTableNameCompleted;
        
        public event System.EventHandler<Ixdenex.Middleware.CorePlugin.TigerOldOCS.GetDataSetByArraySQLCompletedEventArgs> GetDataSetByArraySQLCompleted;
        
        /// <summary>
        /// Blocks the calling thread until the service replies. A failure surfaces as an exception
        /// from the channel here, unlike TestAsync, where it arrives in the completed event's
        /// Error.
        /// </summary>
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean Test() {
            return base.Channel.Test();
        }
        
        /// <summary>
        /// Starts the call without blocking and returns the IAsyncResult that must later be passed
        /// to EndTest. The attribute only hides the member from editor completion lists by default;
        /// it is still public and callable.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTest(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTest(callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult returned by BeginTest. It blocks if the call has not yet
        /// finished, and rethrows any failure of the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean EndTest(System.IAsyncResult result) {
            return base.Channel.EndTest(result);
        }
        
        /// <summary>
        /// The operation has no parameters and TestAsync passes null for the input array, so
        /// inValues is never read here; dereferencing it would throw.
        /// </summary>
        private System.IAsyncResult OnBeginTest(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginTest(callback, asyncState);
        }
        
        /// <summary>
        /// The one-element array becomes the Results that ClientBase places in
        /// InvokeAsyncCompletedEventArgs. OnTestCompleted then passes it on to
        /// TestCompletedEventArgs.
        /// </summary>
        private object[] OnEndTest(System.IAsyncResult result) {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean retVal = this.EndTest(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// ClientBase.InvokeAsync posts this callback through the AsyncOperation it creates for the
        /// call. The callback therefore runs on the synchronization context that was current when
        /// TestAsync was called, such as a UI thread, or on a pool thread when there is none.
        /// </summary>
        private void OnTestCompleted(object state) {
            // The check comes first so that no event-args object is built when no one listens;
            // raising a null event would throw NullReferenceException.
            if ((this.TestCompleted != null)) {
                // The state passed to every completion callback is ClientBase's completed-event
                // args. It holds the results array from OnEndTest, or a null result with Error set
                // when the call failed.
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                // Copies every field unchanged into the typed args, so a handler should check
                // Error before reading the result.
                this.TestCompleted(this, new TestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// A null userState gives handlers nothing to tell concurrent Test calls apart. The
        /// overload taking userState is needed when several calls may be outstanding at once.
        /// </summary>
        public void TestAsync() {
            this.TestAsync(null);
        }
        
        /// <summary>
        /// Returns at once. The outcome arrives only through TestCompleted, including failures.
        /// That is why the event must be subscribed before this is called.
        /// </summary>
        public void TestAsync(object userState) {
            // The three delegates are created on first use and cached in fields, so later calls
            // reuse the same instances instead of allocating new ones each time.
            if ((this.onBeginTestDelegate == null)) {
                this.onBeginTestDelegate = new BeginOperationDelegate(this.OnBeginTest);
            }
            if ((this.onEndTestDelegate == null)) {
                this.onEndTestDelegate = new EndOperationDelegate(this.OnEndTest);
            }
            if ((this.onTestCompletedDelegate == null)) {
                this.onTestCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTestCompleted);
            }
            // The null input array matches the parameterless operation. userState travels through
            // InvokeAsync untouched and reappears as e.UserState in the completed event.
            base.InvokeAsync(this.onBeginTestDelegate, null, this.onEndTestDelegate, this.onTestCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The service answers with a CSResponseOfint wrapper rather than a bare int. Callers read
        /// the outcome from that wrapper.
        /// </summary>
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfint CreateCustomer(Ixdenex.Middleware.CorePlugin.TigerOldOCS.customer_info cus) {
            return base.Channel.CreateCustomer(cus);
        }
        
        /// <summary>
        /// Same Begin/End contract as BeginTest. The customer_info argument is sent as given when
        /// the call starts.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateCustomer(Ixdenex.Middleware.CorePlugin.TigerOldOCS.customer_info cus, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateCustomer(cus, callback, asyncState);
        }
        
        /// <summary>
        /// Pass the IAsyncResult from BeginCreateCustomer. Any failure of the call is rethrown
        /// here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfint EndCreateCustomer(System.IAsyncResult result) {
            return base.Channel.EndCreateCustomer(result);
        }
        
        /// <summary>
        /// inValues[0] is the customer_info that CreateCustomerAsync placed in the array. A null
        /// customer stays null through the cast and is passed on as is.
        /// </summary>
        private System.IAsyncResult OnBeginCreateCustomer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.customer_info cus = ((Ixdenex.Middleware.CorePlugin.TigerOldOCS.customer_info)(inValues[0]));
            return this.BeginCreateCustomer(cus, callback, asyncState);
        }
        
        /// <summary>
        /// Produces the Results array that CreateCustomerCompletedEventArgs receives. Its length is
        /// always 1.
        /// </summary>
        private object[] OnEndCreateCustomer(System.IAsyncResult result) {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfint retVal = this.EndCreateCustomer(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs on the caller's synchronization context, as with OnTestCompleted. With no handler
        /// attached, the response and any error are discarded.
        /// </summary>
        private void OnCreateCustomerCompleted(object state) {
            if ((this.CreateCustomerCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateCustomerCompleted(this, new CreateCustomerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState, so handlers see e.UserState as null.
        /// </summary>
        public void CreateCustomerAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.customer_info cus) {
            this.CreateCustomerAsync(cus, null);
        }
        
        /// <summary>
        /// Follows the same lazy-delegate and InvokeAsync sequence as TestAsync, but with one
        /// argument.
        /// </summary>
        public void CreateCustomerAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.customer_info cus, object userState) {
            if ((this.onBeginCreateCustomerDelegate == null)) {
                this.onBeginCreateCustomerDelegate = new BeginOperationDelegate(this.OnBeginCreateCustomer);
            }
            if ((this.onEndCreateCustomerDelegate == null)) {
                this.onEndCreateCustomerDelegate = new EndOperationDelegate(this.OnEndCreateCustomer);
            }
            if ((this.onCreateCustomerCompletedDelegate == null)) {
                this.onCreateCustomerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateCustomerCompleted);
            }
            // The array built here is exactly what OnBeginCreateCustomer reads. cus must stay at
            // index 0.
            base.InvokeAsync(this.onBeginCreateCustomerDelegate, new object[] {
                        cus}, this.onEndCreateCustomerDelegate, this.onCreateCustomerCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the whole customer_info and returns the service's boolean wrapper. This client
        /// does not inspect the wrapper.
        /// </summary>
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean ModifyCustomer(Ixdenex.Middleware.CorePlugin.TigerOldOCS.customer_info cus) {
            return base.Channel.ModifyCustomer(cus);
        }
        
        /// <summary>
        /// Begin half of ModifyCustomer; the IAsyncResult returned must go to EndModifyCustomer.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginModifyCustomer(Ixdenex.Middleware.CorePlugin.TigerOldOCS.customer_info cus, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginModifyCustomer(cus, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean EndModifyCustomer(System.IAsyncResult result) {
            return base.Channel.EndModifyCustomer(result);
        }
        
        /// <summary>
        /// Reads back the single customer_info that ModifyCustomerAsync stored at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginModifyCustomer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.customer_info cus = ((Ixdenex.Middleware.CorePlugin.TigerOldOCS.customer_info)(inValues[0]));
            return this.BeginModifyCustomer(cus, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the CSResponseOfboolean as the only element of Results for
        /// ModifyCustomerCompletedEventArgs.
        /// </summary>
        private object[] OnEndModifyCustomer(System.IAsyncResult result) {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean retVal = this.EndModifyCustomer(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Converts ClientBase's generic completion state into ModifyCustomerCompletedEventArgs.
        /// Nothing is raised when no handler is attached.
        /// </summary>
        private void OnModifyCustomerCompleted(object state) {
            if ((this.ModifyCustomerCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.ModifyCustomerCompleted(this, new ModifyCustomerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ModifyCustomerAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.customer_info cus) {
            this.ModifyCustomerAsync(cus, null);
        }
        
        /// <summary>
        /// Each call gets its own AsyncOperation inside InvokeAsync. Several ModifyCustomer calls
        /// may therefore be outstanding at once, and userState tells their completions apart.
        /// </summary>
        public void ModifyCustomerAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.customer_info cus, object userState) {
            if ((this.onBeginModifyCustomerDelegate == null)) {
                this.onBeginModifyCustomerDelegate = new BeginOperationDelegate(this.OnBeginModifyCustomer);
            }
            if ((this.onEndModifyCustomerDelegate == null)) {
                this.onEndModifyCustomerDelegate = new EndOperationDelegate(this.OnEndModifyCustomer);
            }
            if ((this.onModifyCustomerCompletedDelegate == null)) {
                this.onModifyCustomerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnModifyCustomerCompleted);
            }
            base.InvokeAsync(this.onBeginModifyCustomerDelegate, new object[] {
                        cus}, this.onEndModifyCustomerDelegate, this.onModifyCustomerCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Looks a customer up by its integer id. The reply type is the service's wrapper around
        /// customer_info, used under its name as it stands.
        /// </summary>
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfcustomer_infoKAoO8uje GetCustomer(int cus_id) {
            return base.Channel.GetCustomer(cus_id);
        }
        
        /// <summary>
        /// cus_id is a value type, so it is captured by value when the call starts.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCustomer(int cus_id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCustomer(cus_id, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfcustomer_infoKAoO8uje EndGetCustomer(System.IAsyncResult result) {
            return base.Channel.EndGetCustomer(result);
        }
        
        /// <summary>
        /// GetCustomerAsync boxes cus_id into the object array. The cast here unboxes it, and it
        /// succeeds only because index 0 always holds an int from that method. For example,
        /// GetCustomerAsync(7) builds {7}, and this reads 7 back.
        /// </summary>
        private System.IAsyncResult OnBeginGetCustomer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int cus_id = ((int)(inValues[0]));
            return this.BeginGetCustomer(cus_id, callback, asyncState);
        }
        
        private object[] OnEndGetCustomer(System.IAsyncResult result) {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfcustomer_infoKAoO8uje retVal = this.EndGetCustomer(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetCustomerCompleted with the one-element Results array from OnEndGetCustomer, or
        /// with Error set when the call failed.
        /// </summary>
        private void OnGetCustomerCompleted(object state) {
            if ((this.GetCustomerCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCustomerCompleted(this, new GetCustomerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCustomerAsync(int cus_id) {
            this.GetCustomerAsync(cus_id, null);
        }
        
        /// <summary>
        /// Same caching of delegates as the other XAsync methods. The three fields for GetCustomer
        /// are separate from those of every other operation.
        /// </summary>
        public void GetCustomerAsync(int cus_id, object userState) {
            if ((this.onBeginGetCustomerDelegate == null)) {
                this.onBeginGetCustomerDelegate = new BeginOperationDelegate(this.OnBeginGetCustomer);
            }
            if ((this.onEndGetCustomerDelegate == null)) {
                this.onEndGetCustomerDelegate = new EndOperationDelegate(this.OnEndGetCustomer);
            }
            if ((this.onGetCustomerCompletedDelegate == null)) {
                this.onGetCustomerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCustomerCompleted);
            }
            base.InvokeAsync(this.onBeginGetCustomerDelegate, new object[] {
                        cus_id}, this.onEndGetCustomerDelegate, this.onGetCustomerCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes a filter object and returns the wrapper around an array of customer_info. How the
        /// filter selects customers is decided by the service, not here.
        /// </summary>
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfArrayOfcustomer_infoKAoO8uje GetCustomers(Ixdenex.Middleware.CorePlugin.TigerOldOCS.CustomerFilter CustomerFilter) {
            return base.Channel.GetCustomers(CustomerFilter);
        }
        
        /// <summary>
        /// Begin half of GetCustomers; EndGetCustomers must receive the returned IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCustomers(Ixdenex.Middleware.CorePlugin.TigerOldOCS.CustomerFilter CustomerFilter, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCustomers(CustomerFilter, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfArrayOfcustomer_infoKAoO8uje EndGetCustomers(System.IAsyncResult result) {
            return base.Channel.EndGetCustomers(result);
        }
        
        /// <summary>
        /// The parameter shares its type's name, so the fully qualified type name on the cast keeps
        /// the two apart.
        /// </summary>
        private System.IAsyncResult OnBeginGetCustomers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CustomerFilter CustomerFilter = ((Ixdenex.Middleware.CorePlugin.TigerOldOCS.CustomerFilter)(inValues[0]));
            return this.BeginGetCustomers(CustomerFilter, callback, asyncState);
        }
        
        private object[] OnEndGetCustomers(System.IAsyncResult result) {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfArrayOfcustomer_infoKAoO8uje retVal = this.EndGetCustomers(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Delivers the customer array result to GetCustomersCompleted subscribers on the caller's
        /// context.
        /// </summary>
        private void OnGetCustomersCompleted(object state) {
            if ((this.GetCustomersCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCustomersCompleted(this, new GetCustomersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCustomersAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.CustomerFilter CustomerFilter) {
            this.GetCustomersAsync(CustomerFilter, null);
        }
        
        /// <summary>
        /// The filter reference is stored in the array and read only when OnBeginGetCustomers runs.
        /// Changing the filter object after this call but before the request is sent may therefore
        /// affect what is sent.
        /// </summary>
        public void GetCustomersAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.CustomerFilter CustomerFilter, object userState) {
            if ((this.onBeginGetCustomersDelegate == null)) {
                this.onBeginGetCustomersDelegate = new BeginOperationDelegate(this.OnBeginGetCustomers);
            }
            if ((this.onEndGetCustomersDelegate == null)) {
                this.onEndGetCustomersDelegate = new EndOperationDelegate(this.OnEndGetCustomers);
            }
            if ((this.onGetCustomersCompletedDelegate == null)) {
                this.onGetCustomersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCustomersCompleted);
            }
            base.InvokeAsync(this.onBeginGetCustomersDelegate, new object[] {
                        CustomerFilter}, this.onEndGetCustomersDelegate, this.onGetCustomersCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The only customer operation here with two inputs: the customer id and a userID string,
        /// sent together in one request.
        /// </summary>
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean DeleteCustomer(int cus_id, string userID) {
            return base.Channel.DeleteCustomer(cus_id, userID);
        }
        
        /// <summary>
        /// Both arguments are passed straight through to the channel's Begin method in the same
        /// order.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteCustomer(int cus_id, string userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteCustomer(cus_id, userID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean EndDeleteCustomer(System.IAsyncResult result) {
            return base.Channel.EndDeleteCustomer(result);
        }
        
        /// <summary>
        /// Reads the two inputs by position. For example, DeleteCustomerAsync(42, "u1") packs {42,
        /// "u1"}, so index 0 unboxes to 42 and index 1 casts to "u1".
        /// </summary>
        private System.IAsyncResult OnBeginDeleteCustomer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int cus_id = ((int)(inValues[0]));
            // A null userID passes through the string cast as null, and it is the service that
            // decides what that means.
            string userID = ((string)(inValues[1]));
            return this.BeginDeleteCustomer(cus_id, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Results again holds exactly one element, the boolean wrapper, regardless of how many
        /// inputs the operation took.
        /// </summary>
        private object[] OnEndDeleteCustomer(System.IAsyncResult result) {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean retVal = this.EndDeleteCustomer(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises DeleteCustomerCompleted. The event args carry the results array and the userState
        /// given to DeleteCustomerAsync.
        /// </summary>
        private void OnDeleteCustomerCompleted(object state) {
            if ((this.DeleteCustomerCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteCustomerCompleted(this, new DeleteCustomerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards both arguments with a null userState.
        /// </summary>
        public void DeleteCustomerAsync(int cus_id, string userID) {
            this.DeleteCustomerAsync(cus_id, userID, null);
        }
        
        /// <summary>
        /// Builds or reuses the three DeleteCustomer delegates, then starts the call through
        /// InvokeAsync.
        /// </summary>
        public void DeleteCustomerAsync(int cus_id, string userID, object userState) {
            if ((this.onBeginDeleteCustomerDelegate == null)) {
                this.onBeginDeleteCustomerDelegate = new BeginOperationDelegate(this.OnBeginDeleteCustomer);
            }
            if ((this.onEndDeleteCustomerDelegate == null)) {
                this.onEndDeleteCustomerDelegate = new EndOperationDelegate(this.OnEndDeleteCustomer);
            }
            if ((this.onDeleteCustomerCompletedDelegate == null)) {
                this.onDeleteCustomerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteCustomerCompleted);
            }
            // The element order here must stay cus_id then userID. Swapping them would make
            // OnBeginDeleteCustomer's int unboxing throw InvalidCastException, reported through
            // e.Error.
            base.InvokeAsync(this.onBeginDeleteCustomerDelegate, new object[] {
                        cus_id,
                        userID}, this.onEndDeleteCustomerDelegate, this.onDeleteCustomerCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns a boolean wrapper, unlike CreateCustomer, whose reply carries an int.
        /// </summary>
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean CreateProduct(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_info pro) {
            return base.Channel.CreateProduct(pro);
        }
        
        /// <summary>
        /// Begin half of CreateProduct; the product_info is passed unchanged to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateProduct(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_info pro, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateProduct(pro, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean EndCreateProduct(System.IAsyncResult result) {
            return base.Channel.EndCreateProduct(result);
        }
        
        /// <summary>
        /// Reads the product_info that CreateProductAsync placed at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginCreateProduct(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_info pro = ((Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_info)(inValues[0]));
            return this.BeginCreateProduct(pro, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the reply as the single Results element for CreateProductCompletedEventArgs.
        /// </summary>
        private object[] OnEndCreateProduct(System.IAsyncResult result) {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean retVal = this.EndCreateProduct(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Converts the completion state into CreateProductCompletedEventArgs when a handler is
        /// attached; otherwise the result is dropped.
        /// </summary>
        private void OnCreateProductCompleted(object state) {
            if ((this.CreateProductCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateProductCompleted(this, new CreateProductCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateProductAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_info pro) {
            this.CreateProductAsync(pro, null);
        }
        
        /// <summary>
        /// Starts the call and returns immediately. The result arrives only through
        /// CreateProductCompleted.
        /// </summary>
        public void CreateProductAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_info pro, object userState) {
            if ((this.onBeginCreateProductDelegate == null)) {
                this.onBeginCreateProductDelegate = new BeginOperationDelegate(this.OnBeginCreateProduct);
            }
            if ((this.onEndCreateProductDelegate == null)) {
                this.onEndCreateProductDelegate = new EndOperationDelegate(this.OnEndCreateProduct);
            }
            if ((this.onCreateProductCompletedDelegate == null)) {
                this.onCreateProductCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateProductCompleted);
            }
            base.InvokeAsync(this.onBeginCreateProductDelegate, new object[] {
                        pro}, this.onEndCreateProductDelegate, this.onCreateProductCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Mirrors ModifyCustomer for products: the whole product_info goes to the service and a
        /// boolean wrapper comes back.
        /// </summary>
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean ModifyProduct(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_info pro) {
            return base.Channel.ModifyProduct(pro);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginModifyProduct(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_info pro, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginModifyProduct(pro, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean EndModifyProduct(System.IAsyncResult result) {
            return base.Channel.EndModifyProduct(result);
        }
        
        /// <summary>
        /// Unpacks index 0 as product_info, matching the single-element array built in
        /// ModifyProductAsync.
        /// </summary>
        private System.IAsyncResult OnBeginModifyProduct(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_info pro = ((Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_info)(inValues[0]));
            return this.BeginModifyProduct(pro, callback, asyncState);
        }
        
        private object[] OnEndModifyProduct(System.IAsyncResult result) {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean retVal = this.EndModifyProduct(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises ModifyProductCompleted with the results, error and userState from ClientBase's
        /// completion state.
        /// </summary>
        private void OnModifyProductCompleted(object state) {
            if ((this.ModifyProductCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.ModifyProductCompleted(this, new ModifyProductCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ModifyProductAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_info pro) {
            this.ModifyProductAsync(pro, null);
        }
        
        /// <summary>
        /// Caches its own three delegates. They are independent of the customer operations'
        /// delegates.
        /// </summary>
        public void ModifyProductAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.product_info pro, object userState) {
            if ((this.onBeginModifyProductDelegate == null)) {
                this.onBeginModifyProductDelegate = new BeginOperationDelegate(this.OnBeginModifyProduct);
            }
            if ((this.onEndModifyProductDelegate == null)) {
                this.onEndModifyProductDelegate = new EndOperationDelegate(this.OnEndModifyProduct);
            }
            if ((this.onModifyProductCompletedDelegate == null)) {
                this.onModifyProductCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnModifyProductCompleted);
            }
            base.InvokeAsync(this.onBeginModifyProductDelegate, new object[] {
                        pro}, this.onEndModifyProductDelegate, this.onModifyProductCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Products are keyed by a string id here, while customers are looked up by int.
        /// </summary>
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfproduct_infoKAoO8uje GetProduct(string product_id) {
            return base.Channel.GetProduct(product_id);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetProduct(string product_id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProduct(product_id, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfproduct_infoKAoO8uje EndGetProduct(System.IAsyncResult result) {
            return base.Channel.EndGetProduct(result);
        }
        
        /// <summary>
        /// A string needs no unboxing, so a null product_id passes the cast and is forwarded as
        /// null.
        /// </summary>
        private System.IAsyncResult OnBeginGetProduct(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string product_id = ((string)(inValues[0]));
            return this.BeginGetProduct(product_id, callback, asyncState);
        }
        
        private object[] OnEndGetProduct(System.IAsyncResult result) {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfproduct_infoKAoO8uje retVal = this.EndGetProduct(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Delivers the product lookup result to GetProductCompleted subscribers on the caller's
        /// synchronization context.
        /// </summary>
        private void OnGetProductCompleted(object state) {
            if ((this.GetProductCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetProductCompleted(this, new GetProductCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetProductAsync(string product_id) {
            this.GetProductAsync(product_id, null);
        }
        
        /// <summary>
        /// product_id is carried in the object array to OnBeginGetProduct, and userState travels
        /// separately to the completed event.
        /// </summary>
        public void GetProductAsync(string product_id, object userState) {
            if ((this.onBeginGetProductDelegate == null)) {
                this.onBeginGetProductDelegate = new BeginOperationDelegate(this.OnBeginGetProduct);
            }
            if ((this.onEndGetProductDelegate == null)) {
                this.onEndGetProductDelegate = new EndOperationDelegate(this.OnEndGetProduct);
            }
            if ((this.onGetProductCompletedDelegate == null)) {
                this.onGetProductCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProductCompleted);
            }
            base.InvokeAsync(this.onBeginGetProductDelegate, new object[] {
                        product_id}, this.onEndGetProductDelegate, this.onGetProductCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes a product filter and returns the wrapper around an array of product_info; the
        /// selection is done by the service.
        /// </summary>
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfArrayOfproduct_infoKAoO8uje GetProducts(Ixdenex.Middleware.CorePlugin.TigerOldOCS.ProductFilter ProductFilter) {
            return base.Channel.GetProducts(ProductFilter);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetProducts(Ixdenex.Middleware.CorePlugin.TigerOldOCS.ProductFilter ProductFilter, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProducts(ProductFilter, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfArrayOfproduct_infoKAoO8uje EndGetProducts(System.IAsyncResult result) {
            return base.Channel.EndGetProducts(result);
        }
        
        /// <summary>
        /// Reads the filter back from index 0. The fully qualified cast keeps the type apart from
        /// the parameter of the same name.
        /// </summary>
        private System.IAsyncResult OnBeginGetProducts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.ProductFilter ProductFilter = ((Ixdenex.Middleware.CorePlugin.TigerOldOCS.ProductFilter)(inValues[0]));
            return this.BeginGetProducts(ProductFilter, callback, asyncState);
        }
        
        private object[] OnEndGetProducts(System.IAsyncResult result) {
            Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfArrayOfproduct_infoKAoO8uje retVal = this.EndGetProducts(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetProductsCompleted with the array result once the reply is in, or with Error
        /// when the call failed.
        /// </summary>
        private void OnGetProductsCompleted(object state) {
            if ((this.GetProductsCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetProductsCompleted(this, new GetProductsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetProductsAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.ProductFilter ProductFilter) {
            this.GetProductsAsync(ProductFilter, null);
        }
        
        /// <summary>
        /// Same pattern as GetCustomersAsync: the filter is packed into a one-element array and
        /// sent via InvokeAsync.
        /// </summary>
        public void GetProductsAsync(Ixdenex.Middleware.CorePlugin.TigerOldOCS.ProductFilter ProductFilter, object userState) {
            if ((this.onBeginGetProductsDelegate == null)) {
                this.onBeginGetProductsDelegate = new BeginOperationDelegate(this.OnBeginGetProducts);
            }
            if ((this.onEndGetProductsDelegate == null)) {
                this.onEndGetProductsDelegate = new EndOperationDelegate(this.OnEndGetProducts);
            }
            if ((this.onGetProductsCompletedDelegate == null)) {
                this.onGetProductsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProductsCompleted);
            }
            base.InvokeAsync(this.onBeginGetProductsDelegate, new object[] {
                        ProductFilter}, this.onEndGetProductsDelegate, this.onGetProductsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Deletes by string product id and blocks until the boolean wrapper comes back or the
        /// channel throws.
        /// </summary>
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean DeleteProduct(string product_id) {
            return base.Channel.DeleteProduct(product_id);
        }
        
        /// <summary>
        /// Begin half of DeleteProduct; pair it with EndDeleteProduct using the returned
        /// IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteProduct(string product_id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteProduct(product_id, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the DeleteProduct call finishes, then returns the service's boolean wrapper
        /// or rethrows the call's failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ixdenex.Middleware.CorePlugin.TigerOldOCS.CSResponseOfboolean EndDeleteProduct(System.IAsyncResult result) {
            return base.Channel.EndDeleteProduct(result);
        }
        
        /// <summary>
        /// Reads the string id from index 0 of the array that the event-based DeleteProduct path
        /// packs, then starts the channel call.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteProduct(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string product_id = ((string)(inValues[0]));
            return this.BeginDeleteProduct(product_id, callback, asyncState);
        }
    }
}
