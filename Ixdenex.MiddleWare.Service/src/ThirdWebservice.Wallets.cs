/*
 * Client-side SOAP proxy methods that call remote web-service operations. The operations cover
 * charge-event state, terminal parameters, wallet settings, server time, and registering a person
 * record that returns an account number and password. Each operation is exposed in up to three
 * calling styles that share one transport: a blocking call through Invoke, a Begin/End pair built
 * on BeginInvoke and EndInvoke, and an event-based Async method. The Async method's completion
 * flows through a cached SendOrPostCallback field to a private handler that raises the matching
 * Completed event. Every result array is read the same way: element 0 is the operation's string
 * return value, and the following elements are the out parameters in declaration order. The
 * SoapHeader attribute on each synchronous method makes the protocol send the SecurityHeaderValue
 * member as a SOAP header.
 */
namespace Ixdenex.MiddleWare.Service {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/CPModifyChargeEventState", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CPModifyChargeEventState(string id) {
            // Invoke serializes the id into the wrapped request element and blocks until the
            // response arrives. It throws if the service returns a SOAP fault, so no partial
            // result reaches the caller.
            object[] results = this.Invoke("CPModifyChargeEventState", new object[] {
                        id});
            // This operation has no out parameters, so the array carries only the return string at
            // index 0.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCPModifyChargeEventState(string id, System.AsyncCallback callback, object asyncState) {
            // Starts the same request without blocking. The returned IAsyncResult must later be
            // handed to EndCPModifyChargeEventState to obtain the string or surface any error.
            return this.BeginInvoke("CPModifyChargeEventState", new object[] {
                        id}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndCPModifyChargeEventState(System.IAsyncResult asyncResult) {
            // EndInvoke waits for the call begun by BeginCPModifyChargeEventState if it has not
            // finished. Any failure from that call is rethrown here, in the caller's code.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CPModifyChargeEventStateAsync(string id) {
            // With a null user state the completion event carries null as UserState, so a handler
            // cannot tell overlapping calls apart by it.
            this.CPModifyChargeEventStateAsync(id, null);
        }
        
        /// <remarks/>
        public void CPModifyChargeEventStateAsync(string id, object userState) {
            // The callback delegate is created once per proxy instance on first use and reused by
            // every later call of this operation.
            if ((this.CPModifyChargeEventStateOperationCompleted == null)) {
                this.CPModifyChargeEventStateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCPModifyChargeEventStateOperationCompleted);
            }
            // InvokeAsync returns at once. When the response or an error arrives, the cached
            // callback is posted to the synchronization context captured at this call, which in a
            // UI application is the UI thread.
            this.InvokeAsync("CPModifyChargeEventState", new object[] {
                        id}, this.CPModifyChargeEventStateOperationCompleted, userState);
        }
        
        private void OnCPModifyChargeEventStateOperationCompleted(object arg) {
            // With no subscriber to the Completed event, the outcome, including any error, is
            // dropped without notice.
            if ((this.CPModifyChargeEventStateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The framework's generic completion arguments are rewrapped in the
                // operation-specific event-args type before subscribers see them.
                this.CPModifyChargeEventStateCompleted(this, new CPModifyChargeEventStateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetParameter", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetParameter(out int nAgentSerialNo, out int nClientSerialNo, out string sClientNO, out short nBaseInfoSecNum, out short nExtendInfoSecNum, out int nCardMode, out int nSIMPASSType, out int nUIMPASSType, out string sRFSimMainKey) {
            // No input values are sent: the request element is empty and all data comes back in
            // the response.
            object[] results = this.Invoke("GetParameter", new object[0]);
            // Indices 1 to 9 map to the nine out parameters in signature order, two of them cast
            // to short. For example, results[3] becomes sClientNO and results[9] becomes
            // sRFSimMainKey.
            nAgentSerialNo = ((int)(results[1]));
            nClientSerialNo = ((int)(results[2]));
            sClientNO = ((string)(results[3]));
            nBaseInfoSecNum = ((short)(results[4]));
            nExtendInfoSecNum = ((short)(results[5]));
            nCardMode = ((int)(results[6]));
            nSIMPASSType = ((int)(results[7]));
            nUIMPASSType = ((int)(results[8]));
            sRFSimMainKey = ((string)(results[9]));
            // C# requires every out parameter to be assigned before returning, so all nine indices
            // are read even when a caller ignores some values.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetParameter(System.AsyncCallback callback, object asyncState) {
            // The Begin form has no out parameters; the nine values are delivered only by
            // EndGetParameter.
            return this.BeginInvoke("GetParameter", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetParameter(System.IAsyncResult asyncResult, out int nAgentSerialNo, out int nClientSerialNo, out string sClientNO, out short nBaseInfoSecNum, out short nExtendInfoSecNum, out int nCardMode, out int nSIMPASSType, out int nUIMPASSType, out string sRFSimMainKey) {
            // Repeats the synchronous unpacking index by index, so any change to the result order
            // must be made in both methods.
            object[] results = this.EndInvoke(asyncResult);
            nAgentSerialNo = ((int)(results[1]));
            nClientSerialNo = ((int)(results[2]));
            sClientNO = ((string)(results[3]));
            nBaseInfoSecNum = ((short)(results[4]));
            nExtendInfoSecNum = ((short)(results[5]));
            nCardMode = ((int)(results[6]));
            nSIMPASSType = ((int)(results[7]));
            nUIMPASSType = ((int)(results[8]));
            sRFSimMainKey = ((string)(results[9]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetParameterAsync() {
            // Forwards with a null user state, with the same consequences as the other
            // parameterless Async overloads.
            this.GetParameterAsync(null);
        }
        
        /// <remarks/>
        public void GetParameterAsync(object userState) {
            // Each operation keeps its own callback field, created lazily on first use in the same
            // way as for the charge-event call.
            if ((this.GetParameterOperationCompleted == null)) {
                this.GetParameterOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetParameterOperationCompleted);
            }
            // An empty argument array is passed because the operation takes no inputs. The out
            // values reach subscribers only through GetParameterCompleted.
            this.InvokeAsync("GetParameter", new object[0], this.GetParameterOperationCompleted, userState);
        }
        
        private void OnGetParameterOperationCompleted(object arg) {
            // Skips all work, including the cast, when nothing is subscribed.
            if ((this.GetParameterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetParameterCompleted(this, new GetParameterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetEWallet", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetEWallet(out string sEWalletPara) {
            // Sends an empty request and receives the return string plus one string, sEWalletPara,
            // at index 1.
            object[] results = this.Invoke("GetEWallet", new object[0]);
            sEWalletPara = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetEWallet(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetEWallet", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetEWallet(System.IAsyncResult asyncResult, out string sEWalletPara) {
            // Unpacks the same two elements as GetEWallet, in the same order.
            object[] results = this.EndInvoke(asyncResult);
            sEWalletPara = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetEWalletAsync() {
            this.GetEWalletAsync(null);
        }
        
        /// <remarks/>
        public void GetEWalletAsync(object userState) {
            // The delegate is cached per proxy, so concurrent GetEWalletAsync calls share one
            // callback and are told apart only by their user state.
            if ((this.GetEWalletOperationCompleted == null)) {
                this.GetEWalletOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetEWalletOperationCompleted);
            }
            this.InvokeAsync("GetEWallet", new object[0], this.GetEWalletOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetEWalletCompleted with the raw results; reading the wallet string is left to
        /// the event-args type.
        /// </summary>
        private void OnGetEWalletOperationCompleted(object arg) {
            if ((this.GetEWalletCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetEWalletCompleted(this, new GetEWalletCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetAccEWallet", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAccEWallet(int nAccNum, out string sAccEWallet) {
            // The account number is the only input and is sent as is, with no range check on this
            // side.
            object[] results = this.Invoke("GetAccEWallet", new object[] {
                        nAccNum});
            // The service's wallet data for that account arrives at index 1 as a single string.
            sAccEWallet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetAccEWallet(int nAccNum, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAccEWallet", new object[] {
                        nAccNum}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetAccEWallet(System.IAsyncResult asyncResult, out string sAccEWallet) {
            // Waits for and unpacks the call started by BeginGetAccEWallet, rethrowing any error
            // from it.
            object[] results = this.EndInvoke(asyncResult);
            sAccEWallet = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetAccEWalletAsync(int nAccNum) {
            // Forwards with a null user state to the two-argument overload.
            this.GetAccEWalletAsync(nAccNum, null);
        }
        
        /// <remarks/>
        public void GetAccEWalletAsync(int nAccNum, object userState) {
            if ((this.GetAccEWalletOperationCompleted == null)) {
                this.GetAccEWalletOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccEWalletOperationCompleted);
            }
            // The account number is boxed into the argument array just as in the blocking call.
            this.InvokeAsync("GetAccEWallet", new object[] {
                        nAccNum}, this.GetAccEWalletOperationCompleted, userState);
        }
        
        /// <summary>
        /// Same rewrap-and-raise pattern, guarded by a null check on GetAccEWalletCompleted.
        /// </summary>
        private void OnGetAccEWalletOperationCompleted(object arg) {
            if ((this.GetAccEWalletCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAccEWalletCompleted(this, new GetAccEWalletCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetServiceTime", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetServiceTime(out System.DateTime nDt) {
            // The service time comes back at index 1 and is deserialized into a DateTime according
            // to the out parameter's type in the signature.
            object[] results = this.Invoke("GetServiceTime", new object[0]);
            // The unboxing cast needs an exact DateTime at index 1, which matches what the
            // signature tells the serializer to produce.
            nDt = ((System.DateTime)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetServiceTime(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetServiceTime", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetServiceTime(System.IAsyncResult asyncResult, out System.DateTime nDt) {
            // Mirrors GetServiceTime's unpacking after EndInvoke completes the pending call.
            object[] results = this.EndInvoke(asyncResult);
            nDt = ((System.DateTime)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetServiceTimeAsync() {
            this.GetServiceTimeAsync(null);
        }
        
        /// <remarks/>
        public void GetServiceTimeAsync(object userState) {
            // Lazily builds and caches the callback that routes completion to
            // OnGetServiceTimeOperationCompleted.
            if ((this.GetServiceTimeOperationCompleted == null)) {
                this.GetServiceTimeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetServiceTimeOperationCompleted);
            }
            this.InvokeAsync("GetServiceTime", new object[0], this.GetServiceTimeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the framework arguments into GetServiceTimeCompletedEventArgs only when a
        /// handler is attached.
        /// </summary>
        private void OnGetServiceTimeOperationCompleted(object arg) {
            if ((this.GetServiceTimeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetServiceTimeCompleted(this, new GetServiceTimeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/InsetPreCard", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InsetPreCard(string sThirdID, string sAccName, string sPerCode, int nAreaNo, string thirdDepNo, string thirdClsNo, int lostdate, string sAccSex, string sMobileCode, string sEMail, string sPostCode, string sCertType, string sCertCode, string sArcClass, string sNation, string sPolity, string sDuty, string sTech, string sPost, string dtEnterTime, string dtBirthDay, out int nAccNum, out string sPwd, out int nDepNo, out int nClsNo) {
            // The twenty-one inputs are sent positionally, so the array order must match the
            // parameter order the service declares. Swapping two string fields such as sCertType
            // and sCertCode would still compile but would send wrong data. Both dates and the two
            // department and class codes go out as strings, while nAreaNo and lostdate go as
            // integers.
            object[] results = this.Invoke("InsetPreCard", new object[] {
                        sThirdID,
                        sAccName,
                        sPerCode,
                        nAreaNo,
                        thirdDepNo,
                        thirdClsNo,
                        lostdate,
                        sAccSex,
                        sMobileCode,
                        sEMail,
                        sPostCode,
                        sCertType,
                        sCertCode,
                        sArcClass,
                        sNation,
                        sPolity,
                        sDuty,
                        sTech,
                        sPost,
                        dtEnterTime,
                        dtBirthDay});
            // The response carries an account number, a password string and numeric department and
            // class numbers at indices 1 to 4, with the return string at index 0.
            nAccNum = ((int)(results[1]));
            sPwd = ((string)(results[2]));
            nDepNo = ((int)(results[3]));
            nClsNo = ((int)(results[4]));
            // All four out parameters are set before the return string is read, as the out rules
            // of C# require.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginInsetPreCard(string sThirdID, string sAccName, string sPerCode, int nAreaNo, string thirdDepNo, string thirdClsNo, int lostdate, string sAccSex, string sMobileCode, string sEMail, string sPostCode, string sCertType, string sCertCode, string sArcClass, string sNation, string sPolity, string sDuty, string sTech, string sPost, string dtEnterTime, string dtBirthDay, System.AsyncCallback callback, object asyncState) {
            // Begins the same twenty-one-field request without blocking. The account number,
            // password, department and class values are not available until the operation is ended
            // with EndInvoke on the returned IAsyncResult.
            return this.BeginInvoke("InsetPreCard", new object[] {
                        sThirdID,
                        sAccName,
                        sPerCode,
                        nAreaNo,
                        thirdDepNo,
                        thirdClsNo,
                        lostdate,
                        sAccSex,
                        sMobileCode,
                        sEMail,
                        sPostCode,
                        sCertType,
                        sCertCode,
                        sArcClass,
                        sNation,
                        sPolity,
                        sDuty,
                        sTech,
                        sPost,
                        dtEnterTime,
                        dtBirthDay}, callback, asyncState);
        }
    }
}
