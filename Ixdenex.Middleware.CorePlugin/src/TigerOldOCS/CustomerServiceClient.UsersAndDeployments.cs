/*
 * Exposes each remote customer-service operation here in three forms: a blocking call, a Begin/End
 * pair, and an event-based Async method that reports through a Completed event. The blocking and
 * Begin/End forms forward straight to ClientBase.Channel. Each Async method packs its arguments
 * into an object array for ClientBase.InvokeAsync, which calls OnBeginX to unpack them by position
 * and call BeginX, then OnEndX to fetch the result, then posts OnXCompleted to raise XCompleted.
 * The only shared state is the per-operation delegate fields, built on first Async use and reused.
 * Warning 1591 (public members without XML documentation) is off until the closing restore.
 */
#pragma warning disable 1591

namespace Ixdenex.Middleware.CorePlugin.TigerOldOCS {
    public partial class CustomerServiceClient : System.ServiceModel.ClientBase<ICustomerService>, ICustomerService {
        /// <summary>
        /// Begin step for DeleteServer. InvokeAsync hands over the array built in
        /// DeleteServerAsync, so index 0 must be the id and index 1 the user ID. Both are strings,
        /// so a swapped order there would still run but send each value as the other parameter.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteServer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // A cast to string lets null through unchanged, so a null id reaches the service call
            // as null; a non-string element would throw InvalidCastException here.
            string id = ((string)(inValues[0]));
            string userID = ((string)(inValues[1]));
            return this.BeginDeleteServer(id, userID, callback, asyncState);
        }

        /// <summary>
        /// End step for DeleteServer. EndDeleteServer rethrows any fault or communication error
        /// from the call; InvokeAsync catches it and reports it as the Error of the completion
        /// instead of letting it escape.
        /// </summary>
        private object[] OnEndDeleteServer(System.IAsyncResult result) {
            CSResponseOfboolean retVal = this.EndDeleteServer(result);
            // The one-element array becomes Results of the completion, so the response is at
            // Results[0] when DeleteServerCompletedEventArgs receives it.
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Runs as the SendOrPostCallback that InvokeAsync posts when the call ends, so state is
        /// the InvokeAsyncCompletedEventArgs it built for this call.
        /// </summary>
        private void OnDeleteServerCompleted(object state) {
            // With no handler attached, the outcome of the call, including any Error, is dropped
            // without notice.
            if ((this.DeleteServerCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                // Results, Error, Cancelled and UserState are carried over unchanged into the
                // operation-specific args so handlers see a typed response.
                this.DeleteServerCompleted(this, new DeleteServerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void DeleteServerAsync(string id, string userID) {
            // Uses a null userState, so handlers get null in UserState and cannot tell overlapping
            // DeleteServer calls apart by it.
            this.DeleteServerAsync(id, userID, null);
        }

        /// <remarks/>
        public void DeleteServerAsync(string id, string userID, object userState) {
            // The three delegates are created at the first Async call and kept in fields; every
            // later call reuses them instead of allocating new ones.
            if ((this.onBeginDeleteServerDelegate == null)) {
                this.onBeginDeleteServerDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginDeleteServer);
            }
            if ((this.onEndDeleteServerDelegate == null)) {
                this.onEndDeleteServerDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndDeleteServer);
            }
            if ((this.onDeleteServerCompletedDelegate == null)) {
                this.onDeleteServerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteServerCompleted);
            }
            // InvokeAsync starts OnBeginDeleteServer with the id/userID array, calls
            // OnEndDeleteServer when the reply arrives, then posts OnDeleteServerCompleted;
            // userState travels through to the event args.
            base.InvokeAsync(this.onBeginDeleteServerDelegate, new object[] {
                        id,
                        userID}, this.onEndDeleteServerDelegate, this.onDeleteServerCompletedDelegate, userState);
        }

        /// <remarks/>
        public CSResponseOfArrayOfServerDeployInstanceQueryResKAoO8uje GetServerDeployInstances(ServerDeployInstanceFilter filter) {
            // Blocks until the service replies; exceptions from the channel, such as faults or
            // timeouts, propagate straight to the caller.
            return base.Channel.GetServerDeployInstances(filter);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetServerDeployInstances(ServerDeployInstanceFilter filter, System.AsyncCallback callback, object asyncState) {
            // Returns at once; callback runs when the reply arrives, and the returned IAsyncResult
            // must then be passed to EndGetServerDeployInstances to get the response.
            return base.Channel.BeginGetServerDeployInstances(filter, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfArrayOfServerDeployInstanceQueryResKAoO8uje EndGetServerDeployInstances(System.IAsyncResult result) {
            // Waits if the call has not yet finished and rethrows any error it raised; by the
            // Begin/End convention each IAsyncResult is ended once.
            return base.Channel.EndGetServerDeployInstances(result);
        }

        /// <summary>
        /// Only index 0 is read: the filter that GetServerDeployInstancesAsync put there as the
        /// array's sole element.
        /// </summary>
        private System.IAsyncResult OnBeginGetServerDeployInstances(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ServerDeployInstanceFilter filter = ((ServerDeployInstanceFilter)(inValues[0]));
            return this.BeginGetServerDeployInstances(filter, callback, asyncState);
        }

        /// <summary>
        /// The response ends up at Results[0] of the completion; an exception thrown by
        /// EndGetServerDeployInstances is reported through Error instead.
        /// </summary>
        private object[] OnEndGetServerDeployInstances(System.IAsyncResult result) {
            CSResponseOfArrayOfServerDeployInstanceQueryResKAoO8uje retVal = this.EndGetServerDeployInstances(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises GetServerDeployInstancesCompleted with the response or error of the call; nothing
        /// happens when no handler is attached.
        /// </summary>
        private void OnGetServerDeployInstancesCompleted(object state) {
            if ((this.GetServerDeployInstancesCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetServerDeployInstancesCompleted(this, new GetServerDeployInstancesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetServerDeployInstancesAsync(ServerDeployInstanceFilter filter) {
            // Passes null as userState, leaving UserState empty in the completion args.
            this.GetServerDeployInstancesAsync(filter, null);
        }

        /// <remarks/>
        public void GetServerDeployInstancesAsync(ServerDeployInstanceFilter filter, object userState) {
            // Lazily builds and caches the begin, end and completion delegates for this operation,
            // as DeleteServerAsync does for its own.
            if ((this.onBeginGetServerDeployInstancesDelegate == null)) {
                this.onBeginGetServerDeployInstancesDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginGetServerDeployInstances);
            }
            if ((this.onEndGetServerDeployInstancesDelegate == null)) {
                this.onEndGetServerDeployInstancesDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndGetServerDeployInstances);
            }
            if ((this.onGetServerDeployInstancesCompletedDelegate == null)) {
                this.onGetServerDeployInstancesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetServerDeployInstancesCompleted);
            }
            // The filter is the only argument; a null filter still travels in the array and
            // reaches BeginGetServerDeployInstances as null.
            base.InvokeAsync(this.onBeginGetServerDeployInstancesDelegate, new object[] {
                        filter}, this.onEndGetServerDeployInstancesDelegate, this.onGetServerDeployInstancesCompletedDelegate, userState);
        }

        /// <remarks/>
        public CSResponseOfArrayOfCustomerPurProductKAoO8uje GetPurhaseRecords(int cus_id) {
            // Sends the customer id as given; no range check happens here, so zero or negative ids
            // go to the service unchanged.
            return base.Channel.GetPurhaseRecords(cus_id);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPurhaseRecords(int cus_id, System.AsyncCallback callback, object asyncState) {
            // Starts the purchase-record query without blocking; the IAsyncResult returned is what
            // EndGetPurhaseRecords expects.
            return base.Channel.BeginGetPurhaseRecords(cus_id, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfArrayOfCustomerPurProductKAoO8uje EndGetPurhaseRecords(System.IAsyncResult result) {
            // Completes the query started by BeginGetPurhaseRecords and returns its response,
            // rethrowing any error from the call.
            return base.Channel.EndGetPurhaseRecords(result);
        }

        private System.IAsyncResult OnBeginGetPurhaseRecords(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The unboxing cast needs inValues[0] to hold a boxed int exactly; a boxed long
            // holding 5 would throw InvalidCastException, which cannot happen here because
            // GetPurhaseRecordsAsync boxes its int parameter.
            int cus_id = ((int)(inValues[0]));
            return this.BeginGetPurhaseRecords(cus_id, callback, asyncState);
        }

        private object[] OnEndGetPurhaseRecords(System.IAsyncResult result) {
            // The response is wrapped as the single result so InvokeAsync can store it in Results
            // for the completion event.
            CSResponseOfArrayOfCustomerPurProductKAoO8uje retVal = this.EndGetPurhaseRecords(result);
            return new object[] {
                    retVal};
        }

        private void OnGetPurhaseRecordsCompleted(object state) {
            // Completion goes nowhere unless GetPurhaseRecordsCompleted has a handler.
            if ((this.GetPurhaseRecordsCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                // Handlers receive the records response, any error and the userState passed to
                // GetPurhaseRecordsAsync, in typed form.
                this.GetPurhaseRecordsCompleted(this, new GetPurhaseRecordsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetPurhaseRecordsAsync(int cus_id) {
            // Shorthand overload with a null userState.
            this.GetPurhaseRecordsAsync(cus_id, null);
        }

        /// <remarks/>
        public void GetPurhaseRecordsAsync(int cus_id, object userState) {
            // Delegates for this operation are created on the first Async call only and reused by
            // every later one.
            if ((this.onBeginGetPurhaseRecordsDelegate == null)) {
                this.onBeginGetPurhaseRecordsDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginGetPurhaseRecords);
            }
            if ((this.onEndGetPurhaseRecordsDelegate == null)) {
                this.onEndGetPurhaseRecordsDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndGetPurhaseRecords);
            }
            if ((this.onGetPurhaseRecordsCompletedDelegate == null)) {
                this.onGetPurhaseRecordsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPurhaseRecordsCompleted);
            }
            // The customer id is boxed into a one-element array here; that boxing is what makes
            // the int unboxing in OnBeginGetPurhaseRecords succeed.
            base.InvokeAsync(this.onBeginGetPurhaseRecordsDelegate, new object[] {
                        cus_id}, this.onEndGetPurhaseRecordsDelegate, this.onGetPurhaseRecordsCompletedDelegate, userState);
        }

        /// <remarks/>
        public CSResponseOfcurrent_purchased_productKAoO8uje GetPurhaseRecord(int cus_id, int edition_id) {
            // Looks up one record by two keys, customer id then edition id, and returns the
            // service's wrapped response.
            return base.Channel.GetPurhaseRecord(cus_id, edition_id);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPurhaseRecord(int cus_id, int edition_id, System.AsyncCallback callback, object asyncState) {
            // Begin form of the two-key lookup; both ids go to the channel in the same order as
            // the blocking call.
            return base.Channel.BeginGetPurhaseRecord(cus_id, edition_id, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfcurrent_purchased_productKAoO8uje EndGetPurhaseRecord(System.IAsyncResult result) {
            // Completes the lookup begun by BeginGetPurhaseRecord, rethrowing any error the call
            // raised.
            return base.Channel.EndGetPurhaseRecord(result);
        }

        private System.IAsyncResult OnBeginGetPurhaseRecord(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int cus_id = ((int)(inValues[0]));
            // Index 0 is the customer id and index 1 the edition id, matching the order
            // GetPurhaseRecordAsync writes them; both are ints, so swapping them would still run
            // but send each value as the other parameter.
            int edition_id = ((int)(inValues[1]));
            return this.BeginGetPurhaseRecord(cus_id, edition_id, callback, asyncState);
        }

        private object[] OnEndGetPurhaseRecord(System.IAsyncResult result) {
            // The single response becomes Results[0] for the completion event.
            CSResponseOfcurrent_purchased_productKAoO8uje retVal = this.EndGetPurhaseRecord(result);
            return new object[] {
                    retVal};
        }

        private void OnGetPurhaseRecordCompleted(object state) {
            // The completion is dropped when GetPurhaseRecordCompleted has no handler.
            if ((this.GetPurhaseRecordCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPurhaseRecordCompleted(this, new GetPurhaseRecordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetPurhaseRecordAsync(int cus_id, int edition_id) {
            // Delegates to the three-argument overload with null userState.
            this.GetPurhaseRecordAsync(cus_id, edition_id, null);
        }

        /// <remarks/>
        public void GetPurhaseRecordAsync(int cus_id, int edition_id, object userState) {
            // Creates this operation's begin, end and completion delegates once, on first use.
            if ((this.onBeginGetPurhaseRecordDelegate == null)) {
                this.onBeginGetPurhaseRecordDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginGetPurhaseRecord);
            }
            if ((this.onEndGetPurhaseRecordDelegate == null)) {
                this.onEndGetPurhaseRecordDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndGetPurhaseRecord);
            }
            if ((this.onGetPurhaseRecordCompletedDelegate == null)) {
                this.onGetPurhaseRecordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPurhaseRecordCompleted);
            }
            // The array order, customer id then edition id, is the contract
            // OnBeginGetPurhaseRecord reads by index.
            base.InvokeAsync(this.onBeginGetPurhaseRecordDelegate, new object[] {
                        cus_id,
                        edition_id}, this.onEndGetPurhaseRecordDelegate, this.onGetPurhaseRecordCompletedDelegate, userState);
        }

        /// <remarks/>
        public CSResponseOfint AddServerDeployInstance(server_deploy_instance entity) {
            // Sends the entity to the service and returns its response wrapped around an int
            // value.
            return base.Channel.AddServerDeployInstance(entity);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddServerDeployInstance(server_deploy_instance entity, System.AsyncCallback callback, object asyncState) {
            // Begin form of the add; the entity goes to the channel as given, null included.
            return base.Channel.BeginAddServerDeployInstance(entity, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfint EndAddServerDeployInstance(System.IAsyncResult result) {
            // Returns the response of the add once finished, rethrowing any error from the call.
            return base.Channel.EndAddServerDeployInstance(result);
        }

        private System.IAsyncResult OnBeginAddServerDeployInstance(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The cast accepts null, so a null entity passes through; any other type in slot 0
            // would throw InvalidCastException.
            server_deploy_instance entity = ((server_deploy_instance)(inValues[0]));
            return this.BeginAddServerDeployInstance(entity, callback, asyncState);
        }

        private object[] OnEndAddServerDeployInstance(System.IAsyncResult result) {
            // An exception here does not leave InvokeAsync; it surfaces as Error in
            // AddServerDeployInstanceCompleted.
            CSResponseOfint retVal = this.EndAddServerDeployInstance(result);
            return new object[] {
                    retVal};
        }

        private void OnAddServerDeployInstanceCompleted(object state) {
            // AddServerDeployInstanceCompleted must have a handler for the result to be seen at
            // all.
            if ((this.AddServerDeployInstanceCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.AddServerDeployInstanceCompleted(this, new AddServerDeployInstanceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void AddServerDeployInstanceAsync(server_deploy_instance entity) {
            // Passes null userState to the full overload.
            this.AddServerDeployInstanceAsync(entity, null);
        }

        /// <remarks/>
        public void AddServerDeployInstanceAsync(server_deploy_instance entity, object userState) {
            // Lazily caches the delegates for this operation for reuse by every later Async call.
            if ((this.onBeginAddServerDeployInstanceDelegate == null)) {
                this.onBeginAddServerDeployInstanceDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginAddServerDeployInstance);
            }
            if ((this.onEndAddServerDeployInstanceDelegate == null)) {
                this.onEndAddServerDeployInstanceDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndAddServerDeployInstance);
            }
            if ((this.onAddServerDeployInstanceCompletedDelegate == null)) {
                this.onAddServerDeployInstanceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddServerDeployInstanceCompleted);
            }
            // The entity is the only element of the array that OnBeginAddServerDeployInstance
            // reads back from index 0.
            base.InvokeAsync(this.onBeginAddServerDeployInstanceDelegate, new object[] {
                        entity}, this.onEndAddServerDeployInstanceDelegate, this.onAddServerDeployInstanceCompletedDelegate, userState);
        }

        /// <remarks/>
        public CSResponseOfboolean UpdateAppStatus(int keyNo, AppInstanceStatus status, string userID) {
            // Changes an instance status identified by keyNo; the user ID is passed along with the
            // change as a third argument.
            return base.Channel.UpdateAppStatus(keyNo, status, userID);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateAppStatus(int keyNo, AppInstanceStatus status, string userID, System.AsyncCallback callback, object asyncState) {
            // Begin form taking the same three values in the same order as the blocking call.
            return base.Channel.BeginUpdateAppStatus(keyNo, status, userID, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfboolean EndUpdateAppStatus(System.IAsyncResult result) {
            // Completes the status change and returns its boolean-valued response, rethrowing any
            // call error.
            return base.Channel.EndUpdateAppStatus(result);
        }

        private System.IAsyncResult OnBeginUpdateAppStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The three slots are read as keyNo, status, userID, the order UpdateAppStatusAsync
            // writes them; their types differ, so a wrong order throws InvalidCastException here.
            int keyNo = ((int)(inValues[0]));
            // Unboxes the status; the element must be a boxed AppInstanceStatus, which
            // UpdateAppStatusAsync supplies by boxing its typed parameter.
            AppInstanceStatus status = ((AppInstanceStatus)(inValues[1]));
            string userID = ((string)(inValues[2]));
            return this.BeginUpdateAppStatus(keyNo, status, userID, callback, asyncState);
        }

        private object[] OnEndUpdateAppStatus(System.IAsyncResult result) {
            // The status-change response becomes Results[0] of the completion.
            CSResponseOfboolean retVal = this.EndUpdateAppStatus(result);
            return new object[] {
                    retVal};
        }

        private void OnUpdateAppStatusCompleted(object state) {
            // No handler on UpdateAppStatusCompleted means the outcome is discarded.
            if ((this.UpdateAppStatusCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateAppStatusCompleted(this, new UpdateAppStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void UpdateAppStatusAsync(int keyNo, AppInstanceStatus status, string userID) {
            // Forwards with a null userState.
            this.UpdateAppStatusAsync(keyNo, status, userID, null);
        }

        /// <remarks/>
        public void UpdateAppStatusAsync(int keyNo, AppInstanceStatus status, string userID, object userState) {
            // Delegate caching for this operation works as for the others: built once, reused
            // afterwards.
            if ((this.onBeginUpdateAppStatusDelegate == null)) {
                this.onBeginUpdateAppStatusDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginUpdateAppStatus);
            }
            if ((this.onEndUpdateAppStatusDelegate == null)) {
                this.onEndUpdateAppStatusDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndUpdateAppStatus);
            }
            if ((this.onUpdateAppStatusCompletedDelegate == null)) {
                this.onUpdateAppStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateAppStatusCompleted);
            }
            // Argument order in this array must match the indices read in OnBeginUpdateAppStatus.
            base.InvokeAsync(this.onBeginUpdateAppStatusDelegate, new object[] {
                        keyNo,
                        status,
                        userID}, this.onEndUpdateAppStatusDelegate, this.onUpdateAppStatusCompletedDelegate, userState);
        }

        /// <remarks/>
        public CSResponseOfboolean UpdateAppVersion(int keyNo, string newversion, string userID) {
            // Sends the new version string with keyNo and userID; the string is not checked here,
            // so null or empty goes to the service as is.
            return base.Channel.UpdateAppVersion(keyNo, newversion, userID);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateAppVersion(int keyNo, string newversion, string userID, System.AsyncCallback callback, object asyncState) {
            // Begin form of the version update with the same argument order as the blocking call.
            return base.Channel.BeginUpdateAppVersion(keyNo, newversion, userID, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfboolean EndUpdateAppVersion(System.IAsyncResult result) {
            // Finishes the version update and returns its response, rethrowing any error from the
            // call.
            return base.Channel.EndUpdateAppVersion(result);
        }

        private System.IAsyncResult OnBeginUpdateAppVersion(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int keyNo = ((int)(inValues[0]));
            // newversion and userID are both strings, at indices 1 and 2; swapping them in
            // UpdateAppVersionAsync would not fail a cast and would send each value as the other.
            string newversion = ((string)(inValues[1]));
            string userID = ((string)(inValues[2]));
            return this.BeginUpdateAppVersion(keyNo, newversion, userID, callback, asyncState);
        }

        private object[] OnEndUpdateAppVersion(System.IAsyncResult result) {
            // Result wrapped for InvokeAsync as the single entry of Results.
            CSResponseOfboolean retVal = this.EndUpdateAppVersion(result);
            return new object[] {
                    retVal};
        }

        private void OnUpdateAppVersionCompleted(object state) {
            // Outcome is dropped unless UpdateAppVersionCompleted has a handler.
            if ((this.UpdateAppVersionCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateAppVersionCompleted(this, new UpdateAppVersionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void UpdateAppVersionAsync(int keyNo, string newversion, string userID) {
            // Forwards with null userState.
            this.UpdateAppVersionAsync(keyNo, newversion, userID, null);
        }

        /// <remarks/>
        public void UpdateAppVersionAsync(int keyNo, string newversion, string userID, object userState) {
            // Creates this operation's delegates on the first Async call only.
            if ((this.onBeginUpdateAppVersionDelegate == null)) {
                this.onBeginUpdateAppVersionDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginUpdateAppVersion);
            }
            if ((this.onEndUpdateAppVersionDelegate == null)) {
                this.onEndUpdateAppVersionDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndUpdateAppVersion);
            }
            if ((this.onUpdateAppVersionCompletedDelegate == null)) {
                this.onUpdateAppVersionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateAppVersionCompleted);
            }
            // keyNo, newversion and userID are written in the order OnBeginUpdateAppVersion
            // expects.
            base.InvokeAsync(this.onBeginUpdateAppVersionDelegate, new object[] {
                        keyNo,
                        newversion,
                        userID}, this.onEndUpdateAppVersionDelegate, this.onUpdateAppVersionCompletedDelegate, userState);
        }

        /// <remarks/>
        public CSResponseOfArrayOfProductEditonInfoKAoO8uje GetProductEdition() {
            // Takes no arguments and returns the editions list response from the service.
            return base.Channel.GetProductEdition();
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetProductEdition(System.AsyncCallback callback, object asyncState) {
            // Begin form with only the callback and state, as the operation has no inputs.
            return base.Channel.BeginGetProductEdition(callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfArrayOfProductEditonInfoKAoO8uje EndGetProductEdition(System.IAsyncResult result) {
            // Completes the editions request, rethrowing any error from the call.
            return base.Channel.EndGetProductEdition(result);
        }

        private System.IAsyncResult OnBeginGetProductEdition(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // inValues is never read, which is why GetProductEditionAsync can pass null instead of
            // an array.
            return this.BeginGetProductEdition(callback, asyncState);
        }

        private object[] OnEndGetProductEdition(System.IAsyncResult result) {
            // The editions response is placed at Results[0] for the completion event.
            CSResponseOfArrayOfProductEditonInfoKAoO8uje retVal = this.EndGetProductEdition(result);
            return new object[] {
                    retVal};
        }

        private void OnGetProductEditionCompleted(object state) {
            // Nothing is raised when GetProductEditionCompleted has no handler.
            if ((this.GetProductEditionCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetProductEditionCompleted(this, new GetProductEditionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetProductEditionAsync() {
            // Forwards with null userState.
            this.GetProductEditionAsync(null);
        }

        /// <remarks/>
        public void GetProductEditionAsync(object userState) {
            // Builds the three delegates on first use and reuses them after that.
            if ((this.onBeginGetProductEditionDelegate == null)) {
                this.onBeginGetProductEditionDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginGetProductEdition);
            }
            if ((this.onEndGetProductEditionDelegate == null)) {
                this.onEndGetProductEditionDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndGetProductEdition);
            }
            if ((this.onGetProductEditionCompletedDelegate == null)) {
                this.onGetProductEditionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProductEditionCompleted);
            }
            // Passes null for the argument array because the operation has no inputs and the begin
            // step ignores the array.
            base.InvokeAsync(this.onBeginGetProductEditionDelegate, null, this.onEndGetProductEditionDelegate, this.onGetProductEditionCompletedDelegate, userState);
        }

        /// <remarks/>
        public CSResponseOfint CustomerRegisterProduct(current_purchased_product entity) {
            // Sends the purchased-product entity and returns the service's response wrapped around
            // an int value.
            return base.Channel.CustomerRegisterProduct(entity);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCustomerRegisterProduct(current_purchased_product entity, System.AsyncCallback callback, object asyncState) {
            // Begin form of the registration; the entity is passed through as given.
            return base.Channel.BeginCustomerRegisterProduct(entity, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfint EndCustomerRegisterProduct(System.IAsyncResult result) {
            // Finishes the registration, rethrowing any error the call raised.
            return base.Channel.EndCustomerRegisterProduct(result);
        }

        private System.IAsyncResult OnBeginCustomerRegisterProduct(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // A null entity passes the cast unchanged; any other type at index 0 throws
            // InvalidCastException.
            current_purchased_product entity = ((current_purchased_product)(inValues[0]));
            return this.BeginCustomerRegisterProduct(entity, callback, asyncState);
        }

        private object[] OnEndCustomerRegisterProduct(System.IAsyncResult result) {
            // Errors thrown here are reported through Error of CustomerRegisterProductCompleted
            // instead of escaping.
            CSResponseOfint retVal = this.EndCustomerRegisterProduct(result);
            return new object[] {
                    retVal};
        }

        private void OnCustomerRegisterProductCompleted(object state) {
            // The registration outcome is seen only by handlers of
            // CustomerRegisterProductCompleted.
            if ((this.CustomerRegisterProductCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.CustomerRegisterProductCompleted(this, new CustomerRegisterProductCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void CustomerRegisterProductAsync(current_purchased_product entity) {
            // Forwards with null userState.
            this.CustomerRegisterProductAsync(entity, null);
        }

        /// <remarks/>
        public void CustomerRegisterProductAsync(current_purchased_product entity, object userState) {
            // Delegates for this operation are cached after first creation.
            if ((this.onBeginCustomerRegisterProductDelegate == null)) {
                this.onBeginCustomerRegisterProductDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginCustomerRegisterProduct);
            }
            if ((this.onEndCustomerRegisterProductDelegate == null)) {
                this.onEndCustomerRegisterProductDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndCustomerRegisterProduct);
            }
            if ((this.onCustomerRegisterProductCompletedDelegate == null)) {
                this.onCustomerRegisterProductCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCustomerRegisterProductCompleted);
            }
            // The entity is the array's sole element, read back from index 0.
            base.InvokeAsync(this.onBeginCustomerRegisterProductDelegate, new object[] {
                        entity}, this.onEndCustomerRegisterProductDelegate, this.onCustomerRegisterProductCompletedDelegate, userState);
        }

        /// <remarks/>
        public CSResponseOfArrayOfsys_userKAoO8uje GetUsers(sys_user filter) {
            // Takes a sys_user used as the filter for the user query and returns the users
            // response from the service.
            return base.Channel.GetUsers(filter);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUsers(sys_user filter, System.AsyncCallback callback, object asyncState) {
            // Begin form of the user query; the filter goes to the channel unchanged.
            return base.Channel.BeginGetUsers(filter, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfArrayOfsys_userKAoO8uje EndGetUsers(System.IAsyncResult result) {
            // Returns the user query response once finished, rethrowing any call error.
            return base.Channel.EndGetUsers(result);
        }

        private System.IAsyncResult OnBeginGetUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Reads the filter from the only slot GetUsersAsync fills.
            sys_user filter = ((sys_user)(inValues[0]));
            return this.BeginGetUsers(filter, callback, asyncState);
        }

        private object[] OnEndGetUsers(System.IAsyncResult result) {
            // The users response becomes Results[0] of the completion.
            CSResponseOfArrayOfsys_userKAoO8uje retVal = this.EndGetUsers(result);
            return new object[] {
                    retVal};
        }

        private void OnGetUsersCompleted(object state) {
            // Completion is discarded when GetUsersCompleted has no handler.
            if ((this.GetUsersCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUsersCompleted(this, new GetUsersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetUsersAsync(sys_user filter) {
            // Forwards with null userState.
            this.GetUsersAsync(filter, null);
        }

        /// <remarks/>
        public void GetUsersAsync(sys_user filter, object userState) {
            // Delegates are built once on first use and reused by later GetUsersAsync calls.
            if ((this.onBeginGetUsersDelegate == null)) {
                this.onBeginGetUsersDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginGetUsers);
            }
            if ((this.onEndGetUsersDelegate == null)) {
                this.onEndGetUsersDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndGetUsers);
            }
            if ((this.onGetUsersCompletedDelegate == null)) {
                this.onGetUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUsersCompleted);
            }
            // The filter is wrapped as the single array element for InvokeAsync.
            base.InvokeAsync(this.onBeginGetUsersDelegate, new object[] {
                        filter}, this.onEndGetUsersDelegate, this.onGetUsersCompletedDelegate, userState);
        }

        /// <remarks/>
        public CSResponseOfboolean CreateUser(sys_user user_info) {
            // Sends the new user's data and returns a boolean-valued response; any channel error
            // propagates to the caller.
            return base.Channel.CreateUser(user_info);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateUser(sys_user user_info, System.AsyncCallback callback, object asyncState) {
            // Begin form of user creation taking the same user_info.
            return base.Channel.BeginCreateUser(user_info, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfboolean EndCreateUser(System.IAsyncResult result) {
            // Finishes user creation, rethrowing any error from the call.
            return base.Channel.EndCreateUser(result);
        }

        private System.IAsyncResult OnBeginCreateUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // user_info comes from index 0, the only slot CreateUserAsync writes.
            sys_user user_info = ((sys_user)(inValues[0]));
            return this.BeginCreateUser(user_info, callback, asyncState);
        }

        private object[] OnEndCreateUser(System.IAsyncResult result) {
            // Result wrapped as the single entry of Results for CreateUserCompleted.
            CSResponseOfboolean retVal = this.EndCreateUser(result);
            return new object[] {
                    retVal};
        }

        private void OnCreateUserCompleted(object state) {
            // No handler on CreateUserCompleted means the outcome, error included, is lost.
            if ((this.CreateUserCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateUserCompleted(this, new CreateUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void CreateUserAsync(sys_user user_info) {
            // Forwards with null userState.
            this.CreateUserAsync(user_info, null);
        }

        /// <remarks/>
        public void CreateUserAsync(sys_user user_info, object userState) {
            // Lazily creates and caches this operation's three delegates.
            if ((this.onBeginCreateUserDelegate == null)) {
                this.onBeginCreateUserDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginCreateUser);
            }
            if ((this.onEndCreateUserDelegate == null)) {
                this.onEndCreateUserDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndCreateUser);
            }
            if ((this.onCreateUserCompletedDelegate == null)) {
                this.onCreateUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateUserCompleted);
            }
            // user_info is passed as the array's sole element.
            base.InvokeAsync(this.onBeginCreateUserDelegate, new object[] {
                        user_info}, this.onEndCreateUserDelegate, this.onCreateUserCompletedDelegate, userState);
        }

        /// <remarks/>
        public CSResponseOfboolean ModifyUser(sys_user user_info) {
            // Sends the changed user data and returns a boolean-valued response; channel errors
            // reach the caller.
            return base.Channel.ModifyUser(user_info);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginModifyUser(sys_user user_info, System.AsyncCallback callback, object asyncState) {
            // Begin form of the user change with the same single argument.
            return base.Channel.BeginModifyUser(user_info, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfboolean EndModifyUser(System.IAsyncResult result) {
            // Completes the user change, rethrowing any error the call raised.
            return base.Channel.EndModifyUser(result);
        }

        private System.IAsyncResult OnBeginModifyUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Reads user_info from index 0 of the array built by the Async caller.
            sys_user user_info = ((sys_user)(inValues[0]));
            return this.BeginModifyUser(user_info, callback, asyncState);
        }

        private object[] OnEndModifyUser(System.IAsyncResult result) {
            // The response becomes Results[0] for ModifyUserCompleted.
            CSResponseOfboolean retVal = this.EndModifyUser(result);
            return new object[] {
                    retVal};
        }

        private void OnModifyUserCompleted(object state) {
            // Completion is dropped unless ModifyUserCompleted has a handler.
            if ((this.ModifyUserCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.ModifyUserCompleted(this, new ModifyUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void ModifyUserAsync(sys_user user_info) {
            // Forwards to the two-argument overload with null userState, so UserState in the
            // completion args is null.
            this.ModifyUserAsync(user_info, null);
        }
    }
}

#pragma warning restore 1591
