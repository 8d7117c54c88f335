/*
 * Makes SOAP calls to a remote service to read, version, upload, update and delete parameter
 * codes, and to upload a parameter type. Each operation can be called in up to three ways that
 * share one wire call: a blocking method, a Begin/End pair, and an event-based Async method whose
 * completion goes through a private handler that raises a typed Completed event. Each form passes
 * the operation name as a string to the base protocol class. The base class matches that name to
 * the attributed blocking method to get the SOAP action and namespaces, and it adds the header
 * held in the SecurityHeaderValue member. Replies come back as an object array with the return
 * string at index 0 and any out value at index 1.
 */
namespace Ixdenex.MiddleWare.Service {
    using System;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;


    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetParmCode", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetParmCode(out string Data) {
            // The argument array is empty because the operation takes no inputs. The base class
            // puts the return value at index 0 and then the out values in declaration order, so
            // index 1 is Data.
            object[] results = this.Invoke("GetParmCode", new object[0]);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetParmCode(System.AsyncCallback callback, object asyncState) {
            // Starts the same call without blocking. The returned IAsyncResult must later go to
            // EndGetParmCode to read the reply, and the callback, if given, runs when the reply
            // arrives.
            return this.BeginInvoke("GetParmCode", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetParmCode(System.IAsyncResult asyncResult, out string Data) {
            // EndInvoke waits for the call if it is still running and rethrows any failure from
            // it, so SOAP faults and transport errors surface here, not in BeginGetParmCode.
            object[] results = this.EndInvoke(asyncResult);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetParmCodeAsync() {
            // Forwards with a null user state, so GetParmCodeCompleted handlers see null in
            // UserState.
            this.GetParmCodeAsync(null);
        }
        
        /// <remarks/>
        public void GetParmCodeAsync(object userState) {
            // The completion delegate is created on first use and kept in a field, so later calls
            // reuse the same instance.
            if ((this.GetParmCodeOperationCompleted == null)) {
                this.GetParmCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetParmCodeOperationCompleted);
            }
            // Returns at once. When the reply or an error arrives, the cached delegate receives an
            // InvokeCompletedEventArgs, posted through the synchronization context that was
            // current when this call was made.
            this.InvokeAsync("GetParmCode", new object[0], this.GetParmCodeOperationCompleted, userState);
        }
        
        private void OnGetParmCodeOperationCompleted(object arg) {
            // With no subscribers the outcome is dropped, including any error, because nothing
            // else reads it.
            if ((this.GetParmCodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The raw results array, error, cancel flag and user state are wrapped in typed
                // event args, so subscribers should check Error and Cancelled before they read the
                // results.
                this.GetParmCodeCompleted(this, new GetParmCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetParmCodeForXml", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetParmCodeForXml(out string Data) {
            // Same shape as GetParmCode: no inputs, the return string at index 0 and Data at index
            // 1. Only the operation name and SOAP action differ.
            object[] results = this.Invoke("GetParmCodeForXml", new object[0]);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetParmCodeForXml(System.AsyncCallback callback, object asyncState) {
            // The name string must match GetParmCodeForXml exactly, because the base class takes
            // that method's attributes to build the request.
            return this.BeginInvoke("GetParmCodeForXml", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetParmCodeForXml(System.IAsyncResult asyncResult, out string Data) {
            // Rethrows any failure of the call started by BeginGetParmCodeForXml, then splits the
            // reply the same way as the blocking form.
            object[] results = this.EndInvoke(asyncResult);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetParmCodeForXmlAsync() {
            // Forwards with a null user state.
            this.GetParmCodeForXmlAsync(null);
        }
        
        /// <remarks/>
        public void GetParmCodeForXmlAsync(object userState) {
            // The delegate is cached here the same way as for GetParmCode, in a separate field for
            // this operation.
            if ((this.GetParmCodeForXmlOperationCompleted == null)) {
                this.GetParmCodeForXmlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetParmCodeForXmlOperationCompleted);
            }
            // Completion is reported through OnGetParmCodeForXmlOperationCompleted, on the
            // synchronization context captured at this call.
            this.InvokeAsync("GetParmCodeForXml", new object[0], this.GetParmCodeForXmlOperationCompleted, userState);
        }
        
        private void OnGetParmCodeForXmlOperationCompleted(object arg) {
            // Raises nothing when no handler is attached.
            if ((this.GetParmCodeForXmlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the outcome in typed args for this operation; errors and cancellation
                // travel in the args and are not thrown.
                this.GetParmCodeForXmlCompleted(this, new GetParmCodeForXmlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetParmCodeVersion", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetParmCodeVersion(out int Version) {
            // No inputs are sent. The reply's second element is the Version out value.
            object[] results = this.Invoke("GetParmCodeVersion", new object[0]);
            // This is an unboxing cast, so results[1] must hold a boxed int, and any other type
            // throws InvalidCastException.
            Version = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetParmCodeVersion(System.AsyncCallback callback, object asyncState) {
            // Pair with EndGetParmCodeVersion to read both the status string and the version
            // number.
            return this.BeginInvoke("GetParmCodeVersion", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetParmCodeVersion(System.IAsyncResult asyncResult, out int Version) {
            // Rethrows any failure of the call, then unboxes the version at index 1 just as the
            // blocking form does.
            object[] results = this.EndInvoke(asyncResult);
            Version = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetParmCodeVersionAsync() {
            // Forwards with a null user state.
            this.GetParmCodeVersionAsync(null);
        }
        
        /// <remarks/>
        public void GetParmCodeVersionAsync(object userState) {
            // The completion delegate is created once and cached for later calls.
            if ((this.GetParmCodeVersionOperationCompleted == null)) {
                this.GetParmCodeVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetParmCodeVersionOperationCompleted);
            }
            // Returns at once, and the result arrives through GetParmCodeVersionCompleted.
            this.InvokeAsync("GetParmCodeVersion", new object[0], this.GetParmCodeVersionOperationCompleted, userState);
        }
        
        private void OnGetParmCodeVersionOperationCompleted(object arg) {
            // With no subscribers the result and any error are discarded.
            if ((this.GetParmCodeVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers get the raw results inside typed args and must check Error before
                // they read the version.
                this.GetParmCodeVersionCompleted(this, new GetParmCodeVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/DeleteParamCode", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteParamCode(string sParamTypeThirdID, string sThirdID) {
            // Arguments are packed in the order of the method's parameters, type ID first and
            // third ID second, which is the reverse of UploadParamCode. The array position, not
            // the variable name, decides which SOAP element gets each value.
            object[] results = this.Invoke("DeleteParamCode", new object[] {
                        sParamTypeThirdID,
                        sThirdID});
            // A delete returns only the status string at index 0 and has no out values.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDeleteParamCode(string sParamTypeThirdID, string sThirdID, System.AsyncCallback callback, object asyncState) {
            // Same argument order as the blocking form. The name string must match DeleteParamCode
            // so the base class finds its SOAP attributes.
            return this.BeginInvoke("DeleteParamCode", new object[] {
                        sParamTypeThirdID,
                        sThirdID}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndDeleteParamCode(System.IAsyncResult asyncResult) {
            // Rethrows any failure of the delete started by BeginDeleteParamCode.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteParamCodeAsync(string sParamTypeThirdID, string sThirdID) {
            // Forwards both IDs unchanged with a null user state.
            this.DeleteParamCodeAsync(sParamTypeThirdID, sThirdID, null);
        }
        
        /// <remarks/>
        public void DeleteParamCodeAsync(string sParamTypeThirdID, string sThirdID, object userState) {
            // The completion delegate is cached on first use.
            if ((this.DeleteParamCodeOperationCompleted == null)) {
                this.DeleteParamCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteParamCodeOperationCompleted);
            }
            // The two IDs keep the type-ID-first order, and the outcome is reported through
            // OnDeleteParamCodeOperationCompleted.
            this.InvokeAsync("DeleteParamCode", new object[] {
                        sParamTypeThirdID,
                        sThirdID}, this.DeleteParamCodeOperationCompleted, userState);
        }
        
        private void OnDeleteParamCodeOperationCompleted(object arg) {
            // Raises nothing when no handler is attached, so an error in an unobserved delete goes
            // unnoticed.
            if ((this.DeleteParamCodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args carry the raw results, and handlers must check Error and
                // Cancelled first.
                this.DeleteParamCodeCompleted(this, new DeleteParamCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/UploadParamCode", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UploadParamCode(string sThirdID, string sParamTypeThirdID, string sParmContent, out int nParamNum) {
            // Three inputs go out in the order third ID, type ID, content. The reply holds the
            // return string at index 0 and the int nParamNum at index 1.
            object[] results = this.Invoke("UploadParamCode", new object[] {
                        sThirdID,
                        sParamTypeThirdID,
                        sParmContent});
            // Unboxing cast, so the second reply element must be a boxed int.
            nParamNum = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUploadParamCode(string sThirdID, string sParamTypeThirdID, string sParmContent, System.AsyncCallback callback, object asyncState) {
            // Same three-argument order as the blocking form.
            return this.BeginInvoke("UploadParamCode", new object[] {
                        sThirdID,
                        sParamTypeThirdID,
                        sParmContent}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndUploadParamCode(System.IAsyncResult asyncResult, out int nParamNum) {
            // Rethrows any failure, then reads nParamNum at index 1 and the status string at index
            // 0.
            object[] results = this.EndInvoke(asyncResult);
            nParamNum = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UploadParamCodeAsync(string sThirdID, string sParamTypeThirdID, string sParmContent) {
            // Forwards all three inputs with a null user state.
            this.UploadParamCodeAsync(sThirdID, sParamTypeThirdID, sParmContent, null);
        }
        
        /// <remarks/>
        public void UploadParamCodeAsync(string sThirdID, string sParamTypeThirdID, string sParmContent, object userState) {
            // Caches the completion delegate for later uploads.
            if ((this.UploadParamCodeOperationCompleted == null)) {
                this.UploadParamCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadParamCodeOperationCompleted);
            }
            // The argument order matches UploadParamCode's parameters, and the result arrives
            // through UploadParamCodeCompleted.
            this.InvokeAsync("UploadParamCode", new object[] {
                        sThirdID,
                        sParamTypeThirdID,
                        sParmContent}, this.UploadParamCodeOperationCompleted, userState);
        }
        
        private void OnUploadParamCodeOperationCompleted(object arg) {
            // With no subscribers the returned number and any error are lost.
            if ((this.UploadParamCodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Handlers should check Error before they read the parameter number from the typed
                // args.
                this.UploadParamCodeCompleted(this, new UploadParamCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/UpdateParamCode", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateParamCode(int nParaNum, string sParamTypeThirdID, string sThirdID, string sParamContent) {
            // Four inputs go out with the int number first, then type ID, third ID and content.
            // They are bound by position, so this order must stay in step with UpdateParamCode's
            // parameter list.
            object[] results = this.Invoke("UpdateParamCode", new object[] {
                        nParaNum,
                        sParamTypeThirdID,
                        sThirdID,
                        sParamContent});
            // Only the status string comes back, and there are no out values.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUpdateParamCode(int nParaNum, string sParamTypeThirdID, string sThirdID, string sParamContent, System.AsyncCallback callback, object asyncState) {
            // Same four-argument order as the blocking form.
            return this.BeginInvoke("UpdateParamCode", new object[] {
                        nParaNum,
                        sParamTypeThirdID,
                        sThirdID,
                        sParamContent}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndUpdateParamCode(System.IAsyncResult asyncResult) {
            // Rethrows any failure of the update started by BeginUpdateParamCode.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateParamCodeAsync(int nParaNum, string sParamTypeThirdID, string sThirdID, string sParamContent) {
            // Forwards all four inputs with a null user state.
            this.UpdateParamCodeAsync(nParaNum, sParamTypeThirdID, sThirdID, sParamContent, null);
        }
        
        /// <remarks/>
        public void UpdateParamCodeAsync(int nParaNum, string sParamTypeThirdID, string sThirdID, string sParamContent, object userState) {
            // Caches the completion delegate on first use.
            if ((this.UpdateParamCodeOperationCompleted == null)) {
                this.UpdateParamCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateParamCodeOperationCompleted);
            }
            // Returns at once, and the outcome is reported through
            // OnUpdateParamCodeOperationCompleted.
            this.InvokeAsync("UpdateParamCode", new object[] {
                        nParaNum,
                        sParamTypeThirdID,
                        sThirdID,
                        sParamContent}, this.UpdateParamCodeOperationCompleted, userState);
        }
        
        private void OnUpdateParamCodeOperationCompleted(object arg) {
            // Raises nothing when no handler is attached.
            if ((this.UpdateParamCodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Errors and cancellation are passed to handlers inside the typed args, not
                // thrown.
                this.UpdateParamCodeCompleted(this, new UpdateParamCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/UploadParamType", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UploadParamType(int nTypeNum, string sThirdID) {
            // Sends the int type number and then the third ID. Only a status string comes back.
            object[] results = this.Invoke("UploadParamType", new object[] {
                        nTypeNum,
                        sThirdID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUploadParamType(int nTypeNum, string sThirdID, System.AsyncCallback callback, object asyncState) {
            // Pair with EndUploadParamType to read the status string.
            return this.BeginInvoke("UploadParamType", new object[] {
                        nTypeNum,
                        sThirdID}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndUploadParamType(System.IAsyncResult asyncResult) {
            // Rethrows any failure of the upload, then returns the string at index 0.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UploadParamTypeAsync(int nTypeNum, string sThirdID) {
            // Forwards to the overload that takes a user state, passing null.
            this.UploadParamTypeAsync(nTypeNum, sThirdID, null);
        }
    }
}
