/*
 * Forwards each customer-address, deploy-instance, server and package-download operation of
 * ICustomerService to the WCF channel that ClientBase holds, in up to three call styles. The
 * blocking methods and the Begin/End pairs call base.Channel directly. Each ...Async method packs
 * its arguments into an object array and hands it to ClientBase.InvokeAsync along with three
 * private callbacks. InvokeAsync calls OnBegin..., which unpacks the array by position and calls
 * the matching Begin method; on reply it calls OnEnd..., which calls End and packs the outputs
 * into a new array; it then posts On...Completed, which wraps those outputs in typed event args
 * and raises the matching event. The callback delegates are kept in instance fields and created on
 * first use, so every async call on one client instance reuses them.
 */
namespace Ixdenex.Middleware.CorePlugin.TigerOldOCS {
    using System;
    
    
    public partial class CustomerServiceClient : System.ServiceModel.ClientBase<ICustomerService>, ICustomerService {
        
        /// <summary>
        /// Starts the download without blocking. callback is invoked when the reply arrives, and
        /// asyncState comes back on the returned IAsyncResult. The EditorBrowsable attribute only
        /// hides this member from IntelliSense by default; it remains fully callable.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDownloadProductPackage(int package_id, int offset, int dlfReadKB, ref int length, System.AsyncCallback callback, object asyncState) {
            // length travels by reference as the request value. The value the reply carries for it
            // is read through the ref argument of EndDownloadProductPackage.
            return base.Channel.BeginDownloadProductPackage(package_id, offset, dlfReadKB, ref length, callback, asyncState);
        }
        
        /// <summary>
        /// Must be given the IAsyncResult that BeginDownloadProductPackage returned. If the call
        /// has not finished it blocks until it does. It rethrows any transport, timeout or fault
        /// exception raised by the call, and writes the length from the reply into the ref
        /// argument.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfbase64Binary EndDownloadProductPackage(ref int length, System.IAsyncResult result) {
            return base.Channel.EndDownloadProductPackage(ref length, result);
        }
        
        /// <summary>
        /// Unpacks the array built by DownloadProductPackageAsync by position: 0 is package_id, 1
        /// is offset, 2 is dlfReadKB and 3 is length. Each slot is unboxed straight to int, so the
        /// array must hold boxed ints in exactly this order. Any other content makes the cast throw
        /// InvalidCastException before the request is sent.
        /// </summary>
        private System.IAsyncResult OnBeginDownloadProductPackage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int package_id = ((int)(inValues[0]));
            int offset = ((int)(inValues[1]));
            int dlfReadKB = ((int)(inValues[2]));
            // length is a local copy, so anything the ref call does to it is dropped when this
            // method returns. The length from the reply is collected only in
            // OnEndDownloadProductPackage.
            int length = ((int)(inValues[3]));
            return this.BeginDownloadProductPackage(package_id, offset, dlfReadKB, ref length, callback, asyncState);
        }
        
        private object[] OnEndDownloadProductPackage(System.IAsyncResult result) {
            // GetDefaultValueForInitialization<int>() yields 0, which makes the local definitely
            // assigned before it is passed by ref. EndDownloadProductPackage then overwrites it
            // with the value from the reply.
            int length = this.GetDefaultValueForInitialization<int>();
            CSResponseOfbase64Binary retVal = this.EndDownloadProductPackage(ref length, result);
            // The outputs go out with length at index 0 and the response at index 1. InvokeAsync
            // passes this array on as Results, so any code that reads the completed event's
            // results must index them in this order. If EndDownloadProductPackage throws, this
            // array is never built and the exception arrives through Error instead.
            return new object[] {
                    length,
                    retVal};
        }
        
        /// <summary>
        /// Posted through the SynchronizationContext captured when DownloadProductPackageAsync was
        /// called, so with a UI context the handlers run on that UI thread. state is the
        /// InvokeAsyncCompletedEventArgs that InvokeAsync built for this call.
        /// </summary>
        private void OnDownloadProductPackageCompleted(object state) {
            // With no subscriber the outcome is dropped silently, including any Error, and nothing
            // rethrows it.
            if ((this.DownloadProductPackageCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                // Results, Error, Cancelled and UserState are copied unchanged into the typed
                // args. When the call failed, Results is null, so handlers must check Error before
                // they read the result.
                this.DownloadProductPackageCompleted(this, new DownloadProductPackageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes null as userState. That is enough when only one call is in flight, but the
        /// completed handler then cannot tell overlapping calls apart.
        /// </summary>
        public void DownloadProductPackageAsync(int package_id, int offset, int dlfReadKB, int length) {
            this.DownloadProductPackageAsync(package_id, offset, dlfReadKB, length, null);
        }
        
        /// <summary>
        /// Returns at once; the outcome arrives only through the DownloadProductPackageCompleted
        /// event, so subscribe before calling. length here is a plain int that supplies the request
        /// value, and the length from the reply comes back at Results[0]. userState is handed back
        /// unchanged in the event args.
        /// </summary>
        public void DownloadProductPackageAsync(int package_id, int offset, int dlfReadKB, int length, object userState) {
            // Each of the three callbacks is built on the first call and reused afterward, so
            // later calls allocate only the argument array.
            if ((this.onBeginDownloadProductPackageDelegate == null)) {
                this.onBeginDownloadProductPackageDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginDownloadProductPackage);
            }
            if ((this.onEndDownloadProductPackageDelegate == null)) {
                this.onEndDownloadProductPackageDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndDownloadProductPackage);
            }
            if ((this.onDownloadProductPackageCompletedDelegate == null)) {
                this.onDownloadProductPackageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDownloadProductPackageCompleted);
            }
            // The array order here must match the indexes that OnBeginDownloadProductPackage
            // reads. Adding or reordering a parameter means changing both places.
            base.InvokeAsync(this.onBeginDownloadProductPackageDelegate, new object[] {
                        package_id,
                        offset,
                        dlfReadKB,
                        length}, this.onEndDownloadProductPackageDelegate, this.onDownloadProductPackageCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread until the service replies. The first access to base.Channel
        /// opens the channel if needed. Transport errors, timeouts and service faults surface as
        /// exceptions from this call.
        /// </summary>
        public CSResponseOfint CreateCusDbAddress(cus_db_address cusdbaddress) {
            return base.Channel.CreateCusDbAddress(cusdbaddress);
        }
        
        /// <summary>
        /// Asynchronous start of the address-create call. The result must be collected with
        /// EndCreateCusDbAddress, using the IAsyncResult returned here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateCusDbAddress(cus_db_address cusdbaddress, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateCusDbAddress(cusdbaddress, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the call started by BeginCreateCusDbAddress completes, then returns its
        /// response or rethrows its failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfint EndCreateCusDbAddress(System.IAsyncResult result) {
            return base.Channel.EndCreateCusDbAddress(result);
        }
        
        /// <summary>
        /// Slot 0 holds the address object. A null reference passes the cast unchanged and is sent
        /// as given.
        /// </summary>
        private System.IAsyncResult OnBeginCreateCusDbAddress(object[] inValues, System.AsyncCallback callback, object asyncState) {
            cus_db_address cusdbaddress = ((cus_db_address)(inValues[0]));
            return this.BeginCreateCusDbAddress(cusdbaddress, callback, asyncState);
        }
        
        /// <summary>
        /// The single response is wrapped in a one-element array, so it reaches the completed event
        /// as Results[0].
        /// </summary>
        private object[] OnEndCreateCusDbAddress(System.IAsyncResult result) {
            CSResponseOfint retVal = this.EndCreateCusDbAddress(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs on the captured context once the create call ends. Without a
        /// CreateCusDbAddressCompleted subscriber the response or error is discarded.
        /// </summary>
        private void OnCreateCusDbAddressCompleted(object state) {
            if ((this.CreateCusDbAddressCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateCusDbAddressCompleted(this, new CreateCusDbAddressCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateCusDbAddressAsync(cus_db_address cusdbaddress) {
            this.CreateCusDbAddressAsync(cusdbaddress, null);
        }
        
        /// <summary>
        /// Follows the same scheme as DownloadProductPackageAsync: the callbacks are built once,
        /// the argument array has one element, and the result is delivered only through
        /// CreateCusDbAddressCompleted.
        /// </summary>
        public void CreateCusDbAddressAsync(cus_db_address cusdbaddress, object userState) {
            if ((this.onBeginCreateCusDbAddressDelegate == null)) {
                this.onBeginCreateCusDbAddressDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginCreateCusDbAddress);
            }
            if ((this.onEndCreateCusDbAddressDelegate == null)) {
                this.onEndCreateCusDbAddressDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndCreateCusDbAddress);
            }
            if ((this.onCreateCusDbAddressCompletedDelegate == null)) {
                this.onCreateCusDbAddressCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateCusDbAddressCompleted);
            }
            // The address is boxed into a fresh one-element array each call, so overlapping calls
            // never share an argument array.
            base.InvokeAsync(this.onBeginCreateCusDbAddressDelegate, new object[] {
                        cusdbaddress}, this.onEndCreateCusDbAddressDelegate, this.onCreateCusDbAddressCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking update of an address record. The channel exceptions described for
        /// CreateCusDbAddress apply here too.
        /// </summary>
        public CSResponseOfboolean ModifyCusDbAddress(cus_db_address cusdbaddress) {
            return base.Channel.ModifyCusDbAddress(cusdbaddress);
        }
        
        /// <summary>
        /// Asynchronous start of the address update; pair it with EndModifyCusDbAddress.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginModifyCusDbAddress(cus_db_address cusdbaddress, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginModifyCusDbAddress(cusdbaddress, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginModifyCusDbAddress, and rethrows any failure of
        /// that call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfboolean EndModifyCusDbAddress(System.IAsyncResult result) {
            return base.Channel.EndModifyCusDbAddress(result);
        }
        
        /// <summary>
        /// Reads the address back from slot 0, where ModifyCusDbAddressAsync placed it.
        /// </summary>
        private System.IAsyncResult OnBeginModifyCusDbAddress(object[] inValues, System.AsyncCallback callback, object asyncState) {
            cus_db_address cusdbaddress = ((cus_db_address)(inValues[0]));
            return this.BeginModifyCusDbAddress(cusdbaddress, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the boolean response as the only element of the results array.
        /// </summary>
        private object[] OnEndModifyCusDbAddress(System.IAsyncResult result) {
            CSResponseOfboolean retVal = this.EndModifyCusDbAddress(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises ModifyCusDbAddressCompleted only if a handler is attached; a failed update goes
        /// unnoticed otherwise.
        /// </summary>
        private void OnModifyCusDbAddressCompleted(object state) {
            if ((this.ModifyCusDbAddressCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.ModifyCusDbAddressCompleted(this, new ModifyCusDbAddressCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ModifyCusDbAddressAsync(cus_db_address cusdbaddress) {
            this.ModifyCusDbAddressAsync(cusdbaddress, null);
        }
        
        /// <summary>
        /// Fire-and-notify update. userState comes back in ModifyCusDbAddressCompletedEventArgs so
        /// the caller can match replies to requests.
        /// </summary>
        public void ModifyCusDbAddressAsync(cus_db_address cusdbaddress, object userState) {
            if ((this.onBeginModifyCusDbAddressDelegate == null)) {
                this.onBeginModifyCusDbAddressDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginModifyCusDbAddress);
            }
            if ((this.onEndModifyCusDbAddressDelegate == null)) {
                this.onEndModifyCusDbAddressDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndModifyCusDbAddress);
            }
            if ((this.onModifyCusDbAddressCompletedDelegate == null)) {
                this.onModifyCusDbAddressCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnModifyCusDbAddressCompleted);
            }
            base.InvokeAsync(this.onBeginModifyCusDbAddressDelegate, new object[] {
                        cusdbaddress}, this.onEndModifyCusDbAddressDelegate, this.onModifyCusDbAddressCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking lookup of the address records for one cus_id. The response type wraps an array
        /// of cus_db_address.
        /// </summary>
        public CSResponseOfArrayOfcus_db_addressKAoO8uje GetCustomerDBAddress(int cus_id) {
            return base.Channel.GetCustomerDBAddress(cus_id);
        }
        
        /// <summary>
        /// Asynchronous start of the address lookup; pair it with EndGetCustomerDBAddress.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCustomerDBAddress(int cus_id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCustomerDBAddress(cus_id, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the wrapped address array from the call started by BeginGetCustomerDBAddress, or
        /// rethrows its failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfArrayOfcus_db_addressKAoO8uje EndGetCustomerDBAddress(System.IAsyncResult result) {
            return base.Channel.EndGetCustomerDBAddress(result);
        }
        
        /// <summary>
        /// Unboxing slot 0 to int requires a boxed int there, which GetCustomerDBAddressAsync
        /// always supplies.
        /// </summary>
        private System.IAsyncResult OnBeginGetCustomerDBAddress(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int cus_id = ((int)(inValues[0]));
            return this.BeginGetCustomerDBAddress(cus_id, callback, asyncState);
        }
        
        /// <summary>
        /// The lookup response becomes Results[0] of the completed event.
        /// </summary>
        private object[] OnEndGetCustomerDBAddress(System.IAsyncResult result) {
            CSResponseOfArrayOfcus_db_addressKAoO8uje retVal = this.EndGetCustomerDBAddress(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs on the captured context. With no GetCustomerDBAddressCompleted handler the fetched
        /// addresses are discarded.
        /// </summary>
        private void OnGetCustomerDBAddressCompleted(object state) {
            if ((this.GetCustomerDBAddressCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCustomerDBAddressCompleted(this, new GetCustomerDBAddressCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCustomerDBAddressAsync(int cus_id) {
            this.GetCustomerDBAddressAsync(cus_id, null);
        }
        
        /// <summary>
        /// The lookup runs in the background, and the address array arrives through
        /// GetCustomerDBAddressCompleted.
        /// </summary>
        public void GetCustomerDBAddressAsync(int cus_id, object userState) {
            if ((this.onBeginGetCustomerDBAddressDelegate == null)) {
                this.onBeginGetCustomerDBAddressDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginGetCustomerDBAddress);
            }
            if ((this.onEndGetCustomerDBAddressDelegate == null)) {
                this.onEndGetCustomerDBAddressDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndGetCustomerDBAddress);
            }
            if ((this.onGetCustomerDBAddressCompletedDelegate == null)) {
                this.onGetCustomerDBAddressCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCustomerDBAddressCompleted);
            }
            base.InvokeAsync(this.onBeginGetCustomerDBAddressDelegate, new object[] {
                        cus_id}, this.onEndGetCustomerDBAddressDelegate, this.onGetCustomerDBAddressCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking delete. cust_id and userID are passed through without any check on this side.
        /// </summary>
        public CSResponseOfboolean DeleteCustomerDBAddress(int cust_id, string userID) {
            return base.Channel.DeleteCustomerDBAddress(cust_id, userID);
        }
        
        /// <summary>
        /// Asynchronous start of the delete; pair it with EndDeleteCustomerDBAddress.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteCustomerDBAddress(int cust_id, string userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteCustomerDBAddress(cust_id, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the delete started by BeginDeleteCustomerDBAddress completes, then returns
        /// its boolean response or rethrows its failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfboolean EndDeleteCustomerDBAddress(System.IAsyncResult result) {
            return base.Channel.EndDeleteCustomerDBAddress(result);
        }
        
        /// <summary>
        /// Two positional slots: 0 is cust_id as a boxed int and 1 is userID. A null userID casts
        /// to string without error and is sent as null.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteCustomerDBAddress(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int cust_id = ((int)(inValues[0]));
            string userID = ((string)(inValues[1]));
            return this.BeginDeleteCustomerDBAddress(cust_id, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the boolean response as the only result.
        /// </summary>
        private object[] OnEndDeleteCustomerDBAddress(System.IAsyncResult result) {
            CSResponseOfboolean retVal = this.EndDeleteCustomerDBAddress(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises DeleteCustomerDBAddressCompleted when handlers are attached and drops the outcome
        /// otherwise.
        /// </summary>
        private void OnDeleteCustomerDBAddressCompleted(object state) {
            if ((this.DeleteCustomerDBAddressCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteCustomerDBAddressCompleted(this, new DeleteCustomerDBAddressCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteCustomerDBAddressAsync(int cust_id, string userID) {
            this.DeleteCustomerDBAddressAsync(cust_id, userID, null);
        }
        
        /// <summary>
        /// Keeps the same two-slot order that OnBeginDeleteCustomerDBAddress reads: cust_id first,
        /// then userID.
        /// </summary>
        public void DeleteCustomerDBAddressAsync(int cust_id, string userID, object userState) {
            if ((this.onBeginDeleteCustomerDBAddressDelegate == null)) {
                this.onBeginDeleteCustomerDBAddressDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginDeleteCustomerDBAddress);
            }
            if ((this.onEndDeleteCustomerDBAddressDelegate == null)) {
                this.onEndDeleteCustomerDBAddressDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndDeleteCustomerDBAddress);
            }
            if ((this.onDeleteCustomerDBAddressCompletedDelegate == null)) {
                this.onDeleteCustomerDBAddressCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteCustomerDBAddressCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteCustomerDBAddressDelegate, new object[] {
                        cust_id,
                        userID}, this.onEndDeleteCustomerDBAddressDelegate, this.onDeleteCustomerDBAddressCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking query of deploy instances by server_name. The reply wraps an array of
        /// server_deploy_instance.
        /// </summary>
        public CSResponseOfArrayOfserver_deploy_instanceKAoO8uje GetServerDeployInstance(string server_name) {
            return base.Channel.GetServerDeployInstance(server_name);
        }
        
        /// <summary>
        /// Asynchronous start of the deploy-instance query; pair it with
        /// EndGetServerDeployInstance.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetServerDeployInstance(string server_name, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetServerDeployInstance(server_name, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the wrapped deploy-instance array from the call started by
        /// BeginGetServerDeployInstance, or rethrows its failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfArrayOfserver_deploy_instanceKAoO8uje EndGetServerDeployInstance(System.IAsyncResult result) {
            return base.Channel.EndGetServerDeployInstance(result);
        }
        
        /// <summary>
        /// Slot 0 is the server name. A null string passes the cast and is sent as null.
        /// </summary>
        private System.IAsyncResult OnBeginGetServerDeployInstance(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string server_name = ((string)(inValues[0]));
            return this.BeginGetServerDeployInstance(server_name, callback, asyncState);
        }
        
        /// <summary>
        /// Places the query response at Results[0].
        /// </summary>
        private object[] OnEndGetServerDeployInstance(System.IAsyncResult result) {
            CSResponseOfArrayOfserver_deploy_instanceKAoO8uje retVal = this.EndGetServerDeployInstance(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Converts the base args into GetServerDeployInstanceCompletedEventArgs, and only when
        /// someone listens.
        /// </summary>
        private void OnGetServerDeployInstanceCompleted(object state) {
            if ((this.GetServerDeployInstanceCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetServerDeployInstanceCompleted(this, new GetServerDeployInstanceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetServerDeployInstanceAsync(string server_name) {
            this.GetServerDeployInstanceAsync(server_name, null);
        }
        
        /// <summary>
        /// Background form of the query, with the result delivered through
        /// GetServerDeployInstanceCompleted.
        /// </summary>
        public void GetServerDeployInstanceAsync(string server_name, object userState) {
            if ((this.onBeginGetServerDeployInstanceDelegate == null)) {
                this.onBeginGetServerDeployInstanceDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginGetServerDeployInstance);
            }
            if ((this.onEndGetServerDeployInstanceDelegate == null)) {
                this.onEndGetServerDeployInstanceDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndGetServerDeployInstance);
            }
            if ((this.onGetServerDeployInstanceCompletedDelegate == null)) {
                this.onGetServerDeployInstanceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetServerDeployInstanceCompleted);
            }
            base.InvokeAsync(this.onBeginGetServerDeployInstanceDelegate, new object[] {
                        server_name}, this.onEndGetServerDeployInstanceDelegate, this.onGetServerDeployInstanceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the whole array in one blocking call. A null or empty array is sent unchanged,
        /// because nothing here checks it.
        /// </summary>
        public CSResponseOfboolean UpdateServerDeployInstance(server_deploy_instance[] entitys) {
            return base.Channel.UpdateServerDeployInstance(entitys);
        }
        
        /// <summary>
        /// Asynchronous start of the batch update; pair it with EndUpdateServerDeployInstance.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateServerDeployInstance(server_deploy_instance[] entitys, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateServerDeployInstance(entitys, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the batch update completes, then returns its boolean response or rethrows
        /// its failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfboolean EndUpdateServerDeployInstance(System.IAsyncResult result) {
            return base.Channel.EndUpdateServerDeployInstance(result);
        }
        
        private System.IAsyncResult OnBeginUpdateServerDeployInstance(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The entire array is a single element of inValues, so slot 0 is the array itself and
            // not its first entry.
            server_deploy_instance[] entitys = ((server_deploy_instance[])(inValues[0]));
            return this.BeginUpdateServerDeployInstance(entitys, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the boolean outcome of the batch update as the only result.
        /// </summary>
        private object[] OnEndUpdateServerDeployInstance(System.IAsyncResult result) {
            CSResponseOfboolean retVal = this.EndUpdateServerDeployInstance(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises UpdateServerDeployInstanceCompleted when handlers exist and discards the outcome
        /// otherwise.
        /// </summary>
        private void OnUpdateServerDeployInstanceCompleted(object state) {
            if ((this.UpdateServerDeployInstanceCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateServerDeployInstanceCompleted(this, new UpdateServerDeployInstanceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateServerDeployInstanceAsync(server_deploy_instance[] entitys) {
            this.UpdateServerDeployInstanceAsync(entitys, null);
        }
        
        /// <summary>
        /// Starts the batch update in the background, with the result delivered through
        /// UpdateServerDeployInstanceCompleted.
        /// </summary>
        public void UpdateServerDeployInstanceAsync(server_deploy_instance[] entitys, object userState) {
            if ((this.onBeginUpdateServerDeployInstanceDelegate == null)) {
                this.onBeginUpdateServerDeployInstanceDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginUpdateServerDeployInstance);
            }
            if ((this.onEndUpdateServerDeployInstanceDelegate == null)) {
                this.onEndUpdateServerDeployInstanceDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndUpdateServerDeployInstance);
            }
            if ((this.onUpdateServerDeployInstanceCompletedDelegate == null)) {
                this.onUpdateServerDeployInstanceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateServerDeployInstanceCompleted);
            }
            // The array must be wrapped in a new object[]. Array covariance would let
            // server_deploy_instance[] pass straight as inValues, and each instance would then be
            // taken as a separate argument, so OnBeginUpdateServerDeployInstance would cast a
            // single instance to an array and fail.
            base.InvokeAsync(this.onBeginUpdateServerDeployInstanceDelegate, new object[] {
                        entitys}, this.onEndUpdateServerDeployInstanceDelegate, this.onUpdateServerDeployInstanceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking fetch of all server records; the operation takes no parameters.
        /// </summary>
        public CSResponseOfArrayOfserver_infoKAoO8uje GetServers() {
            return base.Channel.GetServers();
        }
        
        /// <summary>
        /// Asynchronous start of the server listing; only the callback and state are needed.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetServers(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetServers(callback, asyncState);
        }
        
        /// <summary>
        /// Returns the wrapped server_info array, or rethrows the failure of the call started by
        /// BeginGetServers.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfArrayOfserver_infoKAoO8uje EndGetServers(System.IAsyncResult result) {
            return base.Channel.EndGetServers(result);
        }
        
        /// <summary>
        /// inValues is null here because GetServersAsync supplies no argument array, so this method
        /// must not index it.
        /// </summary>
        private System.IAsyncResult OnBeginGetServers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetServers(callback, asyncState);
        }
        
        /// <summary>
        /// Places the server list response at Results[0].
        /// </summary>
        private object[] OnEndGetServers(System.IAsyncResult result) {
            CSResponseOfArrayOfserver_infoKAoO8uje retVal = this.EndGetServers(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetServersCompleted with the listing, but only if a handler is subscribed.
        /// </summary>
        private void OnGetServersCompleted(object state) {
            if ((this.GetServersCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetServersCompleted(this, new GetServersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetServersAsync() {
            this.GetServersAsync(null);
        }
        
        /// <summary>
        /// Starts the listing in the background; subscribe to GetServersCompleted first to receive
        /// it.
        /// </summary>
        public void GetServersAsync(object userState) {
            if ((this.onBeginGetServersDelegate == null)) {
                this.onBeginGetServersDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginGetServers);
            }
            if ((this.onEndGetServersDelegate == null)) {
                this.onEndGetServersDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndGetServers);
            }
            if ((this.onGetServersCompletedDelegate == null)) {
                this.onGetServersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetServersCompleted);
            }
            // null is passed instead of an argument array because the operation has no inputs.
            // This fits OnBeginGetServers, which never reads it.
            base.InvokeAsync(this.onBeginGetServersDelegate, null, this.onEndGetServersDelegate, this.onGetServersCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking create of a server record from server_info. The reply carries a boolean
        /// response.
        /// </summary>
        public CSResponseOfboolean CreateServer(server_info server_info) {
            return base.Channel.CreateServer(server_info);
        }
        
        /// <summary>
        /// Asynchronous start of the server create; pair it with EndCreateServer.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateServer(server_info server_info, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateServer(server_info, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the create started by BeginCreateServer completes, then returns its
        /// response or rethrows its failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfboolean EndCreateServer(System.IAsyncResult result) {
            return base.Channel.EndCreateServer(result);
        }
        
        /// <summary>
        /// Reads the server_info object from slot 0 as CreateServerAsync stored it.
        /// </summary>
        private System.IAsyncResult OnBeginCreateServer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            server_info server_info = ((server_info)(inValues[0]));
            return this.BeginCreateServer(server_info, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the create outcome as the only result.
        /// </summary>
        private object[] OnEndCreateServer(System.IAsyncResult result) {
            CSResponseOfboolean retVal = this.EndCreateServer(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises CreateServerCompleted only if a handler is attached.
        /// </summary>
        private void OnCreateServerCompleted(object state) {
            if ((this.CreateServerCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateServerCompleted(this, new CreateServerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateServerAsync(server_info server_info) {
            this.CreateServerAsync(server_info, null);
        }
        
        /// <summary>
        /// Background create, with the outcome delivered through CreateServerCompleted.
        /// </summary>
        public void CreateServerAsync(server_info server_info, object userState) {
            if ((this.onBeginCreateServerDelegate == null)) {
                this.onBeginCreateServerDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginCreateServer);
            }
            if ((this.onEndCreateServerDelegate == null)) {
                this.onEndCreateServerDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndCreateServer);
            }
            if ((this.onCreateServerCompletedDelegate == null)) {
                this.onCreateServerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateServerCompleted);
            }
            base.InvokeAsync(this.onBeginCreateServerDelegate, new object[] {
                        server_info}, this.onEndCreateServerDelegate, this.onCreateServerCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Single-instance counterpart of UpdateServerDeployInstance: it sends one
        /// server_deploy_instance rather than an array.
        /// </summary>
        public CSResponseOfboolean UpdateServerDeployInstanceOther(server_deploy_instance entity) {
            return base.Channel.UpdateServerDeployInstanceOther(entity);
        }
        
        /// <summary>
        /// Asynchronous start of the single-instance update; pair it with
        /// EndUpdateServerDeployInstanceOther.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateServerDeployInstanceOther(server_deploy_instance entity, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateServerDeployInstanceOther(entity, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the single-instance update completes, then returns its boolean response or
        /// rethrows its failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfboolean EndUpdateServerDeployInstanceOther(System.IAsyncResult result) {
            return base.Channel.EndUpdateServerDeployInstanceOther(result);
        }
        
        /// <summary>
        /// Slot 0 holds one server_deploy_instance here, not an array as in
        /// OnBeginUpdateServerDeployInstance. Swapping the two argument shapes would make the cast
        /// throw.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateServerDeployInstanceOther(object[] inValues, System.AsyncCallback callback, object asyncState) {
            server_deploy_instance entity = ((server_deploy_instance)(inValues[0]));
            return this.BeginUpdateServerDeployInstanceOther(entity, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the boolean outcome as Results[0].
        /// </summary>
        private object[] OnEndUpdateServerDeployInstanceOther(System.IAsyncResult result) {
            CSResponseOfboolean retVal = this.EndUpdateServerDeployInstanceOther(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises UpdateServerDeployInstanceOtherCompleted when handlers exist; otherwise the
        /// outcome is lost.
        /// </summary>
        private void OnUpdateServerDeployInstanceOtherCompleted(object state) {
            if ((this.UpdateServerDeployInstanceOtherCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateServerDeployInstanceOtherCompleted(this, new UpdateServerDeployInstanceOtherCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateServerDeployInstanceOtherAsync(server_deploy_instance entity) {
            this.UpdateServerDeployInstanceOtherAsync(entity, null);
        }
        
        /// <summary>
        /// Background single-instance update, with the outcome delivered through
        /// UpdateServerDeployInstanceOtherCompleted.
        /// </summary>
        public void UpdateServerDeployInstanceOtherAsync(server_deploy_instance entity, object userState) {
            if ((this.onBeginUpdateServerDeployInstanceOtherDelegate == null)) {
                this.onBeginUpdateServerDeployInstanceOtherDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginUpdateServerDeployInstanceOther);
            }
            if ((this.onEndUpdateServerDeployInstanceOtherDelegate == null)) {
                this.onEndUpdateServerDeployInstanceOtherDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndUpdateServerDeployInstanceOther);
            }
            if ((this.onUpdateServerDeployInstanceOtherCompletedDelegate == null)) {
                this.onUpdateServerDeployInstanceOtherCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateServerDeployInstanceOtherCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateServerDeployInstanceOtherDelegate, new object[] {
                        entity}, this.onEndUpdateServerDeployInstanceOtherDelegate, this.onUpdateServerDeployInstanceOtherCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking update of a server record from server_info.
        /// </summary>
        public CSResponseOfboolean ModifyServer(server_info server_info) {
            return base.Channel.ModifyServer(server_info);
        }
        
        /// <summary>
        /// Asynchronous start of the server update; pair it with EndModifyServer.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginModifyServer(server_info server_info, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginModifyServer(server_info, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the update started by BeginModifyServer completes, then returns its
        /// response or rethrows its failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfboolean EndModifyServer(System.IAsyncResult result) {
            return base.Channel.EndModifyServer(result);
        }
        
        /// <summary>
        /// Takes the server_info back from slot 0 of the array that ModifyServerAsync built.
        /// </summary>
        private System.IAsyncResult OnBeginModifyServer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            server_info server_info = ((server_info)(inValues[0]));
            return this.BeginModifyServer(server_info, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the update outcome as the only result.
        /// </summary>
        private object[] OnEndModifyServer(System.IAsyncResult result) {
            CSResponseOfboolean retVal = this.EndModifyServer(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises ModifyServerCompleted only when a handler is attached.
        /// </summary>
        private void OnModifyServerCompleted(object state) {
            if ((this.ModifyServerCompleted != null)) {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.ModifyServerCompleted(this, new ModifyServerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ModifyServerAsync(server_info server_info) {
            this.ModifyServerAsync(server_info, null);
        }
        
        /// <summary>
        /// Background server update, with the result delivered through ModifyServerCompleted.
        /// </summary>
        public void ModifyServerAsync(server_info server_info, object userState) {
            if ((this.onBeginModifyServerDelegate == null)) {
                this.onBeginModifyServerDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginModifyServer);
            }
            if ((this.onEndModifyServerDelegate == null)) {
                this.onEndModifyServerDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndModifyServer);
            }
            if ((this.onModifyServerCompletedDelegate == null)) {
                this.onModifyServerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnModifyServerCompleted);
            }
            base.InvokeAsync(this.onBeginModifyServerDelegate, new object[] {
                        server_info}, this.onEndModifyServerDelegate, this.onModifyServerCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking delete of a server. Unlike DeleteCustomerDBAddress, the identifier here is a
        /// string, and both values are passed through unchecked.
        /// </summary>
        public CSResponseOfboolean DeleteServer(string id, string userID) {
            return base.Channel.DeleteServer(id, userID);
        }
        
        /// <summary>
        /// Asynchronous start of the server delete; the result must be collected with
        /// EndDeleteServer.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteServer(string id, string userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteServer(id, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginDeleteServer. It blocks until that call
        /// completes, then returns its boolean response or rethrows its failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfboolean EndDeleteServer(System.IAsyncResult result) {
            return base.Channel.EndDeleteServer(result);
        }
    }
}
