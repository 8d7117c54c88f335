/*
 * Calls remote SOAP operations that read parameter types, account info and account pictures, and
 * starts an upload of a parameter type, through a client proxy built on SoapHttpClientProtocol.
 * Most operations come in three call styles: a blocking call through Invoke, a Begin/End pair over
 * BeginInvoke and EndInvoke, and an event-based Async call through InvokeAsync. The Async
 * completion goes to a private On...Completed handler that raises a public event. Every style
 * unpacks the same result array, where slot 0 holds the string return value and later slots hold
 * the out parameters in declared order. The per-operation callback fields are instance state
 * shared by all Async calls on the proxy, created on first use and then reused.
 */
namespace Ixdenex.MiddleWare.Service {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Schema;
    
    
    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Starts UploadParamType without blocking. nTypeNum and sThirdID go into the request in
        /// that order. userState comes back unchanged in the completion event args, so a caller can
        /// tell overlapping calls apart.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UploadParamTypeAsync(int nTypeNum, string sThirdID, object userState) {
            // The callback delegate is built only on the first call and stored in the field, so
            // later calls reuse one delegate instead of allocating a new one each time.
            if ((this.UploadParamTypeOperationCompleted == null)) {
                this.UploadParamTypeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadParamTypeOperationCompleted);
            }
            // InvokeAsync maps this array to the operation's parameters by position, so its order
            // must match the remote signature. Completion is routed to the delegate held in
            // UploadParamTypeOperationCompleted.
            this.InvokeAsync("UploadParamType", new object[] {
                        nTypeNum,
                        sThirdID}, this.UploadParamTypeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the completion data that InvokeAsync hands to the SendOrPostCallback and
        /// rewraps it as the operation's typed event args.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnUploadParamTypeOperationCompleted(object arg) {
            // With no subscriber the completion is dropped, including any Error it carries.
            if ((this.UploadParamTypeCompleted != null)) {
                // InvokeAsync passes an InvokeCompletedEventArgs to this callback, which is why
                // the downcast from object is made here.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UploadParamTypeCompleted(this, new UploadParamTypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking call to GetParamType with an empty request body. The SecurityHeaderValue member
        /// is sent as a SOAP header. Wrapped with Literal means the request is a single element
        /// named after the operation in the given namespace, with no SOAP encoding type attributes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/GetParamType", RequestNamespace="http://www.vendor.example/", ResponseNamespace="http://www.vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetParamType(out string Data) {
            // Invoke blocks until the response is deserialized. A SOAP fault or transport failure
            // surfaces as an exception here, so neither out value is read.
            object[] results = this.Invoke("GetParamType", new object[0]);
            // Out parameters follow the return value in the results array, so Data, the only out
            // parameter, is slot 1. If the slot is null the cast yields null rather than throwing.
            Data = ((string)(results[1]));
            // Slot 0 is the operation's string return value.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Begins the same GetParamType call and returns at once. The IAsyncResult must be passed
        /// to EndGetParamType to collect the outcome.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginGetParamType(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetParamType", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// EndInvoke waits if the call has not finished and rethrows any failure from it. The
        /// results are then unpacked exactly as in the blocking GetParamType.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string EndGetParamType(System.IAsyncResult asyncResult, out string Data) {
            object[] results = this.EndInvoke(asyncResult);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetParamTypeAsync() {
            this.GetParamTypeAsync(null);
        }
        
        /// <summary>
        /// In this event-based form the result arrives through GetParamTypeCompleted rather than a
        /// return value; the event is raised by OnGetParamTypeOperationCompleted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetParamTypeAsync(object userState) {
            // Uses the same lazy, one-time delegate creation as the other operations. The field is
            // shared by every GetParamTypeAsync call on this instance.
            if ((this.GetParamTypeOperationCompleted == null)) {
                this.GetParamTypeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetParamTypeOperationCompleted);
            }
            this.InvokeAsync("GetParamType", new object[0], this.GetParamTypeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the generic completion into GetParamTypeCompletedEventArgs, passing the raw
        /// results array so the return string and Data can be read from it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetParamTypeOperationCompleted(object arg) {
            if ((this.GetParamTypeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetParamTypeCompleted(this, new GetParamTypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking call to GetParamTypeForXml. It uses the same empty request and header as
        /// GetParamType, with the return string in slot 0 and Data in slot 1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/GetParamTypeForXml", RequestNamespace="http://www.vendor.example/", ResponseNamespace="http://www.vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetParamTypeForXml(out string Data) {
            object[] results = this.Invoke("GetParamTypeForXml", new object[0]);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Begin half of GetParamTypeForXml; pair it with EndGetParamTypeForXml on the returned
        /// IAsyncResult.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginGetParamTypeForXml(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetParamTypeForXml", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Collects the GetParamTypeForXml results, blocking until the call is done and rethrowing
        /// any failure from EndInvoke.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string EndGetParamTypeForXml(System.IAsyncResult asyncResult, out string Data) {
            object[] results = this.EndInvoke(asyncResult);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Null-userState overload of GetParamTypeForXmlAsync.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetParamTypeForXmlAsync() {
            this.GetParamTypeForXmlAsync(null);
        }
        
        /// <summary>
        /// Results are delivered through GetParamTypeForXmlCompleted. The callback field is created
        /// on first use and then reused.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetParamTypeForXmlAsync(object userState) {
            if ((this.GetParamTypeForXmlOperationCompleted == null)) {
                this.GetParamTypeForXmlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetParamTypeForXmlOperationCompleted);
            }
            this.InvokeAsync("GetParamTypeForXml", new object[0], this.GetParamTypeForXmlOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetParamTypeForXmlCompleted only when it has a subscriber, passing along the
        /// results, error, cancellation flag and the caller's userState.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetParamTypeForXmlOperationCompleted(object arg) {
            if ((this.GetParamTypeForXmlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetParamTypeForXmlCompleted(this, new GetParamTypeForXmlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking lookup by sIDNo and nIDType. Both travel in the request body in that order, and
        /// SecurityHeaderValue goes as a SOAP header. Attribute order differs from GetParamType,
        /// but in C# that has no effect.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/GetAccInfo", RequestNamespace="http://www.vendor.example/", ResponseNamespace="http://www.vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string GetAccInfo(string sIDNo, int nIDType, out string Data) {
            // The argument array is positional: the serializer expects the string sIDNo first and
            // the int nIDType second.
            object[] results = this.Invoke("GetAccInfo", new object[] {
                        sIDNo,
                        nIDType});
            // As with the parameter-type calls, Data is slot 1 and the return string is slot 0.
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts GetAccInfo without blocking. The inputs are sent from this call, and
        /// EndGetAccInfo reads the outcome.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginGetAccInfo(string sIDNo, int nIDType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAccInfo", new object[] {
                        sIDNo,
                        nIDType}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the GetAccInfo call ends and rethrows any error, then unpacks Data and the
        /// return value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string EndGetAccInfo(System.IAsyncResult asyncResult, out string Data) {
            object[] results = this.EndInvoke(asyncResult);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Passes a null userState to the full overload.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetAccInfoAsync(string sIDNo, int nIDType) {
            this.GetAccInfoAsync(sIDNo, nIDType, null);
        }
        
        /// <summary>
        /// Event-based GetAccInfo; the outcome arrives through GetAccInfoCompleted, raised by
        /// OnGetAccInfoOperationCompleted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetAccInfoAsync(string sIDNo, int nIDType, object userState) {
            if ((this.GetAccInfoOperationCompleted == null)) {
                this.GetAccInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccInfoOperationCompleted);
            }
            this.InvokeAsync("GetAccInfo", new object[] {
                        sIDNo,
                        nIDType}, this.GetAccInfoOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the completion data into GetAccInfoCompletedEventArgs when the event has a
        /// subscriber.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetAccInfoOperationCompleted(object arg) {
            if ((this.GetAccInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAccInfoCompleted(this, new GetAccInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking GetAccInfoForXml call, with the same inputs, header and result layout as
        /// GetAccInfo.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/GetAccInfoForXml", RequestNamespace="http://www.vendor.example/", ResponseNamespace="http://www.vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAccInfoForXml(string sIDNo, int nIDType, out string Data) {
            // sIDNo comes first and nIDType second, matching the remote parameter order.
            object[] results = this.Invoke("GetAccInfoForXml", new object[] {
                        sIDNo,
                        nIDType});
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Begin half of GetAccInfoForXml; the IAsyncResult must go to EndGetAccInfoForXml.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginGetAccInfoForXml(string sIDNo, int nIDType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAccInfoForXml", new object[] {
                        sIDNo,
                        nIDType}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for and unpacks GetAccInfoForXml, surfacing any failure as an exception from
        /// EndInvoke.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string EndGetAccInfoForXml(System.IAsyncResult asyncResult, out string Data) {
            object[] results = this.EndInvoke(asyncResult);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Null-userState overload of GetAccInfoForXmlAsync.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetAccInfoForXmlAsync(string sIDNo, int nIDType) {
            this.GetAccInfoForXmlAsync(sIDNo, nIDType, null);
        }
        
        /// <summary>
        /// Event-based GetAccInfoForXml, using the usual lazily created and reused callback.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetAccInfoForXmlAsync(string sIDNo, int nIDType, object userState) {
            if ((this.GetAccInfoForXmlOperationCompleted == null)) {
                this.GetAccInfoForXmlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccInfoForXmlOperationCompleted);
            }
            this.InvokeAsync("GetAccInfoForXml", new object[] {
                        sIDNo,
                        nIDType}, this.GetAccInfoForXmlOperationCompleted, userState);
        }
        
        /// <summary>
        /// Hands the finished GetAccInfoForXml call to subscribers as
        /// GetAccInfoForXmlCompletedEventArgs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetAccInfoForXmlOperationCompleted(object arg) {
            if ((this.GetAccInfoForXmlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAccInfoForXmlCompleted(this, new GetAccInfoForXmlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking GetAccPicture call. Data is declared as base64Binary, so the response element
        /// carries base64 text that the XML serializer turns into a byte array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/GetAccPicture", RequestNamespace="http://www.vendor.example/", ResponseNamespace="http://www.vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string GetAccPicture(string sIDNo, int nIDType, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] out byte[] Data) {
            object[] results = this.Invoke("GetAccPicture", new object[] {
                        sIDNo,
                        nIDType});
            // Slot 1 is cast to byte[] here, not string, because this operation's out parameter is
            // binary.
            Data = ((byte[])(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Begin half of GetAccPicture; pair it with EndGetAccPicture.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginGetAccPicture(string sIDNo, int nIDType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAccPicture", new object[] {
                        sIDNo,
                        nIDType}, callback, asyncState);
        }
        
        /// <summary>
        /// Must cast slot 1 to byte[] the same way as the blocking call, since this out type
        /// differs from the string-returning operations.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string EndGetAccPicture(System.IAsyncResult asyncResult, out byte[] Data) {
            object[] results = this.EndInvoke(asyncResult);
            Data = ((byte[])(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Null-userState overload of GetAccPictureAsync.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetAccPictureAsync(string sIDNo, int nIDType) {
            this.GetAccPictureAsync(sIDNo, nIDType, null);
        }
        
        /// <summary>
        /// Event-based GetAccPicture, using the same lazy callback pattern.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetAccPictureAsync(string sIDNo, int nIDType, object userState) {
            if ((this.GetAccPictureOperationCompleted == null)) {
                this.GetAccPictureOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccPictureOperationCompleted);
            }
            this.InvokeAsync("GetAccPicture", new object[] {
                        sIDNo,
                        nIDType}, this.GetAccPictureOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the GetAccPicture completion to subscribers; the typed event args receive the
        /// results array holding the return string and the picture bytes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetAccPictureOperationCompleted(object arg) {
            if ((this.GetAccPictureCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAccPictureCompleted(this, new GetAccPictureCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking GetAccPictures call with two int inputs, version and nCount. The response has
        /// three parts: the return string, the base64-decoded Data and nCurrVersion.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/GetAccPictures", RequestNamespace="http://www.vendor.example/", ResponseNamespace="http://www.vendor.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string GetAccPictures(int version, int nCount, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] out byte[] Data, out int nCurrVersion) {
            // version must come before nCount to match the remote parameter order.
            object[] results = this.Invoke("GetAccPictures", new object[] {
                        version,
                        nCount});
            // Out parameters appear in declared order, so Data is slot 1 and nCurrVersion is slot
            // 2.
            Data = ((byte[])(results[1]));
            // This cast unboxes the deserialized value, so slot 2 must hold a boxed int.
            nCurrVersion = ((int)(results[2]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Begin half of GetAccPictures. The inputs go out with this call, and the results are read
        /// in EndGetAccPictures.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginGetAccPictures(int version, int nCount, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAccPictures", new object[] {
                        version,
                        nCount}, callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks the three result slots in the same layout as GetAccPictures once EndInvoke
        /// completes or rethrows.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string EndGetAccPictures(System.IAsyncResult asyncResult, out byte[] Data, out int nCurrVersion) {
            object[] results = this.EndInvoke(asyncResult);
            Data = ((byte[])(results[1]));
            nCurrVersion = ((int)(results[2]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Null-userState overload of GetAccPicturesAsync.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetAccPicturesAsync(int version, int nCount) {
            this.GetAccPicturesAsync(version, nCount, null);
        }
        
        /// <summary>
        /// Event-based GetAccPictures. Completion goes through the delegate held in
        /// GetAccPicturesOperationCompleted, which is created on the first call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetAccPicturesAsync(int version, int nCount, object userState) {
            if ((this.GetAccPicturesOperationCompleted == null)) {
                this.GetAccPicturesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccPicturesOperationCompleted);
            }
            this.InvokeAsync("GetAccPictures", new object[] {
                        version,
                        nCount}, this.GetAccPicturesOperationCompleted, userState);
        }
    }
}
