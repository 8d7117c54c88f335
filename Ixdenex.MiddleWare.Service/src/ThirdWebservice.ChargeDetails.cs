/*
 * A SOAP client proxy for a third-party service that offers two charging-data operations,
 * CPGetSingleChargeDetails and CPGetChargeEvents. Each comes in three calling styles: a blocking
 * call, a Begin/End pair built on IAsyncResult, and an event-based Async method whose result
 * arrives through a Completed event. Every style goes through the base SoapHttpClientProtocol. It
 * serializes the arguments as wrapped literal XML, attaches the SecurityHeaderValue header, and
 * returns the response parts as an object array. The event style builds one SendOrPostCallback per
 * operation on first use and reuses it for later calls.
 */
namespace Ixdenex.MiddleWare.Service {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public event RemoteOpenDoorCompletedEventHandler RemoteOpenDoorCompleted;

        /// <remarks/>
        public event GetDoorRecordEventCompletedEventHandler GetDoorRecordEventCompleted;

        /// <remarks/>
        public event EntranceAuthorityCompletedEventHandler EntranceAuthorityCompleted;

        /// <remarks/>
        public event AddAccDoorConfigCompletedEventHandler AddAccDoorConfigCompleted;

        /// <remarks/>
        public event CpGetAreaInfoListCompletedEventHandler CpGetAreaInfoListCompleted;

        /// <remarks/>
        public event CpGetChargePileInfoListCompletedEventHandler CpGetChargePileInfoListCompleted;

        /// <remarks/>
        public event CPPersonalRecordsCompletedEventHandler CPPersonalRecordsCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.thirdparty.example/CPGetSingleChargeDetails", RequestNamespace="http://www.thirdparty.example/", ResponseNamespace="http://www.thirdparty.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CPGetSingleChargeDetails(string stationNum, string terminalNum, string beginTime, string endTime, out string result) {
            // The argument array must keep the same order and count as the method's parameter
            // list, because the base class pairs each value with a parameter by position.
            object[] results = this.Invoke("CPGetSingleChargeDetails", new object[] {
                        stationNum,
                        terminalNum,
                        beginTime,
                        endTime});
            // Invoke puts the return value at index 0 and the out parameters after it, so index 1
            // is the out string result; a non-string response part would make the cast throw.
            result = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCPGetSingleChargeDetails(string stationNum, string terminalNum, string beginTime, string endTime, System.AsyncCallback callback, object asyncState) {
            // Starts the same request without blocking; the returned IAsyncResult must be passed
            // to EndCPGetSingleChargeDetails to collect both strings.
            return this.BeginInvoke("CPGetSingleChargeDetails", new object[] {
                        stationNum,
                        terminalNum,
                        beginTime,
                        endTime}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndCPGetSingleChargeDetails(System.IAsyncResult asyncResult, out string result) {
            // EndInvoke waits if the call has not yet finished and rethrows any fault from the
            // request; its array uses the same layout as the blocking call.
            object[] results = this.EndInvoke(asyncResult);
            result = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CPGetSingleChargeDetailsAsync(string stationNum, string terminalNum, string beginTime, string endTime) {
            // Passes a null userState, so handlers cannot tell overlapping calls apart by their
            // state object.
            this.CPGetSingleChargeDetailsAsync(stationNum, terminalNum, beginTime, endTime, null);
        }
        
        /// <remarks/>
        public void CPGetSingleChargeDetailsAsync(string stationNum, string terminalNum, string beginTime, string endTime, object userState) {
            // The callback delegate is created once and then kept, so repeated calls do not
            // allocate a new delegate each time.
            if ((this.CPGetSingleChargeDetailsOperationCompleted == null)) {
                this.CPGetSingleChargeDetailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCPGetSingleChargeDetailsOperationCompleted);
            }
            // Returns at once; when the response or an error arrives, the base class hands an
            // InvokeCompletedEventArgs to the stored callback.
            this.InvokeAsync("CPGetSingleChargeDetails", new object[] {
                        stationNum,
                        terminalNum,
                        beginTime,
                        endTime}, this.CPGetSingleChargeDetailsOperationCompleted, userState);
        }
        
        private void OnCPGetSingleChargeDetailsOperationCompleted(object arg) {
            // If nothing has subscribed, the result is dropped, and so is any error.
            if ((this.CPGetSingleChargeDetailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Errors and cancellation travel in the event args instead of being thrown;
                // Results keeps index 0 for the return value and index 1 for the out string.
                this.CPGetSingleChargeDetailsCompleted(this, new CPGetSingleChargeDetailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.thirdparty.example/CPGetChargeEvents", RequestNamespace="http://www.thirdparty.example/", ResponseNamespace="http://www.thirdparty.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CPGetChargeEvents(out string result) {
            // The empty array sends a request with no parameters, yet the response still carries
            // both a return value and the out string.
            object[] results = this.Invoke("CPGetChargeEvents", new object[0]);
            result = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCPGetChargeEvents(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CPGetChargeEvents", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string EndCPGetChargeEvents(System.IAsyncResult asyncResult, out string result) {
            // As with the single-details operation, EndInvoke surfaces faults here, and the two
            // strings sit at indexes 0 and 1.
            object[] results = this.EndInvoke(asyncResult);
            result = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CPGetChargeEventsAsync() {
            this.CPGetChargeEventsAsync(null);
        }
        
        /// <remarks/>
        public void CPGetChargeEventsAsync(object userState) {
            if ((this.CPGetChargeEventsOperationCompleted == null)) {
                this.CPGetChargeEventsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCPGetChargeEventsOperationCompleted);
            }
            // Uses the cached callback, so completion is routed to
            // OnCPGetChargeEventsOperationCompleted.
            this.InvokeAsync("CPGetChargeEvents", new object[0], this.CPGetChargeEventsOperationCompleted, userState);
        }
        
        private void OnCPGetChargeEventsOperationCompleted(object arg) {
            if ((this.CPGetChargeEventsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The cast assumes the base class always passes an InvokeCompletedEventArgs to
                // this callback.
                this.CPGetChargeEventsCompleted(this, new CPGetChargeEventsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
