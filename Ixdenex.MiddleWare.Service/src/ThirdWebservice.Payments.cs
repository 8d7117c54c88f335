/*
 * Client-side SOAP proxy members that send account, balance, payment, reversal and deposit
 * requests to a remote web service and turn each reply into typed values. Most operations come in
 * four forms that share one argument list. The first is a blocking call through Invoke. The second
 * is a Begin/End pair built on IAsyncResult. The third is an event-based Async overload that
 * starts the call with a cached SendOrPostCallback, and a private On...Completed handler then
 * raises the public Completed event. Every reply is read back as an object array whose slot 0 is
 * the string return value and whose later slots fill the out parameters.
 */
#pragma warning disable 1591

namespace Ixdenex.MiddleWare.Service {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Called with the InvokeCompletedEventArgs when a GetAccBankCardNo call started through
        /// InvokeAsync finishes. It re-raises the outcome as the typed GetAccBankCardNoCompleted
        /// event.
        /// </summary>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void OnGetAccBankCardNoOperationCompleted(object arg) {
            // With no subscriber the reply, including any Error, is dropped without notice, so
            // callers of an Async overload must attach a handler before starting the call.
            if ((this.GetAccBankCardNoCompleted != null)) {
                // The cast assumes arg is the InvokeCompletedEventArgs that InvokeAsync hands to
                // its callback; any other object throws InvalidCastException here.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState pass through untouched, so a failed call
                // still raises the event, with Error set, instead of throwing on this thread.
                this.GetAccBankCardNoCompleted(this, new GetAccBankCardNoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking call that sends five values and returns the single string in the reply. The
        /// SoapHeader attribute adds the SecurityHeaderValue member to the request. In the Wrapped
        /// document/literal style each child element is named after its parameter, so renaming
        /// OutIDNo or inIDNo changes the message the server receives.
        /// </summary>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/ExchangeAccMon", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ExchangeAccMon(int nStaNum, string OutIDNo, string inIDNo, int nIDType, int MonTrans) {
            // Invoke serializes this array against the method's parameters, so its order must
            // match the parameter list. The call blocks until the reply arrives and rethrows a
            // SOAP fault as an exception.
            object[] results = this.Invoke("ExchangeAccMon", new object[] {
                        nStaNum,
                        OutIDNo,
                        inIDNo,
                        nIDType,
                        MonTrans});
            // ExchangeAccMon has no out parameters, so slot 0 holds the only reply value.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public System.IAsyncResult BeginExchangeAccMon(int nStaNum, string OutIDNo, string inIDNo, int nIDType, int MonTrans, System.AsyncCallback callback, object asyncState) {
            // BeginInvoke starts the same request without blocking; the returned IAsyncResult must
            // later be passed to EndExchangeAccMon to collect the string.
            return this.BeginInvoke("ExchangeAccMon", new object[] {
                        nStaNum,
                        OutIDNo,
                        inIDNo,
                        nIDType,
                        MonTrans}, callback, asyncState);
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public string EndExchangeAccMon(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the request is still running and rethrows any failure, so errors
            // from a Begin call surface here rather than when it starts.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public void ExchangeAccMonAsync(int nStaNum, string OutIDNo, string inIDNo, int nIDType, int MonTrans) {
            // Forwards with a null userState, which reaches the Completed event's UserState
            // unchanged.
            this.ExchangeAccMonAsync(nStaNum, OutIDNo, inIDNo, nIDType, MonTrans, null);
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public void ExchangeAccMonAsync(int nStaNum, string OutIDNo, string inIDNo, int nIDType, int MonTrans, object userState) {
            // The delegate is created on first use and kept in a field, so repeated Async calls
            // reuse one SendOrPostCallback instead of allocating a new one each time.
            if ((this.ExchangeAccMonOperationCompleted == null)) {
                this.ExchangeAccMonOperationCompleted = new System.Threading.SendOrPostCallback(this.OnExchangeAccMonOperationCompleted);
            }
            // InvokeAsync returns at once. When the reply arrives it calls
            // OnExchangeAccMonOperationCompleted with an InvokeCompletedEventArgs, which is why
            // that handler casts its argument.
            this.InvokeAsync("ExchangeAccMon", new object[] {
                        nStaNum,
                        OutIDNo,
                        inIDNo,
                        nIDType,
                        MonTrans}, this.ExchangeAccMonOperationCompleted, userState);
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void OnExchangeAccMonOperationCompleted(object arg) {
            // Same relay as the GetAccBankCardNo handler, wrapping the raw results array in
            // ExchangeAccMonCompletedEventArgs.
            if ((this.ExchangeAccMonCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ExchangeAccMonCompleted(this, new ExchangeAccMonCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends three values and gets two back: the reply's return string and an int that the
        /// wrapped response carries after it.
        /// </summary>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetAccDBMoney", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAccDBMoney(string sIDNo, int nIDType, int nEWalletNum, out int nMoney) {
            object[] results = this.Invoke("GetAccDBMoney", new object[] {
                        sIDNo,
                        nIDType,
                        nEWalletNum});
            // The return value comes first and the out values follow in declaration order, so
            // results is [returnString, money]. A reply whose money element is 250 gives a boxed
            // 250 in slot 1 and sets nMoney to 250; any other boxed type there makes this unboxing
            // throw InvalidCastException.
            nMoney = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public System.IAsyncResult BeginGetAccDBMoney(string sIDNo, int nIDType, int nEWalletNum, System.AsyncCallback callback, object asyncState) {
            // nMoney is an out value and not part of the request, so only the three inputs are
            // sent; the money is read later by EndGetAccDBMoney.
            return this.BeginInvoke("GetAccDBMoney", new object[] {
                        sIDNo,
                        nIDType,
                        nEWalletNum}, callback, asyncState);
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public string EndGetAccDBMoney(System.IAsyncResult asyncResult, out int nMoney) {
            object[] results = this.EndInvoke(asyncResult);
            // Reads slot 1 exactly as the blocking GetAccDBMoney does, so both paths give the same
            // values for the same reply.
            nMoney = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public void GetAccDBMoneyAsync(string sIDNo, int nIDType, int nEWalletNum) {
            // Forwards with a null userState to the overload below.
            this.GetAccDBMoneyAsync(sIDNo, nIDType, nEWalletNum, null);
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public void GetAccDBMoneyAsync(string sIDNo, int nIDType, int nEWalletNum, object userState) {
            // Lazily creates the shared callback, as in the other Async overloads.
            if ((this.GetAccDBMoneyOperationCompleted == null)) {
                this.GetAccDBMoneyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccDBMoneyOperationCompleted);
            }
            this.InvokeAsync("GetAccDBMoney", new object[] {
                        sIDNo,
                        nIDType,
                        nEWalletNum}, this.GetAccDBMoneyOperationCompleted, userState);
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void OnGetAccDBMoneyOperationCompleted(object arg) {
            // The event args receive the whole results array, so subscribers get the money value
            // in slot 1 along with the return string.
            if ((this.GetAccDBMoneyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAccDBMoneyCompleted(this, new GetAccDBMoneyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetAccDBMoneyAll", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAccDBMoneyAll(string sIDNo, int nIDType, out string sMoney) {
            // Unlike GetAccDBMoney, no wallet number is sent, and the second reply value is read
            // as a string rather than an int.
            object[] results = this.Invoke("GetAccDBMoneyAll", new object[] {
                        sIDNo,
                        nIDType});
            // A reference cast: a null in slot 1 gives a null sMoney rather than an exception, so
            // callers must allow for null.
            sMoney = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public System.IAsyncResult BeginGetAccDBMoneyAll(string sIDNo, int nIDType, System.AsyncCallback callback, object asyncState) {
            // Only the two inputs travel in the request; sMoney is filled later by
            // EndGetAccDBMoneyAll.
            return this.BeginInvoke("GetAccDBMoneyAll", new object[] {
                        sIDNo,
                        nIDType}, callback, asyncState);
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public string EndGetAccDBMoneyAll(System.IAsyncResult asyncResult, out string sMoney) {
            // Same slot layout as the blocking call: slot 0 is the return string and slot 1 is
            // sMoney.
            object[] results = this.EndInvoke(asyncResult);
            sMoney = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public void GetAccDBMoneyAllAsync(string sIDNo, int nIDType) {
            // Forwards with a null userState.
            this.GetAccDBMoneyAllAsync(sIDNo, nIDType, null);
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public void GetAccDBMoneyAllAsync(string sIDNo, int nIDType, object userState) {
            if ((this.GetAccDBMoneyAllOperationCompleted == null)) {
                this.GetAccDBMoneyAllOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccDBMoneyAllOperationCompleted);
            }
            this.InvokeAsync("GetAccDBMoneyAll", new object[] {
                        sIDNo,
                        nIDType}, this.GetAccDBMoneyAllOperationCompleted, userState);
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void OnGetAccDBMoneyAllOperationCompleted(object arg) {
            // Relays the result to GetAccDBMoneyAllCompleted only when a handler is attached.
            if ((this.GetAccDBMoneyAllCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAccDBMoneyAllCompleted(this, new GetAccDBMoneyAllCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/Payment", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Payment(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, out uint nStaSID) {
            // Seven values are sent in the order listed. Several adjacent ones are ints, so
            // swapping nEWalletNum and nMonDeal at a call site still compiles but sends each value
            // under the other element's name.
            object[] results = this.Invoke("Payment", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal});
            // Unboxing requires the exact boxed type, so slot 1 must hold a uint. Unlike int, it
            // can carry a value such as 4000000000, but it cannot carry a negative value.
            nStaSID = ((uint)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public System.IAsyncResult BeginPayment(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, System.AsyncCallback callback, object asyncState) {
            // The out value nStaSID is not sent; it is read from the reply by EndPayment.
            return this.BeginInvoke("Payment", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal}, callback, asyncState);
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public string EndPayment(System.IAsyncResult asyncResult, out uint nStaSID) {
            // EndInvoke rethrows any failure from BeginPayment before nStaSID is assigned.
            object[] results = this.EndInvoke(asyncResult);
            // Reads the uint in slot 1 exactly as the blocking Payment does.
            nStaSID = ((uint)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public void PaymentAsync(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal) {
            // Forwards with a null userState.
            this.PaymentAsync(sIDNo, nIDType, nStaNum, nOptNum, nDealerNum, nEWalletNum, nMonDeal, null);
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public void PaymentAsync(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, object userState) {
            // Lazily creates the shared callback for Payment completions.
            if ((this.PaymentOperationCompleted == null)) {
                this.PaymentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPaymentOperationCompleted);
            }
            this.InvokeAsync("Payment", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal}, this.PaymentOperationCompleted, userState);
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void OnPaymentOperationCompleted(object arg) {
            // Relays the outcome to PaymentCompleted only when a handler is attached; otherwise
            // nStaSID and any error are lost.
            if ((this.PaymentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PaymentCompleted(this, new PaymentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/AntiPayment", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AntiPayment(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, out uint nStaSID) {
            // Takes the same seven arguments and the same out value as Payment. Only the SOAP
            // action and the wrapper element named after AntiPayment set the two requests apart,
            // so mixing up the two methods still compiles.
            object[] results = this.Invoke("AntiPayment", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal});
            // Same uint unboxing as Payment, with the same rule that the boxed type must match
            // exactly.
            nStaSID = ((uint)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public System.IAsyncResult BeginAntiPayment(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, System.AsyncCallback callback, object asyncState) {
            // Sends the seven values with the AntiPayment action; nStaSID comes back later through
            // EndAntiPayment.
            return this.BeginInvoke("AntiPayment", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal}, callback, asyncState);
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public string EndAntiPayment(System.IAsyncResult asyncResult, out uint nStaSID) {
            // Rethrows any failure from the request before slot 1 is read.
            object[] results = this.EndInvoke(asyncResult);
            nStaSID = ((uint)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public void AntiPaymentAsync(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal) {
            this.AntiPaymentAsync(sIDNo, nIDType, nStaNum, nOptNum, nDealerNum, nEWalletNum, nMonDeal, null);
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public void AntiPaymentAsync(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, object userState) {
            if ((this.AntiPaymentOperationCompleted == null)) {
                this.AntiPaymentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAntiPaymentOperationCompleted);
            }
            this.InvokeAsync("AntiPayment", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal}, this.AntiPaymentOperationCompleted, userState);
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void OnAntiPaymentOperationCompleted(object arg) {
            // Relays to AntiPaymentCompleted only when a handler is attached.
            if ((this.AntiPaymentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AntiPaymentCompleted(this, new AntiPaymentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/Deposit", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string Deposit(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nEWalletNum, int nMonDeal, out uint nStaSID) {
            // Same shape as Payment without nDealerNum, so nEWalletNum and nMonDeal sit one place
            // earlier in the six-element array. Code moved over from Payment must drop that
            // argument, not pass it. The attribute order here has no effect on behaviour.
            object[] results = this.Invoke("Deposit", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nEWalletNum,
                        nMonDeal});
            // Slot 1 must hold a boxed uint, as in Payment.
            nStaSID = ((uint)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public System.IAsyncResult BeginDeposit(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nEWalletNum, int nMonDeal, System.AsyncCallback callback, object asyncState) {
            // Sends the six inputs without blocking; nStaSID is collected by EndDeposit.
            return this.BeginInvoke("Deposit", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nEWalletNum,
                        nMonDeal}, callback, asyncState);
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public string EndDeposit(System.IAsyncResult asyncResult, out uint nStaSID) {
            // EndInvoke rethrows any failure from BeginDeposit, so no nStaSID is assigned for a
            // failed call.
            object[] results = this.EndInvoke(asyncResult);
            nStaSID = ((uint)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public void DepositAsync(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nEWalletNum, int nMonDeal) {
            // Forwards with a null userState to the overload that takes one, in the same way as
            // the other Async pairs.
            this.DepositAsync(sIDNo, nIDType, nStaNum, nOptNum, nEWalletNum, nMonDeal, null);
        }
    }
}

#pragma warning restore 1591
