/*
 * Wraps remote SOAP operations as calls through the SoapHttpClientProtocol base class: uploading
 * an account picture, signing in, changing the query and pay passwords, reporting and lifting a
 * loss, and freezing. Each call names its operation and passes an object array of arguments in the
 * same order as the method's parameters. The reply comes back as an object array: element 0 is the
 * return string, and any later elements are out values. Most operations come in three forms: a
 * blocking Invoke, a Begin/End pair over IAsyncResult, and an event-based form. The event-based
 * form creates its per-operation SendOrPostCallback field on first use and reports through a
 * Completed event. Operations marked with the SoapHeader attribute send the SecurityHeaderValue
 * member as a SOAP header.
 */
namespace Ixdenex.MiddleWare.Service {

    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Starts the upload without blocking; the returned IAsyncResult must be handed to
        /// EndUploadAccPic to collect the reply, and callback, if given, runs once the call
        /// finishes.
        /// </summary>
        public System.IAsyncResult BeginUploadAccPic(string sThirdID, byte[] bytePic, System.AsyncCallback callback, object asyncState) {
            // The argument order sThirdID, bytePic must match the operation's parameter list,
            // because the base class pairs array slots with parameters by position.
            return this.BeginInvoke("UploadAccPic", new object[] {
                        sThirdID,
                        bytePic}, callback, asyncState);
        }
        
        public string EndUploadAccPic(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any error from the call, so a failed upload surfaces here rather
            // than at BeginUploadAccPic.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Overload with a null user state; handlers then receive null as UserState.
        /// </summary>
        public void UploadAccPicAsync(string sThirdID, byte[] bytePic) {
            this.UploadAccPicAsync(sThirdID, bytePic, null);
        }

        public void UploadAccPicAsync(string sThirdID, byte[] bytePic, object userState) {
            // The delegate is built only once and kept in a field, so later calls reuse it instead
            // of allocating a new one.
            if ((this.UploadAccPicOperationCompleted == null)) {
                this.UploadAccPicOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadAccPicOperationCompleted);
            }
            // Returns at once. When the reply arrives, the base class invokes
            // OnUploadAccPicOperationCompleted with an InvokeCompletedEventArgs carrying this
            // userState.
            this.InvokeAsync("UploadAccPic", new object[] {
                        sThirdID,
                        bytePic}, this.UploadAccPicOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the base class's untyped completion into the typed UploadAccPicCompleted event;
        /// with no subscriber, the outcome, including any error, is dropped.
        /// </summary>
        private void OnUploadAccPicOperationCompleted(object arg) {
            if ((this.UploadAccPicCompleted != null)) {
                // The cast holds because InvokeAsync hands this callback an
                // InvokeCompletedEventArgs.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState pass through unchanged, so a handler
                // should check Error and Cancelled before reading the result.
                this.UploadAccPicCompleted(this, new UploadAccPicCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Blocking sign-in whose request body is empty. The only caller data sent is the
        /// SecurityHeaderValue header, and four out values come back with the return string.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/SignIn", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SignIn(out int stanum, out int ThirdType, out int Secret1, out string Secret2) {
            // An empty array, rather than null, matches the parameterless request.
            object[] results = this.Invoke("SignIn", new object[0]);
            // Out values follow the return value in declaration order. The reply array is [return,
            // stanum, ThirdType, Secret1, Secret2], so stanum sits at index 1 and Secret2 at index
            // 4.
            stanum = ((int)(results[1]));
            ThirdType = ((int)(results[2]));
            // Each int cast unboxes the deserialized value, so a reply element of another type
            // raises InvalidCastException here.
            Secret1 = ((int)(results[3]));
            Secret2 = ((string)(results[4]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The Begin half takes no operation arguments; the out values can be read only through
        /// EndSignIn.
        /// </summary>
        public System.IAsyncResult BeginSignIn(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SignIn", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Fills the out parameters from the same indexes 1 to 4 as the blocking SignIn, so both
        /// must change together if the reply shape changes.
        /// </summary>
        public string EndSignIn(System.IAsyncResult asyncResult, out int stanum, out int ThirdType, out int Secret1, out string Secret2) {
            object[] results = this.EndInvoke(asyncResult);
            stanum = ((int)(results[1]));
            ThirdType = ((int)(results[2]));
            Secret1 = ((int)(results[3]));
            Secret2 = ((string)(results[4]));
            return ((string)(results[0]));
        }

        public void SignInAsync() {
            // Passes a null user state, as the upload overload does.
            this.SignInAsync(null);
        }

        public void SignInAsync(object userState) {
            // Same lazy, once-only delegate setup as for uploads, held in a field separate from
            // every other operation.
            if ((this.SignInOperationCompleted == null)) {
                this.SignInOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSignInOperationCompleted);
            }
            // The out values do not get their own parameters here; they reach the handler inside
            // the Results array held by SignInCompletedEventArgs.
            this.InvokeAsync("SignIn", new object[0], this.SignInOperationCompleted, userState);
        }
        
        private void OnSignInOperationCompleted(object arg) {
            // SignInCompleted is raised only when a handler is attached.
            if ((this.SignInCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SignInCompleted(this, new SignInCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Sends operatorNum, stanum, sIDNo, nIDType, oldPassword and newPassword as request
        /// elements in that order, together with the security header, and returns the service's
        /// string reply.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/ChangeQueryPassword", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ChangeQueryPassword(int operatorNum, int stanum, string sIDNo, int nIDType, string oldPassword, string newPassword) {
            // Array order must follow the parameter list; swapping oldPassword and newPassword
            // here would send each under the other's element name.
            object[] results = this.Invoke("ChangeQueryPassword", new object[] {
                        operatorNum,
                        stanum,
                        sIDNo,
                        nIDType,
                        oldPassword,
                        newPassword});
            // No out parameters, so only index 0 is read; a SOAP fault is thrown by Invoke rather
            // than returned.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginChangeQueryPassword(int operatorNum, int stanum, string sIDNo, int nIDType, string oldPassword, string newPassword, System.AsyncCallback callback, object asyncState) {
            // Same six arguments in the same order as the blocking form, so the two requests are
            // identical.
            return this.BeginInvoke("ChangeQueryPassword", new object[] {
                        operatorNum,
                        stanum,
                        sIDNo,
                        nIDType,
                        oldPassword,
                        newPassword}, callback, asyncState);
        }
        
        public string EndChangeQueryPassword(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // Any error from the call is rethrown by EndInvoke before the string is read.
            return ((string)(results[0]));
        }

        public void ChangeQueryPasswordAsync(int operatorNum, int stanum, string sIDNo, int nIDType, string oldPassword, string newPassword) {
            this.ChangeQueryPasswordAsync(operatorNum, stanum, sIDNo, nIDType, oldPassword, newPassword, null);
        }

        public void ChangeQueryPasswordAsync(int operatorNum, int stanum, string sIDNo, int nIDType, string oldPassword, string newPassword, object userState) {
            // Each operation keeps its own callback field, so completions of different operations
            // never share a delegate.
            if ((this.ChangeQueryPasswordOperationCompleted == null)) {
                this.ChangeQueryPasswordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnChangeQueryPasswordOperationCompleted);
            }
            // The reply is delivered through OnChangeQueryPasswordOperationCompleted, with
            // userState passed through.
            this.InvokeAsync("ChangeQueryPassword", new object[] {
                        operatorNum,
                        stanum,
                        sIDNo,
                        nIDType,
                        oldPassword,
                        newPassword}, this.ChangeQueryPasswordOperationCompleted, userState);
        }
        
        private void OnChangeQueryPasswordOperationCompleted(object arg) {
            // With no handler attached, the result and any error are discarded.
            if ((this.ChangeQueryPasswordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ChangeQueryPasswordCompleted(this, new ChangeQueryPasswordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Same six-argument shape as ChangeQueryPassword; only the operation name and SOAP action
        /// differ, so the name string alone decides which password the service changes.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/ChangePayPassword", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ChangePayPassword(int operatorNum, int stanum, string sIDNo, int nIDType, string oldPassword, string newPassword) {
            // The operation name must match this method's own name, or Invoke would send the
            // request as a different operation.
            object[] results = this.Invoke("ChangePayPassword", new object[] {
                        operatorNum,
                        stanum,
                        sIDNo,
                        nIDType,
                        oldPassword,
                        newPassword});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginChangePayPassword(int operatorNum, int stanum, string sIDNo, int nIDType, string oldPassword, string newPassword, System.AsyncCallback callback, object asyncState) {
            // The Begin form repeats the argument order of the blocking call.
            return this.BeginInvoke("ChangePayPassword", new object[] {
                        operatorNum,
                        stanum,
                        sIDNo,
                        nIDType,
                        oldPassword,
                        newPassword}, callback, asyncState);
        }
        
        public string EndChangePayPassword(System.IAsyncResult asyncResult) {
            // Reads index 0 after EndInvoke has rethrown any failure.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        public void ChangePayPasswordAsync(int operatorNum, int stanum, string sIDNo, int nIDType, string oldPassword, string newPassword) {
            this.ChangePayPasswordAsync(operatorNum, stanum, sIDNo, nIDType, oldPassword, newPassword, null);
        }

        public void ChangePayPasswordAsync(int operatorNum, int stanum, string sIDNo, int nIDType, string oldPassword, string newPassword, object userState) {
            // The delegate is created on the first event-based call and reused after that.
            if ((this.ChangePayPasswordOperationCompleted == null)) {
                this.ChangePayPasswordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnChangePayPasswordOperationCompleted);
            }
            // Completion is routed to OnChangePayPasswordOperationCompleted.
            this.InvokeAsync("ChangePayPassword", new object[] {
                        operatorNum,
                        stanum,
                        sIDNo,
                        nIDType,
                        oldPassword,
                        newPassword}, this.ChangePayPasswordOperationCompleted, userState);
        }
        
        private void OnChangePayPasswordOperationCompleted(object arg) {
            // Raises ChangePayPasswordCompleted only when a handler is attached.
            if ((this.ChangePayPasswordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ChangePayPasswordCompleted(this, new ChangePayPasswordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Sends five arguments with a single password field: operatorNum, stanum, sIDNo, nIDType,
        /// password.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/ReportLoss", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ReportLoss(int operatorNum, int stanum, string sIDNo, int nIDType, string password) {
            // Positional order again matters; the password goes last.
            object[] results = this.Invoke("ReportLoss", new object[] {
                        operatorNum,
                        stanum,
                        sIDNo,
                        nIDType,
                        password});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginReportLoss(int operatorNum, int stanum, string sIDNo, int nIDType, string password, System.AsyncCallback callback, object asyncState) {
            // Same five arguments as the blocking ReportLoss.
            return this.BeginInvoke("ReportLoss", new object[] {
                        operatorNum,
                        stanum,
                        sIDNo,
                        nIDType,
                        password}, callback, asyncState);
        }
        
        public string EndReportLoss(System.IAsyncResult asyncResult) {
            // A fault from the service surfaces here as an exception from EndInvoke.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        public void ReportLossAsync(int operatorNum, int stanum, string sIDNo, int nIDType, string password) {
            this.ReportLossAsync(operatorNum, stanum, sIDNo, nIDType, password, null);
        }

        public void ReportLossAsync(int operatorNum, int stanum, string sIDNo, int nIDType, string password, object userState) {
            // Lazy, once-only creation of the ReportLoss completion delegate.
            if ((this.ReportLossOperationCompleted == null)) {
                this.ReportLossOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReportLossOperationCompleted);
            }
            // The reply comes back through OnReportLossOperationCompleted with userState attached.
            this.InvokeAsync("ReportLoss", new object[] {
                        operatorNum,
                        stanum,
                        sIDNo,
                        nIDType,
                        password}, this.ReportLossOperationCompleted, userState);
        }
        
        private void OnReportLossOperationCompleted(object arg) {
            // Without a subscriber, the outcome is dropped.
            if ((this.ReportLossCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReportLossCompleted(this, new ReportLossCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Takes the same arguments as ReportLoss and differs only in the operation name, so
        /// copying code between the two must also change the name string.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/FreeLoss", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string FreeLoss(int operatorNum, int stanum, string sIDNo, int nIDType, string password) {
            // The name string picks the remote operation; the argument array matches ReportLoss
            // slot for slot.
            object[] results = this.Invoke("FreeLoss", new object[] {
                        operatorNum,
                        stanum,
                        sIDNo,
                        nIDType,
                        password});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginFreeLoss(int operatorNum, int stanum, string sIDNo, int nIDType, string password, System.AsyncCallback callback, object asyncState) {
            // The Begin form uses the same arguments and order as the blocking FreeLoss.
            return this.BeginInvoke("FreeLoss", new object[] {
                        operatorNum,
                        stanum,
                        sIDNo,
                        nIDType,
                        password}, callback, asyncState);
        }
        
        public string EndFreeLoss(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any call error before index 0 is read.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        public void FreeLossAsync(int operatorNum, int stanum, string sIDNo, int nIDType, string password) {
            this.FreeLossAsync(operatorNum, stanum, sIDNo, nIDType, password, null);
        }

        public void FreeLossAsync(int operatorNum, int stanum, string sIDNo, int nIDType, string password, object userState) {
            // The FreeLoss completion delegate is built on first use and kept in its own field.
            if ((this.FreeLossOperationCompleted == null)) {
                this.FreeLossOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFreeLossOperationCompleted);
            }
            // Completion goes to OnFreeLossOperationCompleted, carrying userState.
            this.InvokeAsync("FreeLoss", new object[] {
                        operatorNum,
                        stanum,
                        sIDNo,
                        nIDType,
                        password}, this.FreeLossOperationCompleted, userState);
        }
        
        private void OnFreeLossOperationCompleted(object arg) {
            // FreeLossCompleted is raised only when someone has subscribed.
            if ((this.FreeLossCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.FreeLossCompleted(this, new FreeLossCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends four arguments and no password. Under the wrapped literal style, the capitalised
        /// OperatorNum becomes the request element name, unlike operatorNum in the other
        /// operations.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/Freeze", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Freeze(int OperatorNum, int stanum, string sIDNo, int nIDType) {
            // Array order OperatorNum, stanum, sIDNo, nIDType must follow the parameter list.
            object[] results = this.Invoke("Freeze", new object[] {
                        OperatorNum,
                        stanum,
                        sIDNo,
                        nIDType});
            // Returns the string at index 0; a SOAP fault is thrown by Invoke instead.
            return ((string)(results[0]));
        }
    }
}
