#pragma warning disable 1591

namespace Ixdenex.MiddleWare.Service {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public string EndGetPlateInfo(System.IAsyncResult asyncResult, out string Data, out int reVersion) {
            // EndInvoke blocks until the call started with BeginInvoke finishes. If the call
            // failed, it throws that failure here instead of returning results, so an exception
            // from an End method belongs to the remote call.
            object[] results = this.EndInvoke(asyncResult);
            // Slots after 0 follow the order of the out parameters. For a reply of {"r", "d", 5},
            // Data becomes "d", reVersion becomes 5, and "r" is returned. The casts unbox, so a
            // slot holding any other type throws InvalidCastException.
            Data = ((string)(results[1]));
            reVersion = ((int)(results[2]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetPlateInfoAsync(int PlatVersion) {
            // A null user state means the caller cannot tell this call's completion apart from
            // others by state.
            this.GetPlateInfoAsync(PlatVersion, null);
        }
        
        /// <remarks/>
        public void GetPlateInfoAsync(int PlatVersion, object userState) {
            // The callback delegate is built on the first call and then reused by every later
            // GetPlateInfoAsync call on this instance.
            if ((this.GetPlateInfoOperationCompleted == null)) {
                this.GetPlateInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPlateInfoOperationCompleted);
            }
            // The name string must match the synchronous method's name, because the base class
            // reads that method's SOAP attributes to build the message. Completion is posted back
            // through the callback with the captured synchronization context. A non-null userState
            // must differ from the state of any call still pending.
            this.InvokeAsync("GetPlateInfo", new object[] {
                        PlatVersion}, this.GetPlateInfoOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs on the context captured when InvokeAsync started, and adapts the base class's
        /// completion data to the operation-specific event arguments.
        /// </summary>
        private void OnGetPlateInfoOperationCompleted(object arg) {
            // With no subscriber the reply, and any error it carries, is silently dropped.
            if ((this.GetPlateInfoCompleted != null)) {
                // The argument is always the InvokeCompletedEventArgs built by the base class. Its
                // Results, Error, Cancelled and UserState pass straight through to the typed event
                // arguments.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPlateInfoCompleted(this, new GetPlateInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://cardservice.example/PaymentAPeriod", RequestNamespace="http://cardservice.example/", ResponseNamespace="http://cardservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string PaymentAPeriod(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime, int nPeriodNum, out uint nStaSID) {
            // The nine values are sent as wrapped literal elements in declaration order, with the
            // header named by SoapHeaderAttribute taken from the SecurityHeaderValue member. The
            // thread blocks until the reply arrives or the call throws.
            object[] results = this.Invoke("PaymentAPeriod", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal,
                        sDealTime,
                        nPeriodNum});
            // nStaSID is the only out parameter, so it sits in slot 1. It must be a boxed uint for
            // the unboxing cast to succeed.
            nStaSID = ((uint)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginPaymentAPeriod(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime, int nPeriodNum, System.AsyncCallback callback, object asyncState) {
            // Uses the same operation name, and so the same attributes and parameter order, as
            // PaymentAPeriod. The returned IAsyncResult must be passed to EndPaymentAPeriod to
            // collect nStaSID and the return value.
            return this.BeginInvoke("PaymentAPeriod", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal,
                        sDealTime,
                        nPeriodNum}, callback, asyncState);
        }

        /// <remarks/>
        public string EndPaymentAPeriod(System.IAsyncResult asyncResult, out uint nStaSID) {
            // Unpacks the reply exactly as the synchronous PaymentAPeriod does: slot 0 is returned
            // and slot 1 becomes nStaSID.
            object[] results = this.EndInvoke(asyncResult);
            nStaSID = ((uint)(results[1]));
            return ((string)(results[0]));
        }

        /// <remarks/>
        public void PaymentAPeriodAsync(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime, int nPeriodNum) {
            // Forwards to the overload below with a null user state.
            this.PaymentAPeriodAsync(sIDNo, nIDType, nStaNum, nOptNum, nDealerNum, nEWalletNum, nMonDeal, sDealTime, nPeriodNum, null);
        }
        
        /// <remarks/>
        public void PaymentAPeriodAsync(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime, int nPeriodNum, object userState) {
            // Caches the completion delegate so repeated PaymentAPeriodAsync calls do not allocate
            // a new one each time.
            if ((this.PaymentAPeriodOperationCompleted == null)) {
                this.PaymentAPeriodOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPaymentAPeriodOperationCompleted);
            }
            // The argument order here must stay identical to PaymentAPeriod's parameter list,
            // since the serializer maps array positions onto that method's parameters.
            this.InvokeAsync("PaymentAPeriod", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal,
                        sDealTime,
                        nPeriodNum}, this.PaymentAPeriodOperationCompleted, userState);
        }
        
        /// <summary>
        /// Turns the base class's completion data into PaymentAPeriodCompletedEventArgs and raises
        /// PaymentAPeriodCompleted. Nothing happens if no handler is attached.
        /// </summary>
        private void OnPaymentAPeriodOperationCompleted(object arg) {
            if ((this.PaymentAPeriodCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PaymentAPeriodCompleted(this, new PaymentAPeriodCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://cardservice.example/PaymentBPeriod", RequestNamespace="http://cardservice.example/", ResponseNamespace="http://cardservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string PaymentBPeriod(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime, int nPeriodNum, string sCheckLimit, out uint nStaSID) {
            // Sends the same nine values as PaymentAPeriod plus sCheckLimit in tenth position,
            // under the PaymentBPeriod SOAP action with the same security header.
            object[] results = this.Invoke("PaymentBPeriod", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal,
                        sDealTime,
                        nPeriodNum,
                        sCheckLimit});
            // As with PaymentAPeriod, slot 1 carries nStaSID as a uint and slot 0 the string
            // result.
            nStaSID = ((uint)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginPaymentBPeriod(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime, int nPeriodNum, string sCheckLimit, System.AsyncCallback callback, object asyncState) {
            // Starts the call without blocking. The callback fires when it finishes, and
            // EndPaymentBPeriod must then be called with the returned IAsyncResult to read the
            // results or see the error.
            return this.BeginInvoke("PaymentBPeriod", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal,
                        sDealTime,
                        nPeriodNum,
                        sCheckLimit}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndPaymentBPeriod(System.IAsyncResult asyncResult, out uint nStaSID) {
            // Rethrows any failure of the call. Otherwise it splits the reply into the returned
            // string and nStaSID.
            object[] results = this.EndInvoke(asyncResult);
            nStaSID = ((uint)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void PaymentBPeriodAsync(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime, int nPeriodNum, string sCheckLimit) {
            // Forwards all ten values with a null user state.
            this.PaymentBPeriodAsync(sIDNo, nIDType, nStaNum, nOptNum, nDealerNum, nEWalletNum, nMonDeal, sDealTime, nPeriodNum, sCheckLimit, null);
        }
        
        /// <remarks/>
        public void PaymentBPeriodAsync(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime, int nPeriodNum, string sCheckLimit, object userState) {
            // The delegate is created once per instance and then shared by all PaymentBPeriodAsync
            // calls.
            if ((this.PaymentBPeriodOperationCompleted == null)) {
                this.PaymentBPeriodOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPaymentBPeriodOperationCompleted);
            }
            // sCheckLimit stays last in the array to match its position in PaymentBPeriod's
            // parameter list.
            this.InvokeAsync("PaymentBPeriod", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal,
                        sDealTime,
                        nPeriodNum,
                        sCheckLimit}, this.PaymentBPeriodOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raised on the captured context. If PaymentBPeriodCompleted has no handler, the finished
        /// call's results are discarded.
        /// </summary>
        private void OnPaymentBPeriodOperationCompleted(object arg) {
            if ((this.PaymentBPeriodCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PaymentBPeriodCompleted(this, new PaymentBPeriodCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://cardservice.example/ThirdPayCheckUserId", RequestNamespace="http://cardservice.example/", ResponseNamespace="http://cardservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string ThirdPayCheckUserId(int nOpenId, int nOptType, string sAccNum, int nAccIDFlag, int nEWalletNum, decimal dMonTrans, string sDealerNum, string sDealtime, out string Data) {
            // dMonTrans is passed as a decimal, while sDealerNum and sDealtime go as strings, in
            // the order shown. The reply's slot 1 carries the Data out value.
            object[] results = this.Invoke("ThirdPayCheckUserId", new object[] {
                        nOpenId,
                        nOptType,
                        sAccNum,
                        nAccIDFlag,
                        nEWalletNum,
                        dMonTrans,
                        sDealerNum,
                        sDealtime});
            // A null or absent Data element arrives as a null string rather than throwing, because
            // the cast of null to string succeeds.
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginThirdPayCheckUserId(int nOpenId, int nOptType, string sAccNum, int nAccIDFlag, int nEWalletNum, decimal dMonTrans, string sDealerNum, string sDealtime, System.AsyncCallback callback, object asyncState) {
            // Uses the ThirdPayCheckUserId attributes, so the message matches the blocking call
            // exactly. Only the waiting differs.
            return this.BeginInvoke("ThirdPayCheckUserId", new object[] {
                        nOpenId,
                        nOptType,
                        sAccNum,
                        nAccIDFlag,
                        nEWalletNum,
                        dMonTrans,
                        sDealerNum,
                        sDealtime}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndThirdPayCheckUserId(System.IAsyncResult asyncResult, out string Data) {
            // Same unpacking as ThirdPayCheckUserId: the string result in slot 0 and Data in slot
            // 1.
            object[] results = this.EndInvoke(asyncResult);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ThirdPayCheckUserIdAsync(int nOpenId, int nOptType, string sAccNum, int nAccIDFlag, int nEWalletNum, decimal dMonTrans, string sDealerNum, string sDealtime) {
            // Forwards with a null user state.
            this.ThirdPayCheckUserIdAsync(nOpenId, nOptType, sAccNum, nAccIDFlag, nEWalletNum, dMonTrans, sDealerNum, sDealtime, null);
        }
        
        /// <remarks/>
        public void ThirdPayCheckUserIdAsync(int nOpenId, int nOptType, string sAccNum, int nAccIDFlag, int nEWalletNum, decimal dMonTrans, string sDealerNum, string sDealtime, object userState) {
            // Lazily creates the shared completion delegate for ThirdPayCheckUserId calls.
            if ((this.ThirdPayCheckUserIdOperationCompleted == null)) {
                this.ThirdPayCheckUserIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnThirdPayCheckUserIdOperationCompleted);
            }
            // The eight values keep the synchronous method's order. Reordering them here without
            // changing ThirdPayCheckUserId would send values under the wrong element names.
            this.InvokeAsync("ThirdPayCheckUserId", new object[] {
                        nOpenId,
                        nOptType,
                        sAccNum,
                        nAccIDFlag,
                        nEWalletNum,
                        dMonTrans,
                        sDealerNum,
                        sDealtime}, this.ThirdPayCheckUserIdOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the completion in ThirdPayCheckUserIdCompletedEventArgs for subscribers. Without
        /// subscribers the result is lost.
        /// </summary>
        private void OnThirdPayCheckUserIdOperationCompleted(object arg) {
            if ((this.ThirdPayCheckUserIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ThirdPayCheckUserIdCompleted(this, new ThirdPayCheckUserIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://cardservice.example/ThirdPayQRcodePay", RequestNamespace="http://cardservice.example/", ResponseNamespace="http://cardservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string ThirdPayQRcodePay(int nOpenId, int nOptType, string sAccNum, int nAccIDFlag, int nEWalletNum, int nTransRecID, decimal dMonTrans, string sDealerNum, string sProofNum, string sOtheRecID, string sRecDate, int nPayType, string sThirdAccount, string sDealtime, out string sTransRecId) {
            // Sends fourteen values: three ints, then nTransRecID, the decimal amount, four
            // strings, nPayType, and two more strings, in exactly the parameter order. The
            // transaction record id comes back in slot 1.
            object[] results = this.Invoke("ThirdPayQRcodePay", new object[] {
                        nOpenId,
                        nOptType,
                        sAccNum,
                        nAccIDFlag,
                        nEWalletNum,
                        nTransRecID,
                        dMonTrans,
                        sDealerNum,
                        sProofNum,
                        sOtheRecID,
                        sRecDate,
                        nPayType,
                        sThirdAccount,
                        sDealtime});
            // sTransRecId is returned as a string even though the input nTransRecID is an int. The
            // two travel as separate elements and are not converted into each other.
            sTransRecId = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginThirdPayQRcodePay(int nOpenId, int nOptType, string sAccNum, int nAccIDFlag, int nEWalletNum, int nTransRecID, decimal dMonTrans, string sDealerNum, string sProofNum, string sOtheRecID, string sRecDate, int nPayType, string sThirdAccount, string sDealtime, System.AsyncCallback callback, object asyncState) {
            // Same fourteen-value array as ThirdPayQRcodePay, followed by the callback and the
            // caller's state object.
            return this.BeginInvoke("ThirdPayQRcodePay", new object[] {
                        nOpenId,
                        nOptType,
                        sAccNum,
                        nAccIDFlag,
                        nEWalletNum,
                        nTransRecID,
                        dMonTrans,
                        sDealerNum,
                        sProofNum,
                        sOtheRecID,
                        sRecDate,
                        nPayType,
                        sThirdAccount,
                        sDealtime}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndThirdPayQRcodePay(System.IAsyncResult asyncResult, out string sTransRecId) {
            // Rethrows a failed call's exception. Otherwise it returns slot 0 and sets sTransRecId
            // from slot 1.
            object[] results = this.EndInvoke(asyncResult);
            sTransRecId = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ThirdPayQRcodePayAsync(int nOpenId, int nOptType, string sAccNum, int nAccIDFlag, int nEWalletNum, int nTransRecID, decimal dMonTrans, string sDealerNum, string sProofNum, string sOtheRecID, string sRecDate, int nPayType, string sThirdAccount, string sDealtime) {
            // Forwards all fourteen values with a null user state.
            this.ThirdPayQRcodePayAsync(nOpenId, nOptType, sAccNum, nAccIDFlag, nEWalletNum, nTransRecID, dMonTrans, sDealerNum, sProofNum, sOtheRecID, sRecDate, nPayType, sThirdAccount, sDealtime, null);
        }
        
        /// <remarks/>
        public void ThirdPayQRcodePayAsync(int nOpenId, int nOptType, string sAccNum, int nAccIDFlag, int nEWalletNum, int nTransRecID, decimal dMonTrans, string sDealerNum, string sProofNum, string sOtheRecID, string sRecDate, int nPayType, string sThirdAccount, string sDealtime, object userState) {
            // Builds the completion delegate only on the first QR-code payment call on this
            // instance.
            if ((this.ThirdPayQRcodePayOperationCompleted == null)) {
                this.ThirdPayQRcodePayOperationCompleted = new System.Threading.SendOrPostCallback(this.OnThirdPayQRcodePayOperationCompleted);
            }
            // Keep this array in step with ThirdPayQRcodePay's parameters; a missing or extra
            // entry breaks serialization of the request.
            this.InvokeAsync("ThirdPayQRcodePay", new object[] {
                        nOpenId,
                        nOptType,
                        sAccNum,
                        nAccIDFlag,
                        nEWalletNum,
                        nTransRecID,
                        dMonTrans,
                        sDealerNum,
                        sProofNum,
                        sOtheRecID,
                        sRecDate,
                        nPayType,
                        sThirdAccount,
                        sDealtime}, this.ThirdPayQRcodePayOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises ThirdPayQRcodePayCompleted with the results, error, cancel flag and user state
        /// from the base class, but only when a handler is attached.
        /// </summary>
        private void OnThirdPayQRcodePayOperationCompleted(object arg) {
            if ((this.ThirdPayQRcodePayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ThirdPayQRcodePayCompleted(this, new ThirdPayQRcodePayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://cardservice.example/ThirdPayQueryAccount", RequestNamespace="http://cardservice.example/", ResponseNamespace="http://cardservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string ThirdPayQueryAccount(int nOpenId, string sTradeSerial, out string Data) {
            // Only two values are sent: the int id and the trade serial string. Data returns in
            // slot 1.
            object[] results = this.Invoke("ThirdPayQueryAccount", new object[] {
                        nOpenId,
                        sTradeSerial});
            // Data comes from slot 1 and the returned string from slot 0, as for every other
            // operation here.
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginThirdPayQueryAccount(int nOpenId, string sTradeSerial, System.AsyncCallback callback, object asyncState) {
            // Starts ThirdPayQueryAccount without blocking. Pair it with EndThirdPayQueryAccount
            // on the returned IAsyncResult.
            return this.BeginInvoke("ThirdPayQueryAccount", new object[] {
                        nOpenId,
                        sTradeSerial}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndThirdPayQueryAccount(System.IAsyncResult asyncResult, out string Data) {
            // Throws here if the remote call failed. Otherwise Data and the return string are
            // unpacked as in the synchronous call.
            object[] results = this.EndInvoke(asyncResult);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ThirdPayQueryAccountAsync(int nOpenId, string sTradeSerial) {
            // Forwards to the three-argument overload, passing a null user state.
            this.ThirdPayQueryAccountAsync(nOpenId, sTradeSerial, null);
        }
    }
}

#pragma warning restore 1591
