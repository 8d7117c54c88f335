/*
 * Wraps a set of remote SOAP operations (GetDealerQRCode, QueryOrderByQRCode, GetDoorConfig,
 * RemoteOpenDoor, GetDoorRecordEvent, EntranceAuthority) as methods on one client class built on
 * SoapHttpClientProtocol. Each operation is offered in three styles over the same wire contract: a
 * blocking call through Invoke, a Begin/End pair through BeginInvoke and EndInvoke, and an
 * event-based Async method through InvokeAsync. The non-blocking forms pass the operation name as
 * a string, and the base class resolves it to the attributed blocking method to get its SOAP
 * action, namespaces and header. The reply comes back as an object array: slot 0 holds the
 * returned string, and later slots hold the out values in declaration order.
 */
namespace Ixdenex.MiddleWare.Service {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The header attribute makes the base class serialize the member named SecurityHeaderValue
        /// into the request envelope. The document attribute sets the SOAP action and the wrapped
        /// literal layout. The Begin and Async forms below carry neither attribute and reuse this
        /// method's metadata by name, so renaming this method or changing its parameters changes
        /// their wire format too.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetDealerQRCode", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDealerQRCode(string sDealerNum, int nSatNum, int nMon, out string sQRCode) {
            // The argument array must follow this method's parameter order, because the serializer
            // pairs array slots with the declared in-parameters by position. Invoke blocks until
            // the reply arrives and throws if the service returns a SOAP fault or the transport
            // fails, so the out value is never assigned on failure.
            object[] results = this.Invoke("GetDealerQRCode", new object[] {
                        sDealerNum,
                        nSatNum,
                        nMon});
            // Invoke places the return value at index 0 and the single out parameter at index 1,
            // so sQRCode is taken from results[1]. A missing element deserializes to null, and the
            // string cast passes that through unchanged.
            sQRCode = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking and returns at once. The caller must later pass
        /// the returned IAsyncResult to EndGetDealerQRCode to get the results and any exception.
        /// </summary>
        public System.IAsyncResult BeginGetDealerQRCode(string sDealerNum, int nSatNum, int nMon, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDealerQRCode", new object[] {
                        sDealerNum,
                        nSatNum,
                        nMon}, callback, asyncState);
        }
        
        /// <summary>
        /// EndInvoke waits if the call is still running and rethrows any error it raised. It then
        /// unpacks the array with the same index layout as the blocking form: 0 for the return
        /// value, 1 for sQRCode.
        /// </summary>
        public string EndGetDealerQRCode(System.IAsyncResult asyncResult, out string sQRCode) {
            object[] results = this.EndInvoke(asyncResult);
            sQRCode = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState, so the completion event's UserState
        /// will be null.
        /// </summary>
        public void GetDealerQRCodeAsync(string sDealerNum, int nSatNum, int nMon) {
            this.GetDealerQRCodeAsync(sDealerNum, nSatNum, nMon, null);
        }
        
        /// <summary>
        /// The SendOrPostCallback delegate is created on first use and then kept in its field, so
        /// later calls reuse one instance instead of allocating a new one each time. InvokeAsync
        /// posts completion through the SynchronizationContext captured at call time, so handlers
        /// run on that context, for example a UI thread.
        /// </summary>
        public void GetDealerQRCodeAsync(string sDealerNum, int nSatNum, int nMon, object userState) {
            if ((this.GetDealerQRCodeOperationCompleted == null)) {
                this.GetDealerQRCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDealerQRCodeOperationCompleted);
            }
            this.InvokeAsync("GetDealerQRCode", new object[] {
                        sDealerNum,
                        nSatNum,
                        nMon}, this.GetDealerQRCodeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when InvokeAsync finishes. If nobody has subscribed to GetDealerQRCodeCompleted,
        /// the results and any error are dropped without notice.
        /// </summary>
        private void OnGetDealerQRCodeOperationCompleted(object arg) {
            if ((this.GetDealerQRCodeCompleted != null)) {
                // The base class always passes InvokeCompletedEventArgs here, so the cast holds.
                // Its Results, Error, Cancelled flag and UserState are copied into the typed event
                // args, which read the return string and sQRCode from the same indices.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDealerQRCodeCompleted(this, new GetDealerQRCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/QueryOrderByQRCode", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string QueryOrderByQRCode(string sQRCode, out string sJsonData) {
            // Sends only the QR code string. The wrapped request element therefore has one child,
            // and the reply carries a return string plus the JSON text as the out value.
            object[] results = this.Invoke("QueryOrderByQRCode", new object[] {
                        sQRCode});
            // The out parameter sJsonData sits at index 1 of the reply array. This is passed on as
            // text and is not parsed into objects here.
            sJsonData = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start for the query by QR code. The callback receives the IAsyncResult,
        /// which must then go to EndQueryOrderByQRCode.
        /// </summary>
        public System.IAsyncResult BeginQueryOrderByQRCode(string sQRCode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("QueryOrderByQRCode", new object[] {
                        sQRCode}, callback, asyncState);
        }
        
        /// <summary>
        /// Same unpacking as the blocking QueryOrderByQRCode. Any fault from the call surfaces here
        /// as an exception, not from the Begin method.
        /// </summary>
        public string EndQueryOrderByQRCode(System.IAsyncResult asyncResult, out string sJsonData) {
            object[] results = this.EndInvoke(asyncResult);
            sJsonData = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void QueryOrderByQRCodeAsync(string sQRCode) {
            this.QueryOrderByQRCodeAsync(sQRCode, null);
        }
        
        /// <summary>
        /// Reuses the lazily created completion delegate. The userState value comes back unchanged
        /// in the event args, so a handler can tell apart several queries it started.
        /// </summary>
        public void QueryOrderByQRCodeAsync(string sQRCode, object userState) {
            if ((this.QueryOrderByQRCodeOperationCompleted == null)) {
                this.QueryOrderByQRCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnQueryOrderByQRCodeOperationCompleted);
            }
            this.InvokeAsync("QueryOrderByQRCode", new object[] {
                        sQRCode}, this.QueryOrderByQRCodeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises QueryOrderByQRCodeCompleted only when a handler is attached. A call that failed
        /// still arrives here, with its exception in Error.
        /// </summary>
        private void OnQueryOrderByQRCodeOperationCompleted(object arg) {
            if ((this.QueryOrderByQRCodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.QueryOrderByQRCodeCompleted(this, new QueryOrderByQRCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetDoorConfig", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDoorConfig(out string sDoorsData) {
            // The operation takes no inputs, so an empty array is sent. The wrapped request
            // element is empty apart from the security header.
            object[] results = this.Invoke("GetDoorConfig", new object[0]);
            // The door data comes back as the out value at index 1, after the return string at
            // index 0.
            sDoorsData = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start of GetDoorConfig. It has no request arguments, only the callback and
        /// the caller's state object.
        /// </summary>
        public System.IAsyncResult BeginGetDoorConfig(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDoorConfig", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Completes a BeginGetDoorConfig call. As in the blocking form, index 0 holds the return
        /// value and index 1 holds sDoorsData.
        /// </summary>
        public string EndGetDoorConfig(System.IAsyncResult asyncResult, out string sDoorsData) {
            object[] results = this.EndInvoke(asyncResult);
            sDoorsData = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void GetDoorConfigAsync() {
            this.GetDoorConfigAsync(null);
        }
        
        /// <summary>
        /// The no-argument overload forwards here with a null userState. The handler field is
        /// filled once, and every call shares it.
        /// </summary>
        public void GetDoorConfigAsync(object userState) {
            if ((this.GetDoorConfigOperationCompleted == null)) {
                this.GetDoorConfigOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDoorConfigOperationCompleted);
            }
            this.InvokeAsync("GetDoorConfig", new object[0], this.GetDoorConfigOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the base-class completion data in GetDoorConfigCompletedEventArgs, but only when
        /// the GetDoorConfigCompleted event has at least one subscriber.
        /// </summary>
        private void OnGetDoorConfigOperationCompleted(object arg) {
            if ((this.GetDoorConfigCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDoorConfigCompleted(this, new GetDoorConfigCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/RemoteOpenDoor", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RemoteOpenDoor(string nIDNo, int nIDType, int nDoorNum) {
            // The three arguments go in the order nIDNo, nIDType, nDoorNum. Swapping the two ints
            // would still compile and serialize without error, but it would send each value under
            // the other's element name.
            object[] results = this.Invoke("RemoteOpenDoor", new object[] {
                        nIDNo,
                        nIDType,
                        nDoorNum});
            // This operation has no out parameters, so only the return string at index 0 is read.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts RemoteOpenDoor without blocking. The result is taken with EndRemoteOpenDoor.
        /// </summary>
        public System.IAsyncResult BeginRemoteOpenDoor(string nIDNo, int nIDType, int nDoorNum, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoteOpenDoor", new object[] {
                        nIDNo,
                        nIDType,
                        nDoorNum}, callback, asyncState);
        }
        
        /// <summary>
        /// EndInvoke rethrows any fault from the remote call. On success, only the return string is
        /// available.
        /// </summary>
        public string EndRemoteOpenDoor(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void RemoteOpenDoorAsync(string nIDNo, int nIDType, int nDoorNum) {
            this.RemoteOpenDoorAsync(nIDNo, nIDType, nDoorNum, null);
        }
        
        /// <summary>
        /// Same lazy delegate setup as the other Async methods. Completion is reported through
        /// RemoteOpenDoorCompleted, with userState passed back untouched.
        /// </summary>
        public void RemoteOpenDoorAsync(string nIDNo, int nIDType, int nDoorNum, object userState) {
            if ((this.RemoteOpenDoorOperationCompleted == null)) {
                this.RemoteOpenDoorOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoteOpenDoorOperationCompleted);
            }
            this.InvokeAsync("RemoteOpenDoor", new object[] {
                        nIDNo,
                        nIDType,
                        nDoorNum}, this.RemoteOpenDoorOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the result to RemoteOpenDoorCompleted subscribers. With no subscribers, the
        /// outcome of the door request is not reported anywhere.
        /// </summary>
        private void OnRemoteOpenDoorOperationCompleted(object arg) {
            if ((this.RemoteOpenDoorCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoteOpenDoorCompleted(this, new RemoteOpenDoorCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetDoorRecordEvent", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDoorRecordEvent(System.DateTime dtBegin, System.DateTime dtEnd, string sIDNo, int nIDType, string sDoorNum, string sEventID, int nPageSize, int nPageNo, out int nRecordCount, out string sDoorRecords) {
            // Eight inputs are sent in declaration order. nPageSize and nPageNo are forwarded
            // unchecked, so zero or negative values reach the service as given. The DateTime
            // values are serialized by XmlSerializer, which writes them using their Kind.
            object[] results = this.Invoke("GetDoorRecordEvent", new object[] {
                        dtBegin,
                        dtEnd,
                        sIDNo,
                        nIDType,
                        sDoorNum,
                        sEventID,
                        nPageSize,
                        nPageNo});
            // There are two out values: nRecordCount at index 1 and the record text at index 2.
            // Unboxing with the int cast throws if that slot is null, which can happen when the
            // reply lacks the element.
            nRecordCount = ((int)(results[1]));
            sDoorRecords = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Begin form with the same eight arguments in the same order as the blocking
        /// GetDoorRecordEvent.
        /// </summary>
        public System.IAsyncResult BeginGetDoorRecordEvent(System.DateTime dtBegin, System.DateTime dtEnd, string sIDNo, int nIDType, string sDoorNum, string sEventID, int nPageSize, int nPageNo, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDoorRecordEvent", new object[] {
                        dtBegin,
                        dtEnd,
                        sIDNo,
                        nIDType,
                        sDoorNum,
                        sEventID,
                        nPageSize,
                        nPageNo}, callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks the reply exactly like the blocking form. For example, a reply of {"ok", 42,
        /// "[...]"} yields a return value of "ok", nRecordCount = 42 and sDoorRecords = "[...]".
        /// </summary>
        public string EndGetDoorRecordEvent(System.IAsyncResult asyncResult, out int nRecordCount, out string sDoorRecords) {
            object[] results = this.EndInvoke(asyncResult);
            nRecordCount = ((int)(results[1]));
            sDoorRecords = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void GetDoorRecordEventAsync(System.DateTime dtBegin, System.DateTime dtEnd, string sIDNo, int nIDType, string sDoorNum, string sEventID, int nPageSize, int nPageNo) {
            this.GetDoorRecordEventAsync(dtBegin, dtEnd, sIDNo, nIDType, sDoorNum, sEventID, nPageSize, nPageNo, null);
        }
        
        /// <summary>
        /// Event-based form of the paged record query. The eight arguments must stay in the same
        /// order as in the blocking method, because the serializer matches them by position.
        /// </summary>
        public void GetDoorRecordEventAsync(System.DateTime dtBegin, System.DateTime dtEnd, string sIDNo, int nIDType, string sDoorNum, string sEventID, int nPageSize, int nPageNo, object userState) {
            if ((this.GetDoorRecordEventOperationCompleted == null)) {
                this.GetDoorRecordEventOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDoorRecordEventOperationCompleted);
            }
            this.InvokeAsync("GetDoorRecordEvent", new object[] {
                        dtBegin,
                        dtEnd,
                        sIDNo,
                        nIDType,
                        sDoorNum,
                        sEventID,
                        nPageSize,
                        nPageNo}, this.GetDoorRecordEventOperationCompleted, userState);
        }
        
        /// <summary>
        /// Builds GetDoorRecordEventCompletedEventArgs from the raw results, and so exposes the
        /// count and the records. Only then does it raise GetDoorRecordEventCompleted.
        /// </summary>
        private void OnGetDoorRecordEventOperationCompleted(object arg) {
            if ((this.GetDoorRecordEventCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDoorRecordEventCompleted(this, new GetDoorRecordEventCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/EntranceAuthority", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string EntranceAuthority(int nOptNum, System.DateTime dtBegin, System.DateTime dtEnd, string sIDNo, int nIDType, string sDoorNum) {
            // Six inputs, with nOptNum first and sDoorNum last. The order must match the blocking
            // method's parameter list. Only a return string comes back.
            object[] results = this.Invoke("EntranceAuthority", new object[] {
                        nOptNum,
                        dtBegin,
                        dtEnd,
                        sIDNo,
                        nIDType,
                        sDoorNum});
            // No out parameters are declared, so the reply array's first slot is the whole result.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start of EntranceAuthority. Pair it with EndEntranceAuthority to get the
        /// returned string or the exception.
        /// </summary>
        public System.IAsyncResult BeginEntranceAuthority(int nOptNum, System.DateTime dtBegin, System.DateTime dtEnd, string sIDNo, int nIDType, string sDoorNum, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EntranceAuthority", new object[] {
                        nOptNum,
                        dtBegin,
                        dtEnd,
                        sIDNo,
                        nIDType,
                        sDoorNum}, callback, asyncState);
        }
        
        /// <summary>
        /// Rethrows any error from the remote call. Otherwise it returns slot 0 of the reply.
        /// </summary>
        public string EndEntranceAuthority(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void EntranceAuthorityAsync(int nOptNum, System.DateTime dtBegin, System.DateTime dtEnd, string sIDNo, int nIDType, string sDoorNum) {
            this.EntranceAuthorityAsync(nOptNum, dtBegin, dtEnd, sIDNo, nIDType, sDoorNum, null);
        }
        
        /// <summary>
        /// Creates the completion delegate on first use and then starts the call. The result
        /// arrives through the event-based completion path together with the supplied userState.
        /// </summary>
        public void EntranceAuthorityAsync(int nOptNum, System.DateTime dtBegin, System.DateTime dtEnd, string sIDNo, int nIDType, string sDoorNum, object userState) {
            if ((this.EntranceAuthorityOperationCompleted == null)) {
                this.EntranceAuthorityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEntranceAuthorityOperationCompleted);
            }
            this.InvokeAsync("EntranceAuthority", new object[] {
                        nOptNum,
                        dtBegin,
                        dtEnd,
                        sIDNo,
                        nIDType,
                        sDoorNum}, this.EntranceAuthorityOperationCompleted, userState);
        }
    }
}
