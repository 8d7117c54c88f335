/*
 * Calls a set of remote card, wallet and area operations over SOAP, each offered in three calling
 * styles that share one wire contract. Each operation's synchronous method carries the SOAP
 * action, the namespaces and the header attribute. The Begin/End pair and the Async overloads pass
 * the same method-name string to the base class, which looks up that method's metadata, so the
 * name strings and argument order must match the synchronous signature. Replies arrive as an
 * object array: slot 0 is the string return value, and later slots fill the out parameters in
 * declaration order. Event-based calls create one completion callback per operation on first use,
 * and that callback raises the operation's Completed event.
 */
namespace Ixdenex.MiddleWare.Service {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/UpLoadNonDealPaymentBooks", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpLoadNonDealPaymentBooks(int iOptType, int iStationCode, int iOptNum, long iAccNum, int iAccIDFlag, int iWalletNum, decimal dMonDeal, decimal dWalletMoney, int iWalletSID, int iSubsidySID, string sRemark) {
            // Invoke blocks until the reply arrives or an exception is thrown. Values are
            // serialized by position against this method's parameter list, so the array must list
            // all eleven arguments in exactly the signature's order; swapping two ints would still
            // compile but would send them under the wrong element names. The header is taken from
            // the member named in the SoapHeader attribute at call time.
            object[] results = this.Invoke("UpLoadNonDealPaymentBooks", new object[] {
                        iOptType,
                        iStationCode,
                        iOptNum,
                        iAccNum,
                        iAccIDFlag,
                        iWalletNum,
                        dMonDeal,
                        dWalletMoney,
                        iWalletSID,
                        iSubsidySID,
                        sRemark});
            // With no out parameters, only slot 0 is read; the cast fails if the reply's first
            // element is not a string.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUpLoadNonDealPaymentBooks(int iOptType, int iStationCode, int iOptNum, long iAccNum, int iAccIDFlag, int iWalletNum, decimal dMonDeal, decimal dWalletMoney, int iWalletSID, int iSubsidySID, string sRemark, System.AsyncCallback callback, object asyncState) {
            // Returns at once; the callback runs when the reply arrives. The caller must pass the
            // returned IAsyncResult to EndUpLoadNonDealPaymentBooks to get the value. The string
            // "UpLoadNonDealPaymentBooks" selects the synchronous method's metadata, so renaming
            // that method without updating this string breaks the call.
            return this.BeginInvoke("UpLoadNonDealPaymentBooks", new object[] {
                        iOptType,
                        iStationCode,
                        iOptNum,
                        iAccNum,
                        iAccIDFlag,
                        iWalletNum,
                        dMonDeal,
                        dWalletMoney,
                        iWalletSID,
                        iSubsidySID,
                        sRemark}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndUpLoadNonDealPaymentBooks(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the call is still running and rethrows any error the call
            // produced, so failures surface here rather than in Begin.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <remarks/>
        public void UpLoadNonDealPaymentBooksAsync(int iOptType, int iStationCode, int iOptNum, long iAccNum, int iAccIDFlag, int iWalletNum, decimal dMonDeal, decimal dWalletMoney, int iWalletSID, int iSubsidySID, string sRemark) {
            // Passes null as user state, so handlers of the Completed event receive no
            // caller-supplied token for this call.
            this.UpLoadNonDealPaymentBooksAsync(iOptType, iStationCode, iOptNum, iAccNum, iAccIDFlag, iWalletNum, dMonDeal, dWalletMoney, iWalletSID, iSubsidySID, sRemark, null);
        }
        
        /// <remarks/>
        public void UpLoadNonDealPaymentBooksAsync(int iOptType, int iStationCode, int iOptNum, long iAccNum, int iAccIDFlag, int iWalletNum, decimal dMonDeal, decimal dWalletMoney, int iWalletSID, int iSubsidySID, string sRemark, object userState) {
            // The delegate is built on the first event-based call and reused for every later one,
            // so each call of this operation shares one completion path.
            if ((this.UpLoadNonDealPaymentBooksOperationCompleted == null)) {
                this.UpLoadNonDealPaymentBooksOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpLoadNonDealPaymentBooksOperationCompleted);
            }
            // InvokeAsync returns immediately. The completion callback is posted through the
            // synchronization context that is current when the call starts, so in a UI application
            // the Completed event is raised on that UI thread.
            this.InvokeAsync("UpLoadNonDealPaymentBooks", new object[] {
                        iOptType,
                        iStationCode,
                        iOptNum,
                        iAccNum,
                        iAccIDFlag,
                        iWalletNum,
                        dMonDeal,
                        dWalletMoney,
                        iWalletSID,
                        iSubsidySID,
                        sRemark}, this.UpLoadNonDealPaymentBooksOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the base class's InvokeCompletedEventArgs. If nothing is subscribed to
        /// UpLoadNonDealPaymentBooksCompleted, the result, and any error it carries, is discarded
        /// without notice.
        /// </summary>
        private void OnUpLoadNonDealPaymentBooksOperationCompleted(object arg) {
            if ((this.UpLoadNonDealPaymentBooksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are forwarded unchanged, so subscribers
                // must check Error and Cancelled before using the result.
                this.UpLoadNonDealPaymentBooksCompleted(this, new UpLoadNonDealPaymentBooksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/RecallCard", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RecallCard(int nStaCode, int nOptNum, string sIDNo, int nIDType, string iSubsidySID, string iAccSID, string dMoney, out decimal dMoneyOut) {
            // Seven inputs are sent in signature order. The amount goes out as a string, while the
            // reply's amount comes back typed as decimal.
            object[] results = this.Invoke("RecallCard", new object[] {
                        nStaCode,
                        nOptNum,
                        sIDNo,
                        nIDType,
                        iSubsidySID,
                        iAccSID,
                        dMoney});
            // Slot 1 holds the single out value. For a reply carrying "ok" and 12.50, results is
            // {"ok", 12.50m}, so dMoneyOut becomes 12.50 and the method returns "ok". The unboxing
            // cast requires a non-null decimal in that slot.
            dMoneyOut = ((decimal)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRecallCard(int nStaCode, int nOptNum, string sIDNo, int nIDType, string iSubsidySID, string iAccSID, string dMoney, System.AsyncCallback callback, object asyncState) {
            // Sends the same seven arguments in the same order as RecallCard; the out amount is
            // not available until EndRecallCard.
            return this.BeginInvoke("RecallCard", new object[] {
                        nStaCode,
                        nOptNum,
                        sIDNo,
                        nIDType,
                        iSubsidySID,
                        iAccSID,
                        dMoney}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndRecallCard(System.IAsyncResult asyncResult, out decimal dMoneyOut) {
            // The out amount can only be recovered here, which is why this End method, unlike the
            // Begin method, declares the out parameter.
            object[] results = this.EndInvoke(asyncResult);
            // Uses the same slot layout as the synchronous call: index 1 for the amount, index 0
            // for the returned string.
            dMoneyOut = ((decimal)(results[1]));
            return ((string)(results[0]));
        }

        /// <remarks/>
        public void RecallCardAsync(int nStaCode, int nOptNum, string sIDNo, int nIDType, string iSubsidySID, string iAccSID, string dMoney) {
            // Convenience overload that forwards with a null user state.
            this.RecallCardAsync(nStaCode, nOptNum, sIDNo, nIDType, iSubsidySID, iAccSID, dMoney, null);
        }
        
        /// <remarks/>
        public void RecallCardAsync(int nStaCode, int nOptNum, string sIDNo, int nIDType, string iSubsidySID, string iAccSID, string dMoney, object userState) {
            // Created once and reused; every RecallCardAsync call completes through
            // OnRecallCardOperationCompleted.
            if ((this.RecallCardOperationCompleted == null)) {
                this.RecallCardOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRecallCardOperationCompleted);
            }
            // The out amount is not returned here. It reaches subscribers only through the Results
            // array carried to the Completed event.
            this.InvokeAsync("RecallCard", new object[] {
                        nStaCode,
                        nOptNum,
                        sIDNo,
                        nIDType,
                        iSubsidySID,
                        iAccSID,
                        dMoney}, this.RecallCardOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs on the posted context after the call ends. Without a RecallCardCompleted
        /// subscriber, both the string result and the amount are lost.
        /// </summary>
        private void OnRecallCardOperationCompleted(object arg) {
            if ((this.RecallCardCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The whole Results array is handed to the event-args object, so both slot 0 and
                // slot 1 travel to the handler.
                this.RecallCardCompleted(this, new RecallCardCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/RecallNoCard", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RecallNoCard(int nStaCode, int nOptNum, string sIDNo, int nIDType) {
            // Only four inputs; the same station, operator and identity values RecallCard takes,
            // without the subsidy, account and amount fields.
            object[] results = this.Invoke("RecallNoCard", new object[] {
                        nStaCode,
                        nOptNum,
                        sIDNo,
                        nIDType});
            // No out parameters, so only the returned string in slot 0 is read.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRecallNoCard(int nStaCode, int nOptNum, string sIDNo, int nIDType, System.AsyncCallback callback, object asyncState) {
            // Argument order must stay identical to RecallNoCard, because the base class
            // serializes these values by position.
            return this.BeginInvoke("RecallNoCard", new object[] {
                        nStaCode,
                        nOptNum,
                        sIDNo,
                        nIDType}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndRecallNoCard(System.IAsyncResult asyncResult) {
            // Blocks until completion if needed and rethrows the call's error.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <remarks/>
        public void RecallNoCardAsync(int nStaCode, int nOptNum, string sIDNo, int nIDType) {
            // Forwards with a null user state.
            this.RecallNoCardAsync(nStaCode, nOptNum, sIDNo, nIDType, null);
        }
        
        /// <remarks/>
        public void RecallNoCardAsync(int nStaCode, int nOptNum, string sIDNo, int nIDType, object userState) {
            // Lazily builds the shared completion delegate for this operation.
            if ((this.RecallNoCardOperationCompleted == null)) {
                this.RecallNoCardOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRecallNoCardOperationCompleted);
            }
            // Returns immediately; the result is delivered only through RecallNoCardCompleted.
            this.InvokeAsync("RecallNoCard", new object[] {
                        nStaCode,
                        nOptNum,
                        sIDNo,
                        nIDType}, this.RecallNoCardOperationCompleted, userState);
        }
        
        /// <summary>
        /// Drops the result when no handler is attached.
        /// </summary>
        private void OnRecallNoCardOperationCompleted(object arg) {
            if ((this.RecallNoCardCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RecallNoCardCompleted(this, new RecallNoCardCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/FixCard", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string FixCard(int nStaCode, int nOptNum, string sIDNo, int nIDType, long nCardNo, string nFixWallet, out string dataInfo, out string WalletData) {
            // nCardNo is a long and nFixWallet a string. Each value's boxed type follows its
            // parameter's declared type, which is what the serializer expects for that position.
            object[] results = this.Invoke("FixCard", new object[] {
                        nStaCode,
                        nOptNum,
                        sIDNo,
                        nIDType,
                        nCardNo,
                        nFixWallet});
            // Two out values follow the return: slot 1 fills dataInfo and slot 2 fills WalletData.
            // Both are assigned before the return value is read.
            dataInfo = ((string)(results[1]));
            WalletData = ((string)(results[2]));
            // For a reply array {"r", "d", "w"}, the method returns "r" with dataInfo "d" and
            // WalletData "w".
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginFixCard(int nStaCode, int nOptNum, string sIDNo, int nIDType, long nCardNo, string nFixWallet, System.AsyncCallback callback, object asyncState) {
            // Sends the six FixCard inputs; both out strings are collected later by EndFixCard.
            return this.BeginInvoke("FixCard", new object[] {
                        nStaCode,
                        nOptNum,
                        sIDNo,
                        nIDType,
                        nCardNo,
                        nFixWallet}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndFixCard(System.IAsyncResult asyncResult, out string dataInfo, out string WalletData) {
            // Rethrows the call's error before any out value is assigned, so the out parameters
            // carry no result when this throws.
            object[] results = this.EndInvoke(asyncResult);
            // Uses the same slot mapping as FixCard; the two methods must be changed together if
            // the reply layout changes.
            dataInfo = ((string)(results[1]));
            WalletData = ((string)(results[2]));
            return ((string)(results[0]));
        }

        /// <remarks/>
        public void FixCardAsync(int nStaCode, int nOptNum, string sIDNo, int nIDType, long nCardNo, string nFixWallet) {
            // Forwards with a null user state.
            this.FixCardAsync(nStaCode, nOptNum, sIDNo, nIDType, nCardNo, nFixWallet, null);
        }
        
        /// <remarks/>
        public void FixCardAsync(int nStaCode, int nOptNum, string sIDNo, int nIDType, long nCardNo, string nFixWallet, object userState) {
            // Builds the FixCard completion delegate once and reuses it for every later call.
            if ((this.FixCardOperationCompleted == null)) {
                this.FixCardOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFixCardOperationCompleted);
            }
            // The two out strings reach subscribers only inside the Results array passed to
            // FixCardCompleted.
            this.InvokeAsync("FixCard", new object[] {
                        nStaCode,
                        nOptNum,
                        sIDNo,
                        nIDType,
                        nCardNo,
                        nFixWallet}, this.FixCardOperationCompleted, userState);
        }
        
        /// <summary>
        /// Casts arg to InvokeCompletedEventArgs only when a handler exists; otherwise the reply is
        /// ignored.
        /// </summary>
        private void OnFixCardOperationCompleted(object arg) {
            if ((this.FixCardCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.FixCardCompleted(this, new FixCardCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/ChangeCard", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ChangeCard(int nStaCode, int nOptNum, string sIDNo, int nIDType, int nCardType, long nCardNo, out string dataInfo, out string WalletData) {
            // The fifth element is nCardType, an int, and the sixth is nCardNo, a long. Their
            // order differs from FixCard's, which puts the card number before a wallet string.
            object[] results = this.Invoke("ChangeCard", new object[] {
                        nStaCode,
                        nOptNum,
                        sIDNo,
                        nIDType,
                        nCardType,
                        nCardNo});
            // Same reply shape as FixCard: two out strings in slots 1 and 2 after the return
            // string.
            dataInfo = ((string)(results[1]));
            WalletData = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginChangeCard(int nStaCode, int nOptNum, string sIDNo, int nIDType, int nCardType, long nCardNo, System.AsyncCallback callback, object asyncState) {
            // Positional argument list identical to ChangeCard's signature.
            return this.BeginInvoke("ChangeCard", new object[] {
                        nStaCode,
                        nOptNum,
                        sIDNo,
                        nIDType,
                        nCardType,
                        nCardNo}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndChangeCard(System.IAsyncResult asyncResult, out string dataInfo, out string WalletData) {
            // Waits for completion and rethrows any failure before reading slots.
            object[] results = this.EndInvoke(asyncResult);
            // dataInfo comes from slot 1 and WalletData from slot 2, matching the synchronous
            // method.
            dataInfo = ((string)(results[1]));
            WalletData = ((string)(results[2]));
            return ((string)(results[0]));
        }

        /// <remarks/>
        public void ChangeCardAsync(int nStaCode, int nOptNum, string sIDNo, int nIDType, int nCardType, long nCardNo) {
            // Forwards with a null user state.
            this.ChangeCardAsync(nStaCode, nOptNum, sIDNo, nIDType, nCardType, nCardNo, null);
        }
        
        /// <remarks/>
        public void ChangeCardAsync(int nStaCode, int nOptNum, string sIDNo, int nIDType, int nCardType, long nCardNo, object userState) {
            // Lazily creates the ChangeCard completion delegate shared by all calls.
            if ((this.ChangeCardOperationCompleted == null)) {
                this.ChangeCardOperationCompleted = new System.Threading.SendOrPostCallback(this.OnChangeCardOperationCompleted);
            }
            // Asynchronous send; the outcome arrives only through ChangeCardCompleted.
            this.InvokeAsync("ChangeCard", new object[] {
                        nStaCode,
                        nOptNum,
                        sIDNo,
                        nIDType,
                        nCardType,
                        nCardNo}, this.ChangeCardOperationCompleted, userState);
        }
        
        /// <summary>
        /// Does nothing when no handler is subscribed to ChangeCardCompleted.
        /// </summary>
        private void OnChangeCardOperationCompleted(object arg) {
            if ((this.ChangeCardCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ChangeCardCompleted(this, new ChangeCardCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetAreaInfo", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAreaInfo(out string Data) {
            // Takes no inputs, so an empty array is sent. The security header from the attribute
            // is still attached to the request.
            object[] results = this.Invoke("GetAreaInfo", new object[0]);
            // The single out value, Data, sits in slot 1 after the returned string in slot 0.
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetAreaInfo(System.AsyncCallback callback, object asyncState) {
            // Begins the parameterless call; EndGetAreaInfo must be called with the returned
            // IAsyncResult to obtain Data.
            return this.BeginInvoke("GetAreaInfo", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetAreaInfo(System.IAsyncResult asyncResult, out string Data) {
            // Blocks if needed and rethrows any error from the call.
            object[] results = this.EndInvoke(asyncResult);
            // Same mapping as GetAreaInfo: slot 1 becomes Data and slot 0 is returned.
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }

        /// <remarks/>
        public void GetAreaInfoAsync() {
            // Forwards to the overload that takes a user state, passing null, so Completed
            // handlers receive no caller token.
            this.GetAreaInfoAsync(null);
        }
    }
}
