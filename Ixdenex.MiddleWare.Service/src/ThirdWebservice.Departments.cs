/*
 * Exposes department operations of a remote SOAP service, plus the event-based half of an
 * account-class upload, as methods on a client proxy built on SoapHttpClientProtocol. Each
 * operation is offered in up to three calling styles that all end in the base class: a blocking
 * call through Invoke, a Begin/End pair through BeginInvoke and EndInvoke, and an event-based
 * ...Async method through InvokeAsync. Arguments are packed into an object array in the order the
 * service expects. Replies come back as an object array whose slot 0 is the returned string and
 * whose slot 1, where present, fills the out parameter. Each event-based operation caches its
 * SendOrPostCallback in a field on first use and reports the outcome through a matching
 * ...Completed event.
 */
namespace Ixdenex.MiddleWare.Service {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Convenience overload that supplies a null userState, so the completion event carries no
        /// caller token to tell this call apart from others.
        /// </summary>
        public void UploadAccClassAsync(int nClsNum, string sThirdID, string sClsName) {
            this.UploadAccClassAsync(nClsNum, sThirdID, sClsName, null);
        }
        
        /// <summary>
        /// userState is handed to InvokeAsync and comes back unchanged as UserState in the
        /// completion event args, letting one handler match each reply to the call that started it.
        /// </summary>
        public void UploadAccClassAsync(int nClsNum, string sThirdID, string sClsName, object userState) {
            // The delegate is created on the first call and stored in the field, so later calls
            // reuse the same instance instead of allocating a new one each time.
            if ((this.UploadAccClassOperationCompleted == null)) {
                this.UploadAccClassOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadAccClassOperationCompleted);
            }
            // The operation name selects the SOAP method metadata the base class serializes
            // against, and the array order nClsNum, sThirdID, sClsName must match the request
            // parameters.
            this.InvokeAsync("UploadAccClass", new object[] {
                        nClsNum,
                        sThirdID,
                        sClsName}, this.UploadAccClassOperationCompleted, userState);
        }
        
        /// <summary>
        /// Invoked by the base class once the reply arrives; arg is the InvokeCompletedEventArgs
        /// built by InvokeAsync. With no subscriber to UploadAccClassCompleted, the reply is
        /// dropped, including any error it carries.
        /// </summary>
        private void OnUploadAccClassOperationCompleted(object arg) {
            if ((this.UploadAccClassCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are forwarded unchanged into the typed
                // event args, so failures reach the handler through Error rather than as a thrown
                // exception.
                this.UploadAccClassCompleted(this, new UploadAccClassCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The attribute fixes the SOAPAction, the request and response wrapper namespaces and the
        /// document/literal wrapped format. SoapHeaderAttribute makes the base class attach the
        /// current value of the SecurityHeaderValue member as a SOAP header on each call of this
        /// method.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetAccDepartment", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string GetAccDepartment(out string Data) {
            // The operation takes no inputs, so an empty array is sent. The reply array holds the
            // returned string at index 0, followed by the out value.
            object[] results = this.Invoke("GetAccDepartment", new object[0]);
            // Out parameters follow the return value in reply order, so Data is read from index 1.
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Returns at once. The IAsyncResult must later be passed to EndGetAccDepartment to obtain
        /// the string and Data, and callback runs when the reply is ready.
        /// </summary>
        public System.IAsyncResult BeginGetAccDepartment(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAccDepartment", new object[0], callback, asyncState);
        }
        
        public string EndGetAccDepartment(System.IAsyncResult asyncResult, out string Data) {
            // EndInvoke waits for the call begun by BeginGetAccDepartment if it has not finished
            // and surfaces any failure. The reply is then unpacked with the same slot layout as
            // the blocking call.
            object[] results = this.EndInvoke(asyncResult);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void GetAccDepartmentAsync() {
            this.GetAccDepartmentAsync(null);
        }
        
        public void GetAccDepartmentAsync(object userState) {
            if ((this.GetAccDepartmentOperationCompleted == null)) {
                this.GetAccDepartmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccDepartmentOperationCompleted);
            }
            // The empty argument array mirrors the blocking call. The outcome reaches callers only
            // through GetAccDepartmentCompleted, raised from OnGetAccDepartmentOperationCompleted.
            this.InvokeAsync("GetAccDepartment", new object[0], this.GetAccDepartmentOperationCompleted, userState);
        }
        
        /// <summary>
        /// Without a subscriber to GetAccDepartmentCompleted the reply is discarded. Otherwise the
        /// base-class args are rewrapped so the handler gets a typed
        /// GetAccDepartmentCompletedEventArgs.
        /// </summary>
        private void OnGetAccDepartmentOperationCompleted(object arg) {
            if ((this.GetAccDepartmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAccDepartmentCompleted(this, new GetAccDepartmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same shape as GetAccDepartment, with no inputs and a string plus an out string, but
        /// bound to its own SOAPAction, and it also sends the SecurityHeaderValue header.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetAccDepartmentForXml", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string GetAccDepartmentForXml(out string Data) {
            // The reply uses the same slot layout: index 0 is the return string and index 1 is
            // Data.
            object[] results = this.Invoke("GetAccDepartmentForXml", new object[0]);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetAccDepartmentForXml(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAccDepartmentForXml", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Pairs with BeginGetAccDepartmentForXml, and the reply is unpacked exactly as in the
        /// blocking form.
        /// </summary>
        public string EndGetAccDepartmentForXml(System.IAsyncResult asyncResult, out string Data) {
            object[] results = this.EndInvoke(asyncResult);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void GetAccDepartmentForXmlAsync() {
            this.GetAccDepartmentForXmlAsync(null);
        }
        
        public void GetAccDepartmentForXmlAsync(object userState) {
            if ((this.GetAccDepartmentForXmlOperationCompleted == null)) {
                this.GetAccDepartmentForXmlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccDepartmentForXmlOperationCompleted);
            }
            // The callback stored in GetAccDepartmentForXmlOperationCompleted routes the reply to
            // OnGetAccDepartmentForXmlOperationCompleted.
            this.InvokeAsync("GetAccDepartmentForXml", new object[0], this.GetAccDepartmentForXmlOperationCompleted, userState);
        }
        
        private void OnGetAccDepartmentForXmlOperationCompleted(object arg) {
            if ((this.GetAccDepartmentForXmlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAccDepartmentForXmlCompleted(this, new GetAccDepartmentForXmlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Returns a string and reports an int through Version, using the same binding style and
        /// security header as the other calls here.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetAccDepartmentVersion", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string GetAccDepartmentVersion(out int Version) {
            object[] results = this.Invoke("GetAccDepartmentVersion", new object[0]);
            // The cast unboxes, so slot 1 has to hold a boxed int. Any other runtime type there
            // throws InvalidCastException.
            Version = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetAccDepartmentVersion(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAccDepartmentVersion", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// EndInvoke must receive the IAsyncResult from BeginGetAccDepartmentVersion, and Version
        /// comes from slot 1 as in the blocking call.
        /// </summary>
        public string EndGetAccDepartmentVersion(System.IAsyncResult asyncResult, out int Version) {
            object[] results = this.EndInvoke(asyncResult);
            Version = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        public void GetAccDepartmentVersionAsync() {
            this.GetAccDepartmentVersionAsync(null);
        }
        
        public void GetAccDepartmentVersionAsync(object userState) {
            if ((this.GetAccDepartmentVersionOperationCompleted == null)) {
                this.GetAccDepartmentVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccDepartmentVersionOperationCompleted);
            }
            // No inputs are sent, and the int Version travels back inside the completion event's
            // results rather than through an out parameter.
            this.InvokeAsync("GetAccDepartmentVersion", new object[0], this.GetAccDepartmentVersionOperationCompleted, userState);
        }
        
        private void OnGetAccDepartmentVersionOperationCompleted(object arg) {
            if ((this.GetAccDepartmentVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAccDepartmentVersionCompleted(this, new GetAccDepartmentVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes one string key and has no out parameter, so the reply array is read only at index
        /// 0.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/DeleteAccDep", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string DeleteAccDep(string sThirdID) {
            // The single-element array carries sThirdID as the operation's only request parameter.
            object[] results = this.Invoke("DeleteAccDep", new object[] {
                        sThirdID});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The argument array is built here, so sThirdID is captured when the call starts.
        /// EndDeleteAccDep reads only the returned string.
        /// </summary>
        public System.IAsyncResult BeginDeleteAccDep(string sThirdID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteAccDep", new object[] {
                        sThirdID}, callback, asyncState);
        }
        
        public string EndDeleteAccDep(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void DeleteAccDepAsync(string sThirdID) {
            this.DeleteAccDepAsync(sThirdID, null);
        }
        
        /// <summary>
        /// The callback is cached on first use, as in the other ...Async methods, and userState
        /// flows through to DeleteAccDepCompleted.
        /// </summary>
        public void DeleteAccDepAsync(string sThirdID, object userState) {
            if ((this.DeleteAccDepOperationCompleted == null)) {
                this.DeleteAccDepOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteAccDepOperationCompleted);
            }
            this.InvokeAsync("DeleteAccDep", new object[] {
                        sThirdID}, this.DeleteAccDepOperationCompleted, userState);
        }
        
        /// <summary>
        /// With no subscriber to DeleteAccDepCompleted the outcome is lost. Otherwise it is wrapped
        /// in DeleteAccDepCompletedEventArgs.
        /// </summary>
        private void OnDeleteAccDepOperationCompleted(object arg) {
            if ((this.DeleteAccDepCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteAccDepCompleted(this, new DeleteAccDepCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends three strings and receives the returned string plus an int through nDepNum, the
        /// same type UpdateAccDep takes as its first argument.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/UploadAccDep", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string UploadAccDep(string sThirdID, string sParentThirdID, string sDepName, out int nDepNum) {
            // Order matters: sThirdID, sParentThirdID and sDepName are matched to request
            // parameters by position, so swapping two strings sends them under the wrong names.
            object[] results = this.Invoke("UploadAccDep", new object[] {
                        sThirdID,
                        sParentThirdID,
                        sDepName});
            // Inputs are not echoed back in the reply, so the out value sits at index 1 even
            // though it is the fourth parameter. The unboxing cast needs a boxed int there.
            nDepNum = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginUploadAccDep(string sThirdID, string sParentThirdID, string sDepName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UploadAccDep", new object[] {
                        sThirdID,
                        sParentThirdID,
                        sDepName}, callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks the reply from BeginUploadAccDep with the same layout, placing the returned
        /// string at 0 and nDepNum at 1.
        /// </summary>
        public string EndUploadAccDep(System.IAsyncResult asyncResult, out int nDepNum) {
            object[] results = this.EndInvoke(asyncResult);
            nDepNum = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        public void UploadAccDepAsync(string sThirdID, string sParentThirdID, string sDepName) {
            this.UploadAccDepAsync(sThirdID, sParentThirdID, sDepName, null);
        }
        
        public void UploadAccDepAsync(string sThirdID, string sParentThirdID, string sDepName, object userState) {
            if ((this.UploadAccDepOperationCompleted == null)) {
                this.UploadAccDepOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadAccDepOperationCompleted);
            }
            // The argument order here must match the blocking UploadAccDep. nDepNum arrives
            // through UploadAccDepCompleted and not through an out parameter.
            this.InvokeAsync("UploadAccDep", new object[] {
                        sThirdID,
                        sParentThirdID,
                        sDepName}, this.UploadAccDepOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the base-class results to UploadAccDepCompleted subscribers. If none are
        /// attached, nothing else observes the reply.
        /// </summary>
        private void OnUploadAccDepOperationCompleted(object arg) {
            if ((this.UploadAccDepCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UploadAccDepCompleted(this, new UploadAccDepCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends an int followed by two strings and reads back only a string, so no out parameter
        /// is unpacked.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/UpdateAccDep", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string UpdateAccDep(int nDepNum, string sThirdID, string sDepName) {
            // The int nDepNum goes first, then sThirdID and sDepName. This order differs from
            // UploadAccDep, where sThirdID leads.
            object[] results = this.Invoke("UpdateAccDep", new object[] {
                        nDepNum,
                        sThirdID,
                        sDepName});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginUpdateAccDep(int nDepNum, string sThirdID, string sDepName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateAccDep", new object[] {
                        nDepNum,
                        sThirdID,
                        sDepName}, callback, asyncState);
        }
        
        /// <summary>
        /// Only index 0 is read because the reply carries just the return value.
        /// </summary>
        public string EndUpdateAccDep(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void UpdateAccDepAsync(int nDepNum, string sThirdID, string sDepName) {
            this.UpdateAccDepAsync(nDepNum, sThirdID, sDepName, null);
        }
        
        public void UpdateAccDepAsync(int nDepNum, string sThirdID, string sDepName, object userState) {
            if ((this.UpdateAccDepOperationCompleted == null)) {
                this.UpdateAccDepOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateAccDepOperationCompleted);
            }
            // Argument order matches the blocking UpdateAccDep, and the cached
            // UpdateAccDepOperationCompleted callback delivers the reply.
            this.InvokeAsync("UpdateAccDep", new object[] {
                        nDepNum,
                        sThirdID,
                        sDepName}, this.UpdateAccDepOperationCompleted, userState);
        }
        
        /// <summary>
        /// Last completion relay in the class. It rewraps the base-class outcome for
        /// UpdateAccDepCompleted handlers and drops it when none are attached.
        /// </summary>
        private void OnUpdateAccDepOperationCompleted(object arg) {
            if ((this.UpdateAccDepCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateAccDepCompleted(this, new UpdateAccDepCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
