/*
 * Wraps several card-related operations of a remote SOAP web service as client calls, and all but
 * InsetPreCard are offered three ways here: a blocking call, a Begin/End pair, and an event-based
 * Async call. Every path packs its arguments into an object array in declared parameter order and
 * hands it to the base SoapHttpClientProtocol under the operation's name. It reads the reply array
 * back with the string return at index 0 and any out values after it. The Async paths keep one
 * lazily created completion delegate per operation, which routes the finished call to that
 * operation's Completed event. An End call must be given the IAsyncResult returned by its matching
 * Begin call.
 */
namespace Ixdenex.MiddleWare.Service {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    
    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public string EndInsetPreCard(System.IAsyncResult asyncResult, out int nAccNum, out string sPwd, out int nDepNo, out int nClsNo) {
            // EndInvoke waits for the call begun with this IAsyncResult and rethrows any failure
            // from it. The reply holds the string return at index 0, then the four out values in
            // the order they are declared.
            object[] results = ((object[])(this.EndInvoke(asyncResult)));
            // Unboxing with (int) needs the slot to hold a boxed int, so a null or a different
            // type there throws InvalidCastException or NullReferenceException before any later
            // out value is set.
            nClsNo = ((int)(results[4]));
            nDepNo = ((int)(results[3]));
            // A string cast accepts null, so a missing value here yields a null sPwd rather than
            // an exception.
            sPwd = ((string)(results[2]));
            nAccNum = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void InsetPreCardAsync(string sThirdID, string sAccName, string sPerCode, int nAreaNo, string thirdDepNo, string thirdClsNo, int lostdate, string sAccSex, string sMobileCode, string sEMail, string sPostCode, string sCertType, string sCertCode, string sArcClass, string sNation, string sPolity, string sDuty, string sTech, string sPost, string dtEnterTime, string dtBirthDay) {
            // Passing null as userState gives the completed event no way to tell this call from
            // others started the same way; use the overload below to tag concurrent calls.
            this.InsetPreCardAsync(sThirdID, sAccName, sPerCode, nAreaNo, thirdDepNo, thirdClsNo, lostdate, sAccSex, sMobileCode, sEMail, sPostCode, sCertType, sCertCode, sArcClass, sNation, sPolity, sDuty, sTech, sPost, dtEnterTime, dtBirthDay, null);
        }
        
        /// <remarks/>
        public void InsetPreCardAsync(string sThirdID, string sAccName, string sPerCode, int nAreaNo, string thirdDepNo, string thirdClsNo, int lostdate, string sAccSex, string sMobileCode, string sEMail, string sPostCode, string sCertType, string sCertCode, string sArcClass, string sNation, string sPolity, string sDuty, string sTech, string sPost, string dtEnterTime, string dtBirthDay, object userState) {
            // The completion delegate is made on first use and stored in a field, so later calls
            // reuse it instead of allocating a new one each time.
            if ((this.InsetPreCardOperationCompleted == null)) {
                this.InsetPreCardOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInsetPreCardOperationCompleted);
            }
            // The 21 values are serialized by position, so they must stay in the same order as the
            // parameters. The name string must match the operation's method on this class, because
            // the base class looks up the message format by that name.
            this.InvokeAsync("InsetPreCard", new object[] {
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
                        dtBirthDay}, this.InsetPreCardOperationCompleted, userState);
        }
        
        /// <summary>
        /// InvokeAsync reports completion here through the SendOrPostCallback, posting it via the
        /// synchronization context captured when the call began.
        /// </summary>
        private void OnInsetPreCardOperationCompleted(object arg) {
            // With no subscriber the outcome is dropped silently, and that includes any error.
            if ((this.InsetPreCardCompleted != null)) {
                // The base class passes InvokeCompletedEventArgs as the argument, so this cast
                // recovers the results, error, cancel flag and user state.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The untyped results, error, cancellation flag and user state are passed
                // unchanged into the operation-specific event args.
                this.InsetPreCardCompleted(this, new InsetPreCardCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/CheckEquipCard", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle= System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string CheckEquipCard(int nStaCode, int nOptNum, int nAccNum, long nCardNo, string sAppSerialID, int nCardCode, short nCardType, decimal dMonOpen) {
            // Blocks while the eight values go out as one SOAP request, carrying the header taken
            // from the SecurityHeaderValue member. A SOAP fault surfaces as an exception rather
            // than as the returned string.
            object[] results = this.Invoke("CheckEquipCard", new object[] {
                        nStaCode,
                        nOptNum,
                        nAccNum,
                        nCardNo,
                        sAppSerialID,
                        nCardCode,
                        nCardType,
                        dMonOpen});
            // With no out parameters the reply holds only the return value, at index 0.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCheckEquipCard(int nStaCode, int nOptNum, int nAccNum, long nCardNo, string sAppSerialID, int nCardCode, short nCardType, decimal dMonOpen, System.AsyncCallback callback, object asyncState) {
            // Starts the same request without blocking and returns at once. The callback and
            // asyncState pass through to the base class, and the result is collected by handing
            // the returned IAsyncResult to EndCheckEquipCard.
            return this.BeginInvoke("CheckEquipCard", new object[] {
                        nStaCode,
                        nOptNum,
                        nAccNum,
                        nCardNo,
                        sAppSerialID,
                        nCardCode,
                        nCardType,
                        dMonOpen}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndCheckEquipCard(System.IAsyncResult asyncResult) {
            // Blocks if the call is still running, and rethrows here any error the call raised.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CheckEquipCardAsync(int nStaCode, int nOptNum, int nAccNum, long nCardNo, string sAppSerialID, int nCardCode, short nCardType, decimal dMonOpen) {
            // Forwards with a null userState to the overload that does the work.
            this.CheckEquipCardAsync(nStaCode, nOptNum, nAccNum, nCardNo, sAppSerialID, nCardCode, nCardType, dMonOpen, null);
        }
        
        /// <remarks/>
        public void CheckEquipCardAsync(int nStaCode, int nOptNum, int nAccNum, long nCardNo, string sAppSerialID, int nCardCode, short nCardType, decimal dMonOpen, object userState) {
            // The delegate is created once and reused. It lives in a field of its own, separate
            // from the other operations, so completions do not cross between events.
            if ((this.CheckEquipCardOperationCompleted == null)) {
                this.CheckEquipCardOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckEquipCardOperationCompleted);
            }
            // Argument order must match CheckEquipCard's parameter list, because the values are
            // placed into the request by position.
            this.InvokeAsync("CheckEquipCard", new object[] {
                        nStaCode,
                        nOptNum,
                        nAccNum,
                        nCardNo,
                        sAppSerialID,
                        nCardCode,
                        nCardType,
                        dMonOpen}, this.CheckEquipCardOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises CheckEquipCardCompleted only when a handler is attached; otherwise the outcome is
        /// dropped.
        /// </summary>
        private void OnCheckEquipCardOperationCompleted(object arg) {
            if ((this.CheckEquipCardCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The untyped completion data is rewrapped in this operation's own event args
                // before the event fires.
                this.CheckEquipCardCompleted(this, new CheckEquipCardCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/EquipCard", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle= System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string EquipCard(int nStaCode, int nOptNum, int nAccNum, long nCardNo, string sAppSerialID, int nCardCode, short nCardType, decimal dMonOpen, bool bBatchOpen) {
            // The request has the same shape as CheckEquipCard, with bBatchOpen appended as a
            // ninth value. Inserting it anywhere else would shift every later value in the
            // request.
            object[] results = this.Invoke("EquipCard", new object[] {
                        nStaCode,
                        nOptNum,
                        nAccNum,
                        nCardNo,
                        sAppSerialID,
                        nCardCode,
                        nCardType,
                        dMonOpen,
                        bBatchOpen});
            // Only index 0 is read, because this operation has no out values.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginEquipCard(int nStaCode, int nOptNum, int nAccNum, long nCardNo, string sAppSerialID, int nCardCode, short nCardType, decimal dMonOpen, bool bBatchOpen, System.AsyncCallback callback, object asyncState) {
            // Non-blocking form of EquipCard; call EndEquipCard with the returned IAsyncResult to
            // get the string result or the error.
            return this.BeginInvoke("EquipCard", new object[] {
                        nStaCode,
                        nOptNum,
                        nAccNum,
                        nCardNo,
                        sAppSerialID,
                        nCardCode,
                        nCardType,
                        dMonOpen,
                        bBatchOpen}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndEquipCard(System.IAsyncResult asyncResult) {
            // Waits until the call is done and rethrows its failure, if any.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void EquipCardAsync(int nStaCode, int nOptNum, int nAccNum, long nCardNo, string sAppSerialID, int nCardCode, short nCardType, decimal dMonOpen, bool bBatchOpen) {
            // Forwards with a null userState, so handlers cannot distinguish overlapping calls
            // made through this overload.
            this.EquipCardAsync(nStaCode, nOptNum, nAccNum, nCardNo, sAppSerialID, nCardCode, nCardType, dMonOpen, bBatchOpen, null);
        }
        
        /// <remarks/>
        public void EquipCardAsync(int nStaCode, int nOptNum, int nAccNum, long nCardNo, string sAppSerialID, int nCardCode, short nCardType, decimal dMonOpen, bool bBatchOpen, object userState) {
            // First call creates the EquipCard completion delegate; later calls reuse it.
            if ((this.EquipCardOperationCompleted == null)) {
                this.EquipCardOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEquipCardOperationCompleted);
            }
            // Nine values, with bBatchOpen last, in the same order as the parameters.
            this.InvokeAsync("EquipCard", new object[] {
                        nStaCode,
                        nOptNum,
                        nAccNum,
                        nCardNo,
                        sAppSerialID,
                        nCardCode,
                        nCardType,
                        dMonOpen,
                        bBatchOpen}, this.EquipCardOperationCompleted, userState);
        }
        
        /// <summary>
        /// Fires EquipCardCompleted only if someone subscribed; the result and any error are
        /// otherwise discarded.
        /// </summary>
        private void OnEquipCardOperationCompleted(object arg) {
            if ((this.EquipCardCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EquipCardCompleted(this, new EquipCardCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetClsData", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle= System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string GetClsData(int areaNum, out string Data) {
            // The single argument areaNum travels in a one-element array. The reply has two slots:
            // the return string and the Data out value.
            object[] results = this.Invoke("GetClsData", new object[] {
                        areaNum});
            // Data comes from index 1, the first slot after the return value. A null there sets
            // Data to null without error, since the string cast allows null.
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetClsData(int areaNum, System.AsyncCallback callback, object asyncState) {
            // The Begin form takes only areaNum, because the Data out value appears only when
            // EndGetClsData is called.
            return this.BeginInvoke("GetClsData", new object[] {
                        areaNum}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetClsData(System.IAsyncResult asyncResult, out string Data) {
            // Unpacks the reply the same way as the blocking GetClsData: index 0 is the return and
            // index 1 is Data.
            object[] results = this.EndInvoke(asyncResult);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetClsDataAsync(int areaNum) {
            // Forwards with a null userState.
            this.GetClsDataAsync(areaNum, null);
        }
        
        /// <remarks/>
        public void GetClsDataAsync(int areaNum, object userState) {
            // The GetClsData completion delegate is created lazily and kept for later calls.
            if ((this.GetClsDataOperationCompleted == null)) {
                this.GetClsDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetClsDataOperationCompleted);
            }
            // The one-element argument array again; the results reach handlers through
            // GetClsDataCompleted.
            this.InvokeAsync("GetClsData", new object[] {
                        areaNum}, this.GetClsDataOperationCompleted, userState);
        }
        
        /// <summary>
        /// Fires GetClsDataCompleted only when it has subscribers.
        /// </summary>
        private void OnGetClsDataOperationCompleted(object arg) {
            if ((this.GetClsDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetClsDataCompleted(this, new GetClsDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetCardCode", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle= System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string GetCardCode(long CardNo, out string CardCode) {
            // Sends CardNo as a long and expects a two-slot reply, with the return string at 0 and
            // the string CardCode at 1.
            object[] results = this.Invoke("GetCardCode", new object[] {
                        CardNo});
            // CardCode is read before the return value; a null slot gives a null CardCode rather
            // than an exception.
            CardCode = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetCardCode(long CardNo, System.AsyncCallback callback, object asyncState) {
            // The out value CardCode is not available here and comes back from EndGetCardCode.
            return this.BeginInvoke("GetCardCode", new object[] {
                        CardNo}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetCardCode(System.IAsyncResult asyncResult, out string CardCode) {
            // Waits for the call and rethrows any error, then reads CardCode from index 1 and the
            // return from index 0.
            object[] results = this.EndInvoke(asyncResult);
            CardCode = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetCardCodeAsync(long CardNo) {
            // Forwards with a null userState.
            this.GetCardCodeAsync(CardNo, null);
        }
        
        /// <remarks/>
        public void GetCardCodeAsync(long CardNo, object userState) {
            // Creates the GetCardCode completion delegate on first use.
            if ((this.GetCardCodeOperationCompleted == null)) {
                this.GetCardCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCardCodeOperationCompleted);
            }
            // Starts the call without blocking; the outcome is delivered later through
            // OnGetCardCodeOperationCompleted.
            this.InvokeAsync("GetCardCode", new object[] {
                        CardNo}, this.GetCardCodeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Fires GetCardCodeCompleted only when a handler is attached.
        /// </summary>
        private void OnGetCardCodeOperationCompleted(object arg) {
            if ((this.GetCardCodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCardCodeCompleted(this, new GetCardCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetDbCardMoney", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle= System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string GetDbCardMoney(string sIDNo, int nIDType, int nEWalletNum, out decimal DbMoney) {
            // Sends three values in the order sIDNo, nIDType, nEWalletNum. Reply index 0 is the
            // return string and index 1 is the DbMoney amount.
            object[] results = this.Invoke("GetDbCardMoney", new object[] {
                        sIDNo,
                        nIDType,
                        nEWalletNum});
            // Unboxing to decimal needs a boxed decimal in slot 1; a null there throws, unlike the
            // string casts used for the other out values.
            DbMoney = ((decimal)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDbCardMoney(string sIDNo, int nIDType, int nEWalletNum, System.AsyncCallback callback, object asyncState) {
            // The Begin form sends the same three values; DbMoney is only produced by
            // EndGetDbCardMoney.
            return this.BeginInvoke("GetDbCardMoney", new object[] {
                        sIDNo,
                        nIDType,
                        nEWalletNum}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetDbCardMoney(System.IAsyncResult asyncResult, out decimal DbMoney) {
            // Waits for the call and rethrows any error raised by it.
            object[] results = this.EndInvoke(asyncResult);
            // Same decimal unboxing as the blocking form, so a null amount in the reply throws
            // here.
            DbMoney = ((decimal)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetDbCardMoneyAsync(string sIDNo, int nIDType, int nEWalletNum) {
            // Forwards with a null userState.
            this.GetDbCardMoneyAsync(sIDNo, nIDType, nEWalletNum, null);
        }
        
        /// <remarks/>
        public void GetDbCardMoneyAsync(string sIDNo, int nIDType, int nEWalletNum, object userState) {
            // The GetDbCardMoney completion delegate is built once and then reused.
            if ((this.GetDbCardMoneyOperationCompleted == null)) {
                this.GetDbCardMoneyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDbCardMoneyOperationCompleted);
            }
            // The three values are sent in parameter order; completion is routed to
            // OnGetDbCardMoneyOperationCompleted.
            this.InvokeAsync("GetDbCardMoney", new object[] {
                        sIDNo,
                        nIDType,
                        nEWalletNum}, this.GetDbCardMoneyOperationCompleted, userState);
        }
        
        /// <summary>
        /// Fires GetDbCardMoneyCompleted only if subscribed; otherwise the amount and any error are
        /// dropped.
        /// </summary>
        private void OnGetDbCardMoneyOperationCompleted(object arg) {
            if ((this.GetDbCardMoneyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDbCardMoneyCompleted(this, new GetDbCardMoneyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
