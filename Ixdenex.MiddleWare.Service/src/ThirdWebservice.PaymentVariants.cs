/*
 * Client-side SOAP proxy calls for a remote payment service: the payment, reversal and deposit
 * operations each send a fixed, ordered list of arguments, and the five blocking ones also read
 * back a string result and a uint out value. Each of the five blocking operations has three
 * calling styles. The blocking form uses Invoke. Begin/End pair with an IAsyncResult. An ...Async
 * form raises a ...Completed event through a private On...OperationCompleted relay. In the event
 * style, a SendOrPostCallback delegate is created on first use and cached in a per-operation
 * field, so later calls reuse it. Every response is unpacked the same way: element 0 of the result
 * array is the returned string and element 1 is the uint out value.
 */
#pragma warning disable 1591

namespace Ixdenex.MiddleWare.Service {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Event-style call for the "Deposit" operation that carries a caller token. The method
        /// returns as soon as the request is queued, and the outcome arrives only through the
        /// DepositCompleted event.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DepositAsync(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nEWalletNum, int nMonDeal, object userState) {
            // The delegate is built once and kept in the field, so repeated calls do not allocate
            // a new callback each time. It still points at the same OnDepositOperationCompleted
            // relay.
            if ((this.DepositOperationCompleted == null)) {
                this.DepositOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDepositOperationCompleted);
            }
            // The operation name picks the proxy method whose SOAP attributes describe the
            // message. The array values are serialized by position, so their order must follow
            // that method's parameters: id number, id type, station, operator, wallet, amount.
            this.InvokeAsync("Deposit", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nEWalletNum,
                        nMonDeal}, this.DepositOperationCompleted, userState);
        }

        /// <summary>
        /// Runs when an event-style Deposit call finishes. The base class posts it through the
        /// SynchronizationContext that was current when InvokeAsync was called, so it may run on a
        /// UI thread rather than a worker.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnDepositOperationCompleted(object arg) {
            // The base class always hands this callback an InvokeCompletedEventArgs. The cast only
            // fails if the delegate is wired to some other source.
            InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
            // Results, error, cancel flag and user token are passed through unchanged. If no
            // handler is subscribed, the null-conditional call drops the outcome silently,
            // including any Error.
            this.DepositCompleted?.Invoke(this, new DepositCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }

        /// <summary>
        /// Blocking PaymentA call. The SoapHeader attribute sends the object held in the
        /// SecurityHeaderValue member as a SOAP header with the request. Wrapped literal style puts
        /// the arguments inside one element named after the operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/PaymentA", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string PaymentA(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime, out uint nStaSID) {
            // Invoke blocks until the reply arrives. A SOAP fault from the server is thrown here
            // as an exception before any result is read.
            object[] results = this.Invoke("PaymentA", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal,
                        sDealTime});
            // The out value is taken from the second result slot and unboxed as uint. If the slot
            // held an int, or any other boxed type, the cast would throw. For example, a result
            // array {"x", 7u} sets nStaSID to 7 and returns "x".
            nStaSID = ((uint)(results[1]));
            // The operation's return string is always the first slot. The out value is assigned
            // first only because the compiler requires an out parameter to be set before
            // returning.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Begin half of the IAsyncResult pattern. It cannot deliver nStaSID, which only becomes
        /// available when the matching EndPaymentA is called.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginPaymentA(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime, System.AsyncCallback callback, object asyncState) {
            // The arguments use the same order as the blocking call. When the call completes,
            // callback is invoked, and asyncState is handed back through IAsyncResult.AsyncState.
            return this.BeginInvoke("PaymentA", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal,
                        sDealTime}, callback, asyncState);
        }
        
        /// <summary>
        /// Takes the IAsyncResult returned by BeginPaymentA. It blocks if the call has not finished
        /// yet, and any SOAP fault or transport error is thrown from here rather than from Begin.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string EndPaymentA(System.IAsyncResult asyncResult, out uint nStaSID) {
            object[] results = this.EndInvoke(asyncResult);
            // The result layout matches the blocking PaymentA: slot 1 is the uint out value and
            // slot 0 is the returned string.
            nStaSID = ((uint)(results[1]));
            return ((string)(results[0]));
        }

        /// <summary>
        /// Overload without a caller token. The completed event will report a null UserState, so
        /// handlers cannot use the token to tell overlapping PaymentA calls apart.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void PaymentAAsync(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime) {
            this.PaymentAAsync(sIDNo, nIDType, nStaNum, nOptNum, nDealerNum, nEWalletNum, nMonDeal, sDealTime, null);
        }

        /// <summary>
        /// Event-style PaymentA. The outcome, including nStaSID inside the results array, is
        /// delivered only through the PaymentACompleted event.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void PaymentAAsync(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime, object userState) {
            // The completion delegate is created lazily and cached, following the same pattern as
            // the other event-style operations.
            if ((this.PaymentAOperationCompleted == null)) {
                this.PaymentAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPaymentAOperationCompleted);
            }
            // Queues the eight arguments in the same order as the blocking PaymentA and returns
            // immediately. userState travels through to the event arguments unchanged.
            this.InvokeAsync("PaymentA", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal,
                        sDealTime}, this.PaymentAOperationCompleted, userState);
        }

        /// <summary>
        /// Relays the base-class completion notification for PaymentA. It wraps the raw results
        /// array in PaymentACompletedEventArgs for subscribers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnPaymentAOperationCompleted(object arg) {
            InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
            // The whole results array is passed on, so whatever the event-args type reads depends
            // on the same slot 0 string, slot 1 uint layout.
            this.PaymentACompleted?.Invoke(this, new PaymentACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }

        /// <summary>
        /// Blocking PaymentB uses the same SOAP header and message style as PaymentA. It takes one
        /// extra argument, sCheckLimit, which goes last in the request.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/PaymentB", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string PaymentB(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime, string sCheckLimit, out uint nStaSID) {
            // sCheckLimit is the ninth element. Moving it would misalign the positional parameter
            // mapping for every argument after the change.
            object[] results = this.Invoke("PaymentB", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal,
                        sDealTime,
                        sCheckLimit});
            // Same unboxing as PaymentA: the second slot must be a boxed uint.
            nStaSID = ((uint)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Begin half for PaymentB. The out value is read later by EndPaymentB.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginPaymentB(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime, string sCheckLimit, System.AsyncCallback callback, object asyncState) {
            // The argument order here must stay identical to the blocking PaymentB and
            // PaymentBAsync so all three forms produce the same message.
            return this.BeginInvoke("PaymentB", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal,
                        sDealTime,
                        sCheckLimit}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult returned by BeginPaymentB. Errors raised during the call
        /// surface here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string EndPaymentB(System.IAsyncResult asyncResult, out uint nStaSID) {
            object[] results = this.EndInvoke(asyncResult);
            nStaSID = ((uint)(results[1]));
            return ((string)(results[0]));
        }

        /// <summary>
        /// Token-less overload. The completed event will carry a null UserState.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void PaymentBAsync(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime, string sCheckLimit) {
            this.PaymentBAsync(sIDNo, nIDType, nStaNum, nOptNum, nDealerNum, nEWalletNum, nMonDeal, sDealTime, sCheckLimit, null);
        }

        /// <summary>
        /// Event-style PaymentB. The result and the out value reach callers only through
        /// PaymentBCompleted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void PaymentBAsync(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime, string sCheckLimit, object userState) {
            // Caches the completion delegate on first use so later calls reuse it.
            if ((this.PaymentBOperationCompleted == null)) {
                this.PaymentBOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPaymentBOperationCompleted);
            }
            // Nine positional arguments, ending with sCheckLimit. The call returns immediately.
            this.InvokeAsync("PaymentB", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal,
                        sDealTime,
                        sCheckLimit}, this.PaymentBOperationCompleted, userState);
        }

        /// <summary>
        /// Completion relay for PaymentB. If nobody subscribes to PaymentBCompleted, the outcome
        /// and any error are discarded.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnPaymentBOperationCompleted(object arg) {
            InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
            // The base-class results are wrapped in PaymentBCompletedEventArgs without any change.
            this.PaymentBCompleted?.Invoke(this, new PaymentBCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }

        /// <summary>
        /// Blocking AntiPaymentA. Its parameter list and result layout match PaymentA exactly; only
        /// the operation name and SOAP action differ, so swapping the two names sends the opposite
        /// request.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/AntiPaymentA", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string AntiPaymentA(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime, out uint nStaSID) {
            // Eight arguments in the same order as PaymentA.
            object[] results = this.Invoke("AntiPaymentA", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal,
                        sDealTime});
            // The second result slot holds the uint out value and must unbox exactly as uint.
            nStaSID = ((uint)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Begin half for AntiPaymentA. Pair it with EndAntiPaymentA to obtain nStaSID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginAntiPaymentA(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AntiPaymentA", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal,
                        sDealTime}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the AntiPaymentA call behind asyncResult completes, then unpacks the same
        /// two slots.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string EndAntiPaymentA(System.IAsyncResult asyncResult, out uint nStaSID) {
            object[] results = this.EndInvoke(asyncResult);
            nStaSID = ((uint)(results[1]));
            return ((string)(results[0]));
        }

        /// <summary>
        /// Token-less overload that forwards a null userState.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AntiPaymentAAsync(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime) {
            this.AntiPaymentAAsync(sIDNo, nIDType, nStaNum, nOptNum, nDealerNum, nEWalletNum, nMonDeal, sDealTime, null);
        }

        /// <summary>
        /// Event-style AntiPaymentA. Results are delivered through AntiPaymentACompleted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AntiPaymentAAsync(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime, object userState) {
            // Lazily creates and caches the completion delegate.
            if ((this.AntiPaymentAOperationCompleted == null)) {
                this.AntiPaymentAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAntiPaymentAOperationCompleted);
            }
            // Queues the request and returns at once. userState is echoed back in the event.
            this.InvokeAsync("AntiPaymentA", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal,
                        sDealTime}, this.AntiPaymentAOperationCompleted, userState);
        }

        /// <summary>
        /// Completion relay for AntiPaymentA. It runs through the synchronization context captured
        /// when the call was queued.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnAntiPaymentAOperationCompleted(object arg) {
            InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
            // Raises AntiPaymentACompleted only when there is a subscriber.
            this.AntiPaymentACompleted?.Invoke(this, new AntiPaymentACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }

        /// <summary>
        /// Blocking AntiPaymentB. It has PaymentA's eight arguments plus an int nPeriodNum appended
        /// last, unlike PaymentB, whose extra argument is the string sCheckLimit.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/AntiPaymentB", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string AntiPaymentB(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime, int nPeriodNum, out uint nStaSID) {
            // nPeriodNum is the ninth positional element and is sent as an int.
            object[] results = this.Invoke("AntiPaymentB", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal,
                        sDealTime,
                        nPeriodNum});
            // The result unpacking is identical to the other blocking operations.
            nStaSID = ((uint)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Begin half for AntiPaymentB, with nPeriodNum before the callback and state arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginAntiPaymentB(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime, int nPeriodNum, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AntiPaymentB", new object[] {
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
        
        /// <summary>
        /// Completes a BeginAntiPaymentB call, throwing any SOAP fault raised during it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string EndAntiPaymentB(System.IAsyncResult asyncResult, out uint nStaSID) {
            object[] results = this.EndInvoke(asyncResult);
            nStaSID = ((uint)(results[1]));
            return ((string)(results[0]));
        }

        /// <summary>
        /// Token-less overload. Handlers will see a null UserState.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AntiPaymentBAsync(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime, int nPeriodNum) {
            this.AntiPaymentBAsync(sIDNo, nIDType, nStaNum, nOptNum, nDealerNum, nEWalletNum, nMonDeal, sDealTime, nPeriodNum, null);
        }

        /// <summary>
        /// Event-style AntiPaymentB. The outcome arrives through AntiPaymentBCompleted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AntiPaymentBAsync(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nDealerNum, int nEWalletNum, int nMonDeal, string sDealTime, int nPeriodNum, object userState) {
            // The completion delegate is built once and then reused.
            if ((this.AntiPaymentBOperationCompleted == null)) {
                this.AntiPaymentBOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAntiPaymentBOperationCompleted);
            }
            // Nine arguments in the same order as the blocking AntiPaymentB.
            this.InvokeAsync("AntiPaymentB", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nDealerNum,
                        nEWalletNum,
                        nMonDeal,
                        sDealTime,
                        nPeriodNum}, this.AntiPaymentBOperationCompleted, userState);
        }

        /// <summary>
        /// Completion relay for AntiPaymentB.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnAntiPaymentBOperationCompleted(object arg) {
            InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
            // Wraps the raw results for subscribers. With no handler attached, the results are
            // dropped.
            this.AntiPaymentBCompleted?.Invoke(this, new AntiPaymentBCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }

        /// <summary>
        /// Blocking DepositA. Unlike the payment calls it takes no nDealerNum, and it adds
        /// sDealTime to the six arguments of the event-style Deposit.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/DepositA", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string DepositA(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nEWalletNum, int nMonDeal, string sDealTime, out uint nStaSID) {
            // Seven arguments. Because nDealerNum is absent, nEWalletNum moves to the fifth
            // position here.
            object[] results = this.Invoke("DepositA", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nEWalletNum,
                        nMonDeal,
                        sDealTime});
            // The out value comes from the second slot and must be a boxed uint.
            nStaSID = ((uint)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Begin half for DepositA. Call EndDepositA to read the string result and nStaSID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginDepositA(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nEWalletNum, int nMonDeal, string sDealTime, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DepositA", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nEWalletNum,
                        nMonDeal,
                        sDealTime}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the DepositA call behind asyncResult finishes, then reads the same two
        /// result slots.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string EndDepositA(System.IAsyncResult asyncResult, out uint nStaSID) {
            object[] results = this.EndInvoke(asyncResult);
            nStaSID = ((uint)(results[1]));
            return ((string)(results[0]));
        }

        /// <summary>
        /// Token-less overload that forwards a null userState.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DepositAAsync(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nEWalletNum, int nMonDeal, string sDealTime) {
            this.DepositAAsync(sIDNo, nIDType, nStaNum, nOptNum, nEWalletNum, nMonDeal, sDealTime, null);
        }

        /// <summary>
        /// Event-style DepositA. Its delegate field and event are separate from the Deposit ones,
        /// so the two operations never share a completion path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DepositAAsync(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nEWalletNum, int nMonDeal, string sDealTime, object userState) {
            // Lazily creates the DepositA completion delegate and caches it in its own field.
            if ((this.DepositAOperationCompleted == null)) {
                this.DepositAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDepositAOperationCompleted);
            }
            // Queues the seven arguments in the blocking order and returns immediately.
            this.InvokeAsync("DepositA", new object[] {
                        sIDNo,
                        nIDType,
                        nStaNum,
                        nOptNum,
                        nEWalletNum,
                        nMonDeal,
                        sDealTime}, this.DepositAOperationCompleted, userState);
        }

        /// <summary>
        /// Completion relay for DepositA.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnDepositAOperationCompleted(object arg) {
            InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
            // Raises DepositACompleted with the unchanged results, error, cancel flag and token,
            // or does nothing if there is no subscriber.
            this.DepositACompleted?.Invoke(this, new DepositACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
}

#pragma warning restore 1591
