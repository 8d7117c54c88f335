/*
 * Client-side SOAP proxy code for area and account-class operations on a remote web service,
 * running on SoapHttpClientProtocol. Each operation is a synchronous method carrying the SOAP
 * attributes, plus, for most, a Begin/End pair and an event-based Async method that reach the same
 * operation by name. Responses arrive as an object array: index 0 holds the operation's string
 * return value and index 1, where present, the out value. Async completion goes through a lazily
 * cached SendOrPostCallback field per operation, which raises the matching Completed event. Every
 * operation here also sends the SecurityHeaderValue member as a SOAP header.
 */
namespace Ixdenex.MiddleWare.Service {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Runs when an InvokeAsync call for GetAreaParam finishes, with arg being the
        /// InvokeCompletedEventArgs built by the base class. It copies Results, Error, Cancelled
        /// and UserState into the typed event args. With no subscriber the outcome, including any
        /// error, is discarded, and the null check keeps that case from throwing.
        /// </summary>
        private void OnGetAreaParamOperationCompleted(object arg) {
            if ((this.GetAreaParamCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAreaParamCompleted(this, new GetAreaParamCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Names the member whose value is serialized into the request's SOAP header. The base
        /// class resolves Begin and Async calls by operation name to this method's metadata, so the
        /// header also goes out on those forms.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cardsystem.example/GetAreaParamForXml", RequestNamespace="http://www.cardsystem.example/", ResponseNamespace="http://www.cardsystem.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAreaParamForXml(out string Data) {
            // The empty argument array matches an operation with no inputs. Invoke blocks until
            // the response is parsed and throws on a SOAP fault or transport error, so no out
            // value is assigned in that case.
            object[] results = this.Invoke("GetAreaParamForXml", new object[0]);
            // The position in results follows the response layout, return value first and then out
            // parameters in declaration order, so index 1 is Data.
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the request without blocking. The caller must pass the returned IAsyncResult to
        /// EndGetAreaParamForXml to obtain the values and any error, and callback runs once the
        /// response is in.
        /// </summary>
        public System.IAsyncResult BeginGetAreaParamForXml(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAreaParamForXml", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// EndInvoke waits if the call is still running and rethrows an error that occurred during
        /// it. Its results array has the same layout as the synchronous form.
        /// </summary>
        public string EndGetAreaParamForXml(System.IAsyncResult asyncResult, out string Data) {
            object[] results = this.EndInvoke(asyncResult);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Passes a null userState, which identifies no particular call in the Completed event.
        /// </summary>
        public void GetAreaParamForXmlAsync() {
            this.GetAreaParamForXmlAsync(null);
        }
        
        public void GetAreaParamForXmlAsync(object userState) {
            // The callback delegate is built on first use and cached in the field, so repeated
            // async calls reuse one delegate instead of allocating a new one.
            if ((this.GetAreaParamForXmlOperationCompleted == null)) {
                this.GetAreaParamForXmlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAreaParamForXmlOperationCompleted);
            }
            // InvokeAsync returns at once and later posts the cached callback through the
            // synchronization context current at this call. The Completed event therefore fires on
            // that context, such as a UI thread. A non-null userState that is still in use by
            // another pending call makes the base class throw.
            this.InvokeAsync("GetAreaParamForXml", new object[0], this.GetAreaParamForXmlOperationCompleted, userState);
        }
        
        /// <summary>
        /// Same dispatch as the GetAreaParam handler, but raises GetAreaParamForXmlCompleted with
        /// its own typed args, which read Data and the return value from Results.
        /// </summary>
        private void OnGetAreaParamForXmlOperationCompleted(object arg) {
            if ((this.GetAreaParamForXmlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAreaParamForXmlCompleted(this, new GetAreaParamForXmlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cardsystem.example/GetAccAreaParamVersion", RequestNamespace="http://www.cardsystem.example/", ResponseNamespace="http://www.cardsystem.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAccAreaParamVersion(out int Version) {
            object[] results = this.Invoke("GetAccAreaParamVersion", new object[0]);
            // An unboxing cast, which works because the serializer builds results[1] from the int
            // out parameter declared on this method.
            Version = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetAccAreaParamVersion(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAccAreaParamVersion", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// The results layout matches the synchronous call: the return string at index 0 and the
        /// boxed Version at index 1.
        /// </summary>
        public string EndGetAccAreaParamVersion(System.IAsyncResult asyncResult, out int Version) {
            object[] results = this.EndInvoke(asyncResult);
            Version = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        public void GetAccAreaParamVersionAsync() {
            this.GetAccAreaParamVersionAsync(null);
        }
        
        public void GetAccAreaParamVersionAsync(object userState) {
            if ((this.GetAccAreaParamVersionOperationCompleted == null)) {
                this.GetAccAreaParamVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccAreaParamVersionOperationCompleted);
            }
            // The no-argument overload routes here with a null userState, and completion lands in
            // OnGetAccAreaParamVersionOperationCompleted on the captured context.
            this.InvokeAsync("GetAccAreaParamVersion", new object[0], this.GetAccAreaParamVersionOperationCompleted, userState);
        }
        
        private void OnGetAccAreaParamVersionOperationCompleted(object arg) {
            if ((this.GetAccAreaParamVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAccAreaParamVersionCompleted(this, new GetAccAreaParamVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The attribute order differs from the operations above, which has no effect because
        /// attributes are unordered.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cardsystem.example/UploadArea", RequestNamespace="http://www.cardsystem.example/", ResponseNamespace="http://www.cardsystem.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string UploadArea(int nAreaNum, string sThirdID, string sAreaName) {
            // The argument array is matched to parameters by position, so the order nAreaNum,
            // sThirdID, sAreaName must match the method signature. Reordering it would send values
            // under the wrong element names.
            object[] results = this.Invoke("UploadArea", new object[] {
                        nAreaNum,
                        sThirdID,
                        sAreaName});
            // This operation has no out parameters, so results carries only the return value at
            // index 0.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginUploadArea(int nAreaNum, string sThirdID, string sAreaName, System.AsyncCallback callback, object asyncState) {
            // The argument array must keep the same order as in UploadArea, because the base class
            // serializes it against that method's parameters.
            return this.BeginInvoke("UploadArea", new object[] {
                        nAreaNum,
                        sThirdID,
                        sAreaName}, callback, asyncState);
        }
        
        /// <summary>
        /// Only index 0 is read because UploadArea returns no out values.
        /// </summary>
        public string EndUploadArea(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void UploadAreaAsync(int nAreaNum, string sThirdID, string sAreaName) {
            this.UploadAreaAsync(nAreaNum, sThirdID, sAreaName, null);
        }
        
        /// <summary>
        /// As in the other Async methods, the completion delegate is cached on first call and a
        /// duplicate non-null userState among pending calls is rejected.
        /// </summary>
        public void UploadAreaAsync(int nAreaNum, string sThirdID, string sAreaName, object userState) {
            if ((this.UploadAreaOperationCompleted == null)) {
                this.UploadAreaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadAreaOperationCompleted);
            }
            this.InvokeAsync("UploadArea", new object[] {
                        nAreaNum,
                        sThirdID,
                        sAreaName}, this.UploadAreaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises UploadAreaCompleted with typed args, and only when a handler is attached.
        /// </summary>
        private void OnUploadAreaOperationCompleted(object arg) {
            if ((this.UploadAreaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UploadAreaCompleted(this, new UploadAreaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cardsystem.example/GetAccClass", RequestNamespace="http://www.cardsystem.example/", ResponseNamespace="http://www.cardsystem.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string GetAccClass(int nAreaNum, out string Data) {
            // The single input nAreaNum goes in a one-element array. The response carries both the
            // return string and Data.
            object[] results = this.Invoke("GetAccClass", new object[] {
                        nAreaNum});
            // Data sits at index 1 because it is the first and only out parameter.
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetAccClass(int nAreaNum, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAccClass", new object[] {
                        nAreaNum}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginGetAccClass, and yields Data and the return
        /// value in the same positions as the synchronous call.
        /// </summary>
        public string EndGetAccClass(System.IAsyncResult asyncResult, out string Data) {
            object[] results = this.EndInvoke(asyncResult);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void GetAccClassAsync(int nAreaNum) {
            this.GetAccClassAsync(nAreaNum, null);
        }
        
        public void GetAccClassAsync(int nAreaNum, object userState) {
            if ((this.GetAccClassOperationCompleted == null)) {
                this.GetAccClassOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccClassOperationCompleted);
            }
            // The argument array and its order match BeginGetAccClass and GetAccClass, so the
            // request body is the same whichever form is used.
            this.InvokeAsync("GetAccClass", new object[] {
                        nAreaNum}, this.GetAccClassOperationCompleted, userState);
        }
        
        private void OnGetAccClassOperationCompleted(object arg) {
            if ((this.GetAccClassCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAccClassCompleted(this, new GetAccClassCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cardsystem.example/GetAccClassForXml", RequestNamespace="http://www.cardsystem.example/", ResponseNamespace="http://www.cardsystem.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string GetAccClassForXml(int nAreaNum, out string Data) {
            // Same inputs and outputs as GetAccClass but a separate SOAP action and operation
            // name. The two differ only on the server side.
            object[] results = this.Invoke("GetAccClassForXml", new object[] {
                        nAreaNum});
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetAccClassForXml(int nAreaNum, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAccClassForXml", new object[] {
                        nAreaNum}, callback, asyncState);
        }
        
        /// <summary>
        /// Splits results exactly as GetAccClassForXml does, so a Begin/End caller sees the same
        /// values as a synchronous one.
        /// </summary>
        public string EndGetAccClassForXml(System.IAsyncResult asyncResult, out string Data) {
            object[] results = this.EndInvoke(asyncResult);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void GetAccClassForXmlAsync(int nAreaNum) {
            this.GetAccClassForXmlAsync(nAreaNum, null);
        }
        
        public void GetAccClassForXmlAsync(int nAreaNum, object userState) {
            if ((this.GetAccClassForXmlOperationCompleted == null)) {
                this.GetAccClassForXmlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccClassForXmlOperationCompleted);
            }
            this.InvokeAsync("GetAccClassForXml", new object[] {
                        nAreaNum}, this.GetAccClassForXmlOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetAccClassForXmlCompleted, with the error or cancellation passed along in the
        /// event args rather than thrown.
        /// </summary>
        private void OnGetAccClassForXmlOperationCompleted(object arg) {
            if ((this.GetAccClassForXmlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAccClassForXmlCompleted(this, new GetAccClassForXmlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cardsystem.example/GetAccClassVersion", RequestNamespace="http://www.cardsystem.example/", ResponseNamespace="http://www.cardsystem.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string GetAccClassVersion(out int Version) {
            // Takes no input and returns a string plus an int Version, like
            // GetAccAreaParamVersion.
            object[] results = this.Invoke("GetAccClassVersion", new object[0]);
            // Unboxes the int out value. The layout is return value at index 0 and Version at
            // index 1.
            Version = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetAccClassVersion(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAccClassVersion", new object[0], callback, asyncState);
        }
        
        public string EndGetAccClassVersion(System.IAsyncResult asyncResult, out int Version) {
            object[] results = this.EndInvoke(asyncResult);
            Version = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        public void GetAccClassVersionAsync() {
            this.GetAccClassVersionAsync(null);
        }
        
        /// <summary>
        /// Creates the completion delegate once, then queues the request with the given userState
        /// for matching in the Completed event.
        /// </summary>
        public void GetAccClassVersionAsync(object userState) {
            if ((this.GetAccClassVersionOperationCompleted == null)) {
                this.GetAccClassVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccClassVersionOperationCompleted);
            }
            this.InvokeAsync("GetAccClassVersion", new object[0], this.GetAccClassVersionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetAccClassVersionCompleted only if a subscriber exists, otherwise the outcome is
        /// dropped.
        /// </summary>
        private void OnGetAccClassVersionOperationCompleted(object arg) {
            if ((this.GetAccClassVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAccClassVersionCompleted(this, new GetAccClassVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.cardsystem.example/UploadAccClass", RequestNamespace="http://www.cardsystem.example/", ResponseNamespace="http://www.cardsystem.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string UploadAccClass(int nClsNum, string sThirdID, string sClsName) {
            // Sends nClsNum, sThirdID and sClsName in that positional order, matching the
            // signature the serializer reads.
            object[] results = this.Invoke("UploadAccClass", new object[] {
                        nClsNum,
                        sThirdID,
                        sClsName});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginUploadAccClass(int nClsNum, string sThirdID, string sClsName, System.AsyncCallback callback, object asyncState) {
            // The array order must match UploadAccClass's parameters because the base class uses
            // that method's metadata to serialize it.
            return this.BeginInvoke("UploadAccClass", new object[] {
                        nClsNum,
                        sThirdID,
                        sClsName}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns index 0 only, since UploadAccClass has no out parameters. An error raised during
        /// the call is rethrown here.
        /// </summary>
        public string EndUploadAccClass(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}
