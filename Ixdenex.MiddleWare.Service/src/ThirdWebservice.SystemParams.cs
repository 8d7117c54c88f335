/*
 * Wraps remote SOAP operations as client calls, each offered three ways: a blocking call, a
 * Begin/End pair following the IAsyncResult pattern, and an event-based Async form that reports
 * through a Completed event. Every form passes the operation name and an object array of
 * arguments, in declared order, to the SoapHttpClientProtocol base class, which serializes them
 * into a wrapped, literal SOAP body. Replies come back as an object array: element 0 is the string
 * return value, and element 1, where present, fills the out parameter. Each operation's
 * event-based path lazily creates a SendOrPostCallback field once, then reuses it for every later
 * call.
 */
namespace Ixdenex.MiddleWare.Service {
    using System.Web.Services;
    using System;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Starts the call without blocking. The result is delivered by raising
        /// ThirdPayQueryAccountCompleted, which carries userState back so the caller can match
        /// overlapping calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ThirdPayQueryAccountAsync(int nOpenId, string sTradeSerial, object userState) {
            // Builds the callback delegate only on the first call. Later calls reuse the same
            // instance instead of allocating a new one each time.
            if ((this.ThirdPayQueryAccountOperationCompleted == null)) {
                this.ThirdPayQueryAccountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnThirdPayQueryAccountOperationCompleted);
            }
            // Argument order must match the remote operation's parameter order, because the base
            // class serializes the array positionally.
            this.InvokeAsync("ThirdPayQueryAccount", new object[] {
                        nOpenId,
                        sTradeSerial}, this.ThirdPayQueryAccountOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when InvokeAsync finishes, on the context captured when the call started. If no
        /// handler is subscribed, the reply and any error are dropped without notice.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnThirdPayQueryAccountOperationCompleted(object arg) {
            if ((this.ThirdPayQueryAccountCompleted != null)) {
                // The base class always passes InvokeCompletedEventArgs here, so this cast relies
                // on the object InvokeAsync hands back.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ThirdPayQueryAccountCompleted(this, new ThirdPayQueryAccountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends the value held by the SecurityHeaderValue member as a SOAP header. The body is
        /// wrapped in one element named after the operation, and the parameters are encoded as
        /// literal XML.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cardsystem.example/ThirdPayCheckAccount", RequestNamespace="http://www.cardsystem.example/", ResponseNamespace="http://www.cardsystem.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string ThirdPayCheckAccount(int nOpenId, string sTradeSerial, string sOtheRecid, string sProofnum, string sUserId, string sPayUserId, string sPayType, string sTradeDate) {
            // Blocks until the reply arrives. A SOAP fault or transport failure surfaces here as
            // an exception thrown by Invoke, so no result array is returned in that case.
            object[] results = this.Invoke("ThirdPayCheckAccount", new object[] {
                        nOpenId,
                        sTradeSerial,
                        sOtheRecid,
                        sProofnum,
                        sUserId,
                        sPayUserId,
                        sPayType,
                        sTradeDate});
            // This operation has no out parameters, so the reply array only carries the return
            // value at index 0. A missing element deserializes to a null string.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Sends the same eight arguments as the blocking version. The returned IAsyncResult must
        /// later be passed to EndThirdPayCheckAccount to get the string result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginThirdPayCheckAccount(int nOpenId, string sTradeSerial, string sOtheRecid, string sProofnum, string sUserId, string sPayUserId, string sPayType, string sTradeDate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ThirdPayCheckAccount", new object[] {
                        nOpenId,
                        sTradeSerial,
                        sOtheRecid,
                        sProofnum,
                        sUserId,
                        sPayUserId,
                        sPayType,
                        sTradeDate}, callback, asyncState);
        }
        
        /// <summary>
        /// Call only with the IAsyncResult from BeginThirdPayCheckAccount. It blocks if the request
        /// is still running.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string EndThirdPayCheckAccount(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any error raised during the asynchronous request, so failures
            // appear here rather than in the callback.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState, so completion handlers cannot tell
        /// overlapping calls apart by state.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ThirdPayCheckAccountAsync(int nOpenId, string sTradeSerial, string sOtheRecid, string sProofnum, string sUserId, string sPayUserId, string sPayType, string sTradeDate) {
            this.ThirdPayCheckAccountAsync(nOpenId, sTradeSerial, sOtheRecid, sProofnum, sUserId, sPayUserId, sPayType, sTradeDate, null);
        }
        
        /// <summary>
        /// Event-based form. The result is read from ThirdPayCheckAccountCompletedEventArgs when
        /// ThirdPayCheckAccountCompleted fires.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ThirdPayCheckAccountAsync(int nOpenId, string sTradeSerial, string sOtheRecid, string sProofnum, string sUserId, string sPayUserId, string sPayType, string sTradeDate, object userState) {
            // The delegate is created once per proxy instance and then shared by every later
            // ThirdPayCheckAccountAsync call.
            if ((this.ThirdPayCheckAccountOperationCompleted == null)) {
                this.ThirdPayCheckAccountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnThirdPayCheckAccountOperationCompleted);
            }
            // The argument array matches the order used by the blocking and Begin forms, so all
            // three send an identical request body.
            this.InvokeAsync("ThirdPayCheckAccount", new object[] {
                        nOpenId,
                        sTradeSerial,
                        sOtheRecid,
                        sProofnum,
                        sUserId,
                        sPayUserId,
                        sPayType,
                        sTradeDate}, this.ThirdPayCheckAccountOperationCompleted, userState);
        }
        
        /// <summary>
        /// Turns the generic completion arguments into the operation-specific event arguments.
        /// Results, Error, Cancelled and UserState are passed through unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnThirdPayCheckAccountOperationCompleted(object arg) {
            if ((this.ThirdPayCheckAccountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ThirdPayCheckAccountCompleted(this, new ThirdPayCheckAccountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Uses the same header and wrapped literal binding as the other operations, under its own
        /// SOAPAction value.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cardsystem.example/ThirdPayCorrect", RequestNamespace="http://www.cardsystem.example/", ResponseNamespace="http://www.cardsystem.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string ThirdPayCorrect(int nOpenId, int nOptType, string sCorrectTradeSerial, string sTradeOrderNo, string sRecDate, int nPayType, out long nOutTransRecID) {
            // Six inputs are sent. The out value is not part of the request and only comes back in
            // the reply.
            object[] results = this.Invoke("ThirdPayCorrect", new object[] {
                        nOpenId,
                        nOptType,
                        sCorrectTradeSerial,
                        sTradeOrderNo,
                        sRecDate,
                        nPayType});
            // The reply array puts the out parameter after the return value. For a reply of {"x",
            // 42L}, nOutTransRecID becomes 42 and "x" is returned. The unboxing cast needs a boxed
            // long at index 1.
            nOutTransRecID = ((long)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The out parameter is omitted here. It is only available from EndThirdPayCorrect.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginThirdPayCorrect(int nOpenId, int nOptType, string sCorrectTradeSerial, string sTradeOrderNo, string sRecDate, int nPayType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ThirdPayCorrect", new object[] {
                        nOpenId,
                        nOptType,
                        sCorrectTradeSerial,
                        sTradeOrderNo,
                        sRecDate,
                        nPayType}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the same pair as the blocking form: the string result directly, and the
        /// transaction record id through nOutTransRecID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string EndThirdPayCorrect(System.IAsyncResult asyncResult, out long nOutTransRecID) {
            object[] results = this.EndInvoke(asyncResult);
            // Index 1 holds the out value and index 0 the return value, the same layout as the
            // blocking ThirdPayCorrect.
            nOutTransRecID = ((long)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Passes a null userState to the full overload below.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ThirdPayCorrectAsync(int nOpenId, int nOptType, string sCorrectTradeSerial, string sTradeOrderNo, string sRecDate, int nPayType) {
            this.ThirdPayCorrectAsync(nOpenId, nOptType, sCorrectTradeSerial, sTradeOrderNo, sRecDate, nPayType, null);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ThirdPayCorrectAsync(int nOpenId, int nOptType, string sCorrectTradeSerial, string sTradeOrderNo, string sRecDate, int nPayType, object userState) {
            // The callback delegate is built on first use and kept for later calls.
            if ((this.ThirdPayCorrectOperationCompleted == null)) {
                this.ThirdPayCorrectOperationCompleted = new System.Threading.SendOrPostCallback(this.OnThirdPayCorrectOperationCompleted);
            }
            this.InvokeAsync("ThirdPayCorrect", new object[] {
                        nOpenId,
                        nOptType,
                        sCorrectTradeSerial,
                        sTradeOrderNo,
                        sRecDate,
                        nPayType}, this.ThirdPayCorrectOperationCompleted, userState);
        }
        
        /// <summary>
        /// Subscribers get both the string result and the out value through
        /// ThirdPayCorrectCompletedEventArgs, which wraps the raw reply array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnThirdPayCorrectOperationCompleted(object arg) {
            if ((this.ThirdPayCorrectCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ThirdPayCorrectCompleted(this, new ThirdPayCorrectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes no inputs. The request body is just the empty wrapper element, while the reply
        /// carries a status string and a data string.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cardsystem.example/GetSystemParam", RequestNamespace="http://www.cardsystem.example/", ResponseNamespace="http://www.cardsystem.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetSystemParam(out string Data) {
            // An empty argument array is required because the operation has no request parameters.
            // Passing null here would not match that.
            object[] results = this.Invoke("GetSystemParam", new object[0]);
            // Data is read from index 1 before the return value. Both come from the same reply
            // array, so their order does not matter.
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// No request arguments. The Data out value is only available from EndGetSystemParam.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginGetSystemParam(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSystemParam", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks the reply the same way as GetSystemParam: index 0 is returned and index 1 goes
        /// to Data.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string EndGetSystemParam(System.IAsyncResult asyncResult, out string Data) {
            object[] results = this.EndInvoke(asyncResult);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Overload that sends a null userState to GetSystemParamAsync(object).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetSystemParamAsync() {
            this.GetSystemParamAsync(null);
        }
        
        /// <summary>
        /// Lazily creates the shared callback and then starts the call. GetSystemParamCompleted
        /// carries both strings when it fires.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetSystemParamAsync(object userState) {
            if ((this.GetSystemParamOperationCompleted == null)) {
                this.GetSystemParamOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSystemParamOperationCompleted);
            }
            this.InvokeAsync("GetSystemParam", new object[0], this.GetSystemParamOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetSystemParamCompleted only when a handler is attached; otherwise the finished
        /// call has no visible effect.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetSystemParamOperationCompleted(object arg) {
            if ((this.GetSystemParamCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSystemParamCompleted(this, new GetSystemParamCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same shape as GetSystemParam, but a separate remote operation with its own SOAPAction.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cardsystem.example/GetSystemParamForXml", RequestNamespace="http://www.cardsystem.example/", ResponseNamespace="http://www.cardsystem.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetSystemParamForXml(out string Data) {
            // Blocks until the reply arrives. An empty argument array matches the operation's lack
            // of inputs.
            object[] results = this.Invoke("GetSystemParamForXml", new object[0]);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Begins the call without arguments. Results come from EndGetSystemParamForXml.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginGetSystemParamForXml(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSystemParamForXml", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Index 1 fills Data and index 0 is returned, the same layout as the blocking form.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string EndGetSystemParamForXml(System.IAsyncResult asyncResult, out string Data) {
            object[] results = this.EndInvoke(asyncResult);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetSystemParamForXmlAsync() {
            this.GetSystemParamForXmlAsync(null);
        }
        
        /// <summary>
        /// The delegate is created on first use and reused afterward. Completion is reported
        /// through GetSystemParamForXmlCompleted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetSystemParamForXmlAsync(object userState) {
            if ((this.GetSystemParamForXmlOperationCompleted == null)) {
                this.GetSystemParamForXmlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSystemParamForXmlOperationCompleted);
            }
            this.InvokeAsync("GetSystemParamForXml", new object[0], this.GetSystemParamForXmlOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the raw completion data in GetSystemParamForXmlCompletedEventArgs before raising
        /// the event.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetSystemParamForXmlOperationCompleted(object arg) {
            if ((this.GetSystemParamForXmlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSystemParamForXmlCompleted(this, new GetSystemParamForXmlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Returns a status string plus an integer through the out parameter Version.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cardsystem.example/GetSystemParamVersion", RequestNamespace="http://www.cardsystem.example/", ResponseNamespace="http://www.cardsystem.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetSystemParamVersion(out int Version) {
            // Sends an empty request and waits for the reply.
            object[] results = this.Invoke("GetSystemParamVersion", new object[0]);
            // The unboxing cast needs an int at index 1. For a reply of {"s", 3}, Version becomes
            // 3 and "s" is returned.
            Version = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The integer out value is only reachable through EndGetSystemParamVersion.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginGetSystemParamVersion(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSystemParamVersion", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks the same two-element reply as GetSystemParamVersion, with the integer at index
        /// 1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string EndGetSystemParamVersion(System.IAsyncResult asyncResult, out int Version) {
            object[] results = this.EndInvoke(asyncResult);
            Version = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetSystemParamVersionAsync() {
            this.GetSystemParamVersionAsync(null);
        }
        
        /// <summary>
        /// Builds the shared callback once, then starts the request. GetSystemParamVersionCompleted
        /// delivers the result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetSystemParamVersionAsync(object userState) {
            if ((this.GetSystemParamVersionOperationCompleted == null)) {
                this.GetSystemParamVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSystemParamVersionOperationCompleted);
            }
            this.InvokeAsync("GetSystemParamVersion", new object[0], this.GetSystemParamVersionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Skips event raising when no handler is attached. Otherwise it forwards error,
        /// cancellation and state unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetSystemParamVersionOperationCompleted(object arg) {
            if ((this.GetSystemParamVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSystemParamVersionCompleted(this, new GetSystemParamVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same reply layout as GetSystemParam: a status string returned and a data string through
        /// Data.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cardsystem.example/GetAreaParam", RequestNamespace="http://www.cardsystem.example/", ResponseNamespace="http://www.cardsystem.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetAreaParam(out string Data) {
            // Blocks on a request with no inputs, then reads both strings from the reply array.
            object[] results = this.Invoke("GetAreaParam", new object[0]);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the call. Data is obtained later from EndGetAreaParam.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginGetAreaParam(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAreaParam", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Index 1 goes to Data and index 0 is returned, as in the blocking GetAreaParam.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string EndGetAreaParam(System.IAsyncResult asyncResult, out string Data) {
            object[] results = this.EndInvoke(asyncResult);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Delegates to the userState overload with null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetAreaParamAsync() {
            this.GetAreaParamAsync(null);
        }
        
        /// <summary>
        /// Completion is routed through the OnGetAreaParamOperationCompleted handler held in
        /// GetAreaParamOperationCompleted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetAreaParamAsync(object userState) {
            if ((this.GetAreaParamOperationCompleted == null)) {
                this.GetAreaParamOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAreaParamOperationCompleted);
            }
            // The empty argument array and the operation name must match the blocking and Begin
            // forms so all three send the same request.
            this.InvokeAsync("GetAreaParam", new object[0], this.GetAreaParamOperationCompleted, userState);
        }
    }
}
