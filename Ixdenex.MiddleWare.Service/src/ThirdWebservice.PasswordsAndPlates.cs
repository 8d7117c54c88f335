/*
 * Part of a SOAP client proxy that calls remote web-service operations over HTTP through the base
 * SoapHttpClientProtocol. Most operations come in three call styles: a blocking method, a
 * Begin/End pair built on IAsyncResult, and an event-based Async method whose result arrives
 * through a Completed event. Every style passes the operation name and an ordered argument array
 * to the base class, which returns an object array holding the string return value first and then
 * the out values. The event-based style relies on per-operation SendOrPostCallback fields, created
 * on first use, and on private handlers that wrap the base class's completion data in
 * operation-specific event arguments.
 */
#pragma warning disable 1591

namespace Ixdenex.MiddleWare.Service {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public void GetAreaInfoAsync(object userState) {
            // The callback delegate is built only while the field is still null, so later async
            // calls of this operation reuse the same delegate.
            if ((this.GetAreaInfoOperationCompleted == null)) {
                this.GetAreaInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAreaInfoOperationCompleted);
            }
            // GetAreaInfo takes no arguments, so an empty array is sent. userState is carried
            // through the call and returned in the event arguments, which lets a caller match
            // overlapping requests to their results.
            this.InvokeAsync("GetAreaInfo", new object[0], this.GetAreaInfoOperationCompleted, userState);
        }
        
        /// <summary>
        /// InvokeAsync runs this through the synchronization context captured when the call
        /// started, so under a UI context the Completed event is raised on the thread that began
        /// the call.
        /// </summary>
        private void OnGetAreaInfoOperationCompleted(object arg) {
            // With no subscriber attached, the result is dropped, and so is any error.
            if ((this.GetAreaInfoCompleted != null)) {
                // The base class passes an InvokeCompletedEventArgs here, carrying the raw result
                // array, the error, the cancel flag and the user state.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The raw Results array is handed on unparsed; the typed event-args class is what
                // reads values out of it.
                this.GetAreaInfoCompleted(this, new GetAreaInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cardpartner.example/GetPaymentBooksAll", RequestNamespace="http://www.cardpartner.example/", ResponseNamespace="http://www.cardpartner.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetPaymentBooksAll(int uCnt, int sRecId, string sIDNo, int nIDType, out string Data, out int tCnt, out int lRecId) {
            // Because of SoapHeaderAttribute, the value of the client's SecurityHeaderValue member
            // is written into this request's SOAP header, so it has to be set before calling.
            // Invoke blocks until the reply is read and throws on a SOAP fault or transport
            // failure. The four values must stay in the wrapped request's parameter order.
            object[] results = this.Invoke("GetPaymentBooksAll", new object[] {
                        uCnt,
                        sRecId,
                        sIDNo,
                        nIDType});
            // The reply array puts the return value first and then the out values in declaration
            // order. For a reply {r, d, 12, 40}, Data gets d, tCnt gets 12, lRecId gets 40, and r
            // is returned.
            Data = ((string)(results[1]));
            tCnt = ((int)(results[2]));
            lRecId = ((int)(results[3]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPaymentBooksAll(int uCnt, int sRecId, string sIDNo, int nIDType, System.AsyncCallback callback, object asyncState) {
            // Sends the same four arguments but returns at once. Data, tCnt and lRecId are only
            // read later, in EndGetPaymentBooksAll, using the IAsyncResult returned here.
            return this.BeginInvoke("GetPaymentBooksAll", new object[] {
                        uCnt,
                        sRecId,
                        sIDNo,
                        nIDType}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetPaymentBooksAll(System.IAsyncResult asyncResult, out string Data, out int tCnt, out int lRecId) {
            // EndInvoke waits if the call has not finished and rethrows any failure from it, so
            // errors surface here rather than in the Begin method.
            object[] results = this.EndInvoke(asyncResult);
            Data = ((string)(results[1]));
            tCnt = ((int)(results[2]));
            lRecId = ((int)(results[3]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetPaymentBooksAllAsync(int uCnt, int sRecId, string sIDNo, int nIDType) {
            // This overload passes null as userState, so a handler sees a null UserState and
            // cannot tell apart concurrent calls made this way.
            this.GetPaymentBooksAllAsync(uCnt, sRecId, sIDNo, nIDType, null);
        }
        
        /// <remarks/>
        public void GetPaymentBooksAllAsync(int uCnt, int sRecId, string sIDNo, int nIDType, object userState) {
            // The delegate in this field is shared by every event-based GetPaymentBooksAll call
            // made on this client instance.
            if ((this.GetPaymentBooksAllOperationCompleted == null)) {
                this.GetPaymentBooksAllOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPaymentBooksAllOperationCompleted);
            }
            // No out parameters are passed here. Their values come back inside the result array
            // that the completion handler gives to GetPaymentBooksAllCompletedEventArgs.
            this.InvokeAsync("GetPaymentBooksAll", new object[] {
                        uCnt,
                        sRecId,
                        sIDNo,
                        nIDType}, this.GetPaymentBooksAllOperationCompleted, userState);
        }
        
        private void OnGetPaymentBooksAllOperationCompleted(object arg) {
            if ((this.GetPaymentBooksAllCompleted != null)) {
                // The cast holds because InvokeAsync always reports completion with
                // InvokeCompletedEventArgs.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPaymentBooksAllCompleted(this, new GetPaymentBooksAllCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cardpartner.example/QueryPasswordChange", RequestNamespace="http://www.cardpartner.example/", ResponseNamespace="http://www.cardpartner.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string QueryPasswordChange(int stationCode, int operatorNum, string sIDNo, int nIDType, string password) {
            // This operation has no out parameters, so only slot 0 of the reply is read. The five
            // arguments go out in the order stationCode, operatorNum, sIDNo, nIDType, password.
            object[] results = this.Invoke("QueryPasswordChange", new object[] {
                        stationCode,
                        operatorNum,
                        sIDNo,
                        nIDType,
                        password});
            // The cast needs slot 0 to hold a string or null; any other type would throw
            // InvalidCastException.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginQueryPasswordChange(int stationCode, int operatorNum, string sIDNo, int nIDType, string password, System.AsyncCallback callback, object asyncState) {
            // The five arguments keep the same order as in the blocking call. The callback, if
            // given, runs when the reply arrives, and asyncState is exposed on the returned
            // IAsyncResult.
            return this.BeginInvoke("QueryPasswordChange", new object[] {
                        stationCode,
                        operatorNum,
                        sIDNo,
                        nIDType,
                        password}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndQueryPasswordChange(System.IAsyncResult asyncResult) {
            // Must receive the IAsyncResult produced by BeginQueryPasswordChange on this client;
            // the reply's first slot becomes the return value.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void QueryPasswordChangeAsync(int stationCode, int operatorNum, string sIDNo, int nIDType, string password) {
            // Passes null as userState, as the other short overloads do.
            this.QueryPasswordChangeAsync(stationCode, operatorNum, sIDNo, nIDType, password, null);
        }
        
        /// <remarks/>
        public void QueryPasswordChangeAsync(int stationCode, int operatorNum, string sIDNo, int nIDType, string password, object userState) {
            // The delegate is created lazily, as for the other operations, and is then reused for
            // every QueryPasswordChange event-based call.
            if ((this.QueryPasswordChangeOperationCompleted == null)) {
                this.QueryPasswordChangeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnQueryPasswordChangeOperationCompleted);
            }
            // The reply is not read here; it reaches subscribers through
            // QueryPasswordChangeCompletedEventArgs.
            this.InvokeAsync("QueryPasswordChange", new object[] {
                        stationCode,
                        operatorNum,
                        sIDNo,
                        nIDType,
                        password}, this.QueryPasswordChangeOperationCompleted, userState);
        }
        
        private void OnQueryPasswordChangeOperationCompleted(object arg) {
            // Nothing is raised when no handler is attached, so a failed call goes unnoticed.
            if ((this.QueryPasswordChangeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.QueryPasswordChangeCompleted(this, new QueryPasswordChangeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cardpartner.example/PaymentPasswordChange", RequestNamespace="http://www.cardpartner.example/", ResponseNamespace="http://www.cardpartner.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string PaymentPasswordChange(int stationCode, int operatorNum, string sIDNo, int nIDType, string password) {
            // The signature matches QueryPasswordChange, and only the operation name and SOAP
            // action differ. A wrong name here would silently call the other remote method.
            object[] results = this.Invoke("PaymentPasswordChange", new object[] {
                        stationCode,
                        operatorNum,
                        sIDNo,
                        nIDType,
                        password});
            // As with QueryPasswordChange, only the string in slot 0 comes back.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginPaymentPasswordChange(int stationCode, int operatorNum, string sIDNo, int nIDType, string password, System.AsyncCallback callback, object asyncState) {
            // The argument order must match PaymentPasswordChange's wrapped request element.
            return this.BeginInvoke("PaymentPasswordChange", new object[] {
                        stationCode,
                        operatorNum,
                        sIDNo,
                        nIDType,
                        password}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndPaymentPasswordChange(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any fault from the remote call, so callers should expect
            // exceptions here.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void PaymentPasswordChangeAsync(int stationCode, int operatorNum, string sIDNo, int nIDType, string password) {
            // Delegates with a null userState.
            this.PaymentPasswordChangeAsync(stationCode, operatorNum, sIDNo, nIDType, password, null);
        }
        
        /// <remarks/>
        public void PaymentPasswordChangeAsync(int stationCode, int operatorNum, string sIDNo, int nIDType, string password, object userState) {
            // The delegate is created once and kept in this field for later PaymentPasswordChange
            // event-based calls.
            if ((this.PaymentPasswordChangeOperationCompleted == null)) {
                this.PaymentPasswordChangeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPaymentPasswordChangeOperationCompleted);
            }
            // userState is returned unchanged in PaymentPasswordChangeCompletedEventArgs.
            this.InvokeAsync("PaymentPasswordChange", new object[] {
                        stationCode,
                        operatorNum,
                        sIDNo,
                        nIDType,
                        password}, this.PaymentPasswordChangeOperationCompleted, userState);
        }
        
        private void OnPaymentPasswordChangeOperationCompleted(object arg) {
            // With no handler attached, the result is discarded.
            if ((this.PaymentPasswordChangeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PaymentPasswordChangeCompleted(this, new PaymentPasswordChangeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cardpartner.example/GetStanum", RequestNamespace="http://www.cardpartner.example/", ResponseNamespace="http://www.cardpartner.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetStanum(out string dsJson) {
            // GetStanum sends no arguments; the reply carries the return string in slot 0 and
            // dsJson in slot 1.
            object[] results = this.Invoke("GetStanum", new object[0]);
            // For a reply {r, j}, dsJson gets j and the method returns r.
            dsJson = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetStanum(System.AsyncCallback callback, object asyncState) {
            // An empty argument array, as in the blocking form.
            return this.BeginInvoke("GetStanum", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetStanum(System.IAsyncResult asyncResult, out string dsJson) {
            // Slot 1 is read before slot 0 is returned, matching the blocking method's order of
            // assignment.
            object[] results = this.EndInvoke(asyncResult);
            dsJson = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetStanumAsync() {
            // A null userState is passed on.
            this.GetStanumAsync(null);
        }
        
        /// <remarks/>
        public void GetStanumAsync(object userState) {
            // The delegate is created on first use and reused for every later GetStanum
            // event-based call.
            if ((this.GetStanumOperationCompleted == null)) {
                this.GetStanumOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetStanumOperationCompleted);
            }
            // Completion is reported through OnGetStanumOperationCompleted.
            this.InvokeAsync("GetStanum", new object[0], this.GetStanumOperationCompleted, userState);
        }
        
        private void OnGetStanumOperationCompleted(object arg) {
            // The event is skipped when no handler is attached.
            if ((this.GetStanumCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetStanumCompleted(this, new GetStanumCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cardpartner.example/GetAllPlateInfo", RequestNamespace="http://www.cardpartner.example/", ResponseNamespace="http://www.cardpartner.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAllPlateInfo(out string dsJson) {
            // GetAllPlateInfo has the same reply shape as GetStanum: a return string plus dsJson.
            object[] results = this.Invoke("GetAllPlateInfo", new object[0]);
            // Slot 1 must hold a string or null, or the cast throws.
            dsJson = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetAllPlateInfo(System.AsyncCallback callback, object asyncState) {
            // Returns at once; dsJson is only available after EndGetAllPlateInfo.
            return this.BeginInvoke("GetAllPlateInfo", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetAllPlateInfo(System.IAsyncResult asyncResult, out string dsJson) {
            // EndInvoke blocks until the reply arrives if it has not already.
            object[] results = this.EndInvoke(asyncResult);
            dsJson = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetAllPlateInfoAsync() {
            // A null userState is passed on.
            this.GetAllPlateInfoAsync(null);
        }
        
        /// <remarks/>
        public void GetAllPlateInfoAsync(object userState) {
            // The delegate is created on first use and kept for GetAllPlateInfo event-based calls.
            if ((this.GetAllPlateInfoOperationCompleted == null)) {
                this.GetAllPlateInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllPlateInfoOperationCompleted);
            }
            // No arguments are sent, as in the blocking form.
            this.InvokeAsync("GetAllPlateInfo", new object[0], this.GetAllPlateInfoOperationCompleted, userState);
        }
        
        private void OnGetAllPlateInfoOperationCompleted(object arg) {
            // With no handler attached, the result is lost.
            if ((this.GetAllPlateInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAllPlateInfoCompleted(this, new GetAllPlateInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cardpartner.example/GetPlateInfo", RequestNamespace="http://www.cardpartner.example/", ResponseNamespace="http://www.cardpartner.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetPlateInfo(int PlatVersion, out string Data, out int reVersion) {
            // PlatVersion is the only argument sent; the reply carries a string return value, Data
            // and reVersion.
            object[] results = this.Invoke("GetPlateInfo", new object[] {
                        PlatVersion});
            Data = ((string)(results[1]));
            // Slot 2 is unboxed to int, so it must hold a boxed int. For a reply {r, d, 7},
            // reVersion becomes 7.
            reVersion = ((int)(results[2]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPlateInfo(int PlatVersion, System.AsyncCallback callback, object asyncState) {
            // Sends PlatVersion and returns at once with an IAsyncResult; the reply, including
            // Data and reVersion, is not read by this method.
            return this.BeginInvoke("GetPlateInfo", new object[] {
                        PlatVersion}, callback, asyncState);
        }
    }
}

#pragma warning restore 1591
