/*
 * Client-side calls to remote SOAP operations on an account picked out by an identity number and
 * an identity-type code. The operations freeze and unfreeze the account, change its mobile number,
 * read its status and a bank card number, and check two passwords. Each operation shares one name
 * string across a Begin/End pair over BeginInvoke and EndInvoke and an event-based Async form.
 * Some also have a blocking call through Invoke. Arguments travel as an object array in declared
 * parameter order, and replies come back with the return value at index 0 followed by any out
 * values.
 */
using System;
using System.Web.Services.Protocols;
using System.Threading;

namespace Ixdenex.MiddleWare.Service {
public partial class ThirdWebservice : SoapHttpClientProtocol
{
    /// <summary>
    /// Starts the Freeze request without blocking. The IAsyncResult returned here must be passed to
    /// EndFreeze to obtain the reply. The callback, if given, runs when the response arrives, and
    /// asyncState is exposed as AsyncState on that result.
    /// </summary>
    public System.IAsyncResult BeginFreeze(int OperatorNum, int stanum, string sIDNo, int nIDType, System.AsyncCallback callback, object asyncState)
    {
        // The array is serialized by position against the parameters of the method registered
        // under the name Freeze, so this order must match that parameter list.
        return this.BeginInvoke("Freeze", new object[] {
                    OperatorNum,
                    stanum,
                    sIDNo,
                    nIDType}, callback, asyncState);
    }

    /// <summary>
    /// Waits for the request started by BeginFreeze to finish. A SOAP fault or transport error
    /// during the call is thrown from EndInvoke here, not from BeginFreeze.
    /// </summary>
    public string EndFreeze(System.IAsyncResult asyncResult)
    {
        object[] results = this.EndInvoke(asyncResult);
        // Index 0 holds the operation's return value. Freeze has no out values, so no other slot
        // is read.
        return ((string)(results[0]));
    }

    /// <summary>
    /// Passes a null userState, so the UserState seen in the completion event is null.
    /// </summary>
    public void FreezeAsync(int OperatorNum, int stanum, string sIDNo, int nIDType)
    {
        this.FreezeAsync(OperatorNum, stanum, sIDNo, nIDType, null);
    }

    /// <summary>
    /// Event-based form. Nothing is returned here, and the outcome arrives later through
    /// FreezeCompleted.
    /// </summary>
    public void FreezeAsync(int OperatorNum, int stanum, string sIDNo, int nIDType, object userState)
    {
        // The completion delegate is built on first use and cached in FreezeOperationCompleted, so
        // later calls reuse one delegate instance instead of allocating a new one each time.
        if ((this.FreezeOperationCompleted == null))
        {
            this.FreezeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFreezeOperationCompleted);
        }
        // InvokeAsync posts the finished call back through the cached delegate to
        // OnFreezeOperationCompleted, on the synchronization context that was current when this
        // call was made.
        this.InvokeAsync("Freeze", new object[] {
                    OperatorNum,
                    stanum,
                    sIDNo,
                    nIDType}, this.FreezeOperationCompleted, userState);
    }

    /// <summary>
    /// Receives the completion posted by InvokeAsync. arg is the InvokeCompletedEventArgs built by
    /// the base class, which is why the unchecked cast below holds.
    /// </summary>
    private void OnFreezeOperationCompleted(object arg)
    {
        // With no subscriber, the outcome is discarded without notice, including any error.
        if ((this.FreezeCompleted != null))
        {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Results, Error, Cancelled and UserState are copied into the operation-specific args.
            // A subscriber should check Error and Cancelled before reading the result.
            this.FreezeCompleted(this, new FreezeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }

    /// <summary>
    /// Each call sends the SecurityHeaderValue member as a SOAP header. The method attribute fixes
    /// the SOAPAction and wraps the parameters in an element named after the operation, within the
    /// stated request and response namespaces.
    /// </summary>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/UnFreeze", RequestNamespace = "http://www.mirolin.com/", ResponseNamespace = "http://www.mirolin.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string UnFreeze(int OperatorNum, int stanum, string sIDNo, int nIDType)
    {
        // Invoke blocks until the reply arrives. A SOAP fault is thrown as an exception, so
        // results is only read after a successful exchange.
        object[] results = this.Invoke("UnFreeze", new object[] {
                    OperatorNum,
                    stanum,
                    sIDNo,
                    nIDType});
        return ((string)(results[0]));
    }

    /// <summary>
    /// Same non-blocking pattern as BeginFreeze but aimed at UnFreeze. Only EndUnFreeze can
    /// complete this IAsyncResult.
    /// </summary>
    public System.IAsyncResult BeginUnFreeze(int OperatorNum, int stanum, string sIDNo, int nIDType, System.AsyncCallback callback, object asyncState)
    {
        return this.BeginInvoke("UnFreeze", new object[] {
                    OperatorNum,
                    stanum,
                    sIDNo,
                    nIDType}, callback, asyncState);
    }

    /// <summary>
    /// Any fault raised while UnFreeze was in flight is rethrown here by EndInvoke.
    /// </summary>
    public string EndUnFreeze(System.IAsyncResult asyncResult)
    {
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }

    public void UnFreezeAsync(int OperatorNum, int stanum, string sIDNo, int nIDType)
    {
        this.UnFreezeAsync(OperatorNum, stanum, sIDNo, nIDType, null);
    }

    /// <summary>
    /// UnFreezeOperationCompleted is created once and then reused for every later UnFreezeAsync
    /// call on this instance.
    /// </summary>
    public void UnFreezeAsync(int OperatorNum, int stanum, string sIDNo, int nIDType, object userState)
    {
        if ((this.UnFreezeOperationCompleted == null))
        {
            this.UnFreezeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUnFreezeOperationCompleted);
        }
        this.InvokeAsync("UnFreeze", new object[] {
                    OperatorNum,
                    stanum,
                    sIDNo,
                    nIDType}, this.UnFreezeOperationCompleted, userState);
    }

    /// <summary>
    /// Only raises UnFreezeCompleted when someone has subscribed. Otherwise the result and any
    /// error are dropped.
    /// </summary>
    private void OnUnFreezeOperationCompleted(object arg)
    {
        if ((this.UnFreezeCompleted != null))
        {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.UnFreezeCompleted(this, new UnFreezeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }

    /// <summary>
    /// Carries the same security header and wrapped literal binding as the other operations, with
    /// five parameters instead of four.
    /// </summary>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/ChangeMobileNo", RequestNamespace = "http://www.mirolin.com/", ResponseNamespace = "http://www.mirolin.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string ChangeMobileNo(int OperatorNum, int stanum, string sIDNo, int nIDType, string sNewMobileNo)
    {
        // sNewMobileNo is the fifth and last element. It must stay in that position to line up
        // with the declared parameter list.
        object[] results = this.Invoke("ChangeMobileNo", new object[] {
                    OperatorNum,
                    stanum,
                    sIDNo,
                    nIDType,
                    sNewMobileNo});
        return ((string)(results[0]));
    }

    /// <summary>
    /// The new number is fixed when the request is sent. The reply is obtained only by passing this
    /// IAsyncResult to EndChangeMobileNo.
    /// </summary>
    public System.IAsyncResult BeginChangeMobileNo(int OperatorNum, int stanum, string sIDNo, int nIDType, string sNewMobileNo, System.AsyncCallback callback, object asyncState)
    {
        return this.BeginInvoke("ChangeMobileNo", new object[] {
                    OperatorNum,
                    stanum,
                    sIDNo,
                    nIDType,
                    sNewMobileNo}, callback, asyncState);
    }

    /// <summary>
    /// Returns only slot 0 because ChangeMobileNo defines no out values.
    /// </summary>
    public string EndChangeMobileNo(System.IAsyncResult asyncResult)
    {
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }

    public void ChangeMobileNoAsync(int OperatorNum, int stanum, string sIDNo, int nIDType, string sNewMobileNo)
    {
        this.ChangeMobileNoAsync(OperatorNum, stanum, sIDNo, nIDType, sNewMobileNo, null);
    }

    /// <summary>
    /// Creates the cached completion delegate on first use, then starts the call with all five
    /// values in declared order.
    /// </summary>
    public void ChangeMobileNoAsync(int OperatorNum, int stanum, string sIDNo, int nIDType, string sNewMobileNo, object userState)
    {
        if ((this.ChangeMobileNoOperationCompleted == null))
        {
            this.ChangeMobileNoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnChangeMobileNoOperationCompleted);
        }
        this.InvokeAsync("ChangeMobileNo", new object[] {
                    OperatorNum,
                    stanum,
                    sIDNo,
                    nIDType,
                    sNewMobileNo}, this.ChangeMobileNoOperationCompleted, userState);
    }

    /// <summary>
    /// Translates the base completion into ChangeMobileNoCompletedEventArgs for subscribers of
    /// ChangeMobileNoCompleted.
    /// </summary>
    private void OnChangeMobileNoOperationCompleted(object arg)
    {
        if ((this.ChangeMobileNoCompleted != null))
        {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.ChangeMobileNoCompleted(this, new ChangeMobileNoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }

    /// <summary>
    /// Two values go out but two come back: the return string and the out flag bValid.
    /// </summary>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetAccStatus", RequestNamespace = "http://www.mirolin.com/", ResponseNamespace = "http://www.mirolin.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetAccStatus(string sIDNo, int nIDType, out bool bValid)
    {
        // Only sIDNo and nIDType are sent. An out parameter has no request slot, so it is absent
        // from this array.
        object[] results = this.Invoke("GetAccStatus", new object[] {
                    sIDNo,
                    nIDType});
        // results[1] is the out value. For example, a reply array of {text, true} sets bValid to
        // true and returns text. Unboxing a null element to bool throws NullReferenceException.
        bValid = ((bool)(results[1]));
        return ((string)(results[0]));
    }

    /// <summary>
    /// The Begin form takes no out argument. bValid is produced only when EndGetAccStatus is called
    /// with this result.
    /// </summary>
    public System.IAsyncResult BeginGetAccStatus(string sIDNo, int nIDType, System.AsyncCallback callback, object asyncState)
    {
        return this.BeginInvoke("GetAccStatus", new object[] {
                    sIDNo,
                    nIDType}, callback, asyncState);
    }

    /// <summary>
    /// Reads the same slots as GetAccStatus, so both forms agree: index 0 is the string and index 1
    /// is the flag.
    /// </summary>
    public string EndGetAccStatus(System.IAsyncResult asyncResult, out bool bValid)
    {
        object[] results = this.EndInvoke(asyncResult);
        bValid = ((bool)(results[1]));
        return ((string)(results[0]));
    }

    public void GetAccStatusAsync(string sIDNo, int nIDType)
    {
        this.GetAccStatusAsync(sIDNo, nIDType, null);
    }

    /// <summary>
    /// The completion delegate is cached on first use. The flag reaches the caller only through the
    /// completed event's results, not through any argument here.
    /// </summary>
    public void GetAccStatusAsync(string sIDNo, int nIDType, object userState)
    {
        if ((this.GetAccStatusOperationCompleted == null))
        {
            this.GetAccStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccStatusOperationCompleted);
        }
        this.InvokeAsync("GetAccStatus", new object[] {
                    sIDNo,
                    nIDType}, this.GetAccStatusOperationCompleted, userState);
    }

    /// <summary>
    /// Wraps the base completion for GetAccStatusCompleted subscribers.
    /// </summary>
    private void OnGetAccStatusOperationCompleted(object arg)
    {
        if ((this.GetAccStatusCompleted != null))
        {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // The whole Results array is passed on, so the flag at index 1 travels with the event
            // rather than through an out argument.
            this.GetAccStatusCompleted(this, new GetAccStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }

    /// <summary>
    /// Password goes in the third array slot. The outcome is carried only by the returned string,
    /// with no out values.
    /// </summary>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/ValidatePayPassword", RequestNamespace = "http://www.mirolin.com/", ResponseNamespace = "http://www.mirolin.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string ValidatePayPassword(string sIDNo, int nIDType, string Password)
    {
        object[] results = this.Invoke("ValidatePayPassword", new object[] {
                    sIDNo,
                    nIDType,
                    Password});
        return ((string)(results[0]));
    }

    /// <summary>
    /// Non-blocking form of ValidatePayPassword. EndValidatePayPassword must receive this
    /// IAsyncResult to read the reply.
    /// </summary>
    public System.IAsyncResult BeginValidatePayPassword(string sIDNo, int nIDType, string Password, System.AsyncCallback callback, object asyncState)
    {
        return this.BeginInvoke("ValidatePayPassword", new object[] {
                    sIDNo,
                    nIDType,
                    Password}, callback, asyncState);
    }

    /// <summary>
    /// Rethrows any fault from the remote check and otherwise returns slot 0.
    /// </summary>
    public string EndValidatePayPassword(System.IAsyncResult asyncResult)
    {
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }

    public void ValidatePayPasswordAsync(string sIDNo, int nIDType, string Password)
    {
        this.ValidatePayPasswordAsync(sIDNo, nIDType, Password, null);
    }

    /// <summary>
    /// Creates the cached completion delegate on first use, then sends the same three values as the
    /// blocking form.
    /// </summary>
    public void ValidatePayPasswordAsync(string sIDNo, int nIDType, string Password, object userState)
    {
        if ((this.ValidatePayPasswordOperationCompleted == null))
        {
            this.ValidatePayPasswordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnValidatePayPasswordOperationCompleted);
        }
        this.InvokeAsync("ValidatePayPassword", new object[] {
                    sIDNo,
                    nIDType,
                    Password}, this.ValidatePayPasswordOperationCompleted, userState);
    }

    /// <summary>
    /// Forwards the base completion to ValidatePayPasswordCompleted only when it has subscribers.
    /// </summary>
    private void OnValidatePayPasswordOperationCompleted(object arg)
    {
        if ((this.ValidatePayPasswordCompleted != null))
        {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.ValidatePayPasswordCompleted(this, new ValidatePayPasswordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }

    /// <summary>
    /// Same shape as ValidatePayPassword but bound to its own SOAPAction and operation name.
    /// Changing only the string passed to Invoke would not switch between the two.
    /// </summary>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/ValidateQueryPassword", RequestNamespace = "http://www.mirolin.com/", ResponseNamespace = "http://www.mirolin.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string ValidateQueryPassword(string sIDNo, int nIDType, string Password)
    {
        object[] results = this.Invoke("ValidateQueryPassword", new object[] {
                    sIDNo,
                    nIDType,
                    Password});
        return ((string)(results[0]));
    }

    /// <summary>
    /// The reply is read only by EndValidateQueryPassword with this result.
    /// </summary>
    public System.IAsyncResult BeginValidateQueryPassword(string sIDNo, int nIDType, string Password, System.AsyncCallback callback, object asyncState)
    {
        return this.BeginInvoke("ValidateQueryPassword", new object[] {
                    sIDNo,
                    nIDType,
                    Password}, callback, asyncState);
    }

    /// <summary>
    /// Any fault from the remote check surfaces here as an exception.
    /// </summary>
    public string EndValidateQueryPassword(System.IAsyncResult asyncResult)
    {
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }

    public void ValidateQueryPasswordAsync(string sIDNo, int nIDType, string Password)
    {
        this.ValidateQueryPasswordAsync(sIDNo, nIDType, Password, null);
    }

    /// <summary>
    /// The cached ValidateQueryPasswordOperationCompleted delegate is built once and reused across
    /// calls.
    /// </summary>
    public void ValidateQueryPasswordAsync(string sIDNo, int nIDType, string Password, object userState)
    {
        if ((this.ValidateQueryPasswordOperationCompleted == null))
        {
            this.ValidateQueryPasswordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnValidateQueryPasswordOperationCompleted);
        }
        this.InvokeAsync("ValidateQueryPassword", new object[] {
                    sIDNo,
                    nIDType,
                    Password}, this.ValidateQueryPasswordOperationCompleted, userState);
    }

    /// <summary>
    /// Converts the base completion into ValidateQueryPasswordCompletedEventArgs, with Error and
    /// Cancelled preserved.
    /// </summary>
    private void OnValidateQueryPasswordOperationCompleted(object arg)
    {
        if ((this.ValidateQueryPasswordCompleted != null))
        {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.ValidateQueryPasswordCompleted(this, new ValidateQueryPasswordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }

    /// <summary>
    /// Returns a string and fills sBankCardNo from the second reply slot.
    /// </summary>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetAccBankCardNo", RequestNamespace = "http://www.mirolin.com/", ResponseNamespace = "http://www.mirolin.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetAccBankCardNo(string sIDNo, int nIDType, out string sBankCardNo)
    {
        object[] results = this.Invoke("GetAccBankCardNo", new object[] {
                    sIDNo,
                    nIDType});
        // Unlike bValid, a string out value casts from null without error, so a card number absent
        // from the reply arrives as null.
        sBankCardNo = ((string)(results[1]));
        return ((string)(results[0]));
    }

    /// <summary>
    /// No out argument here. The card number is obtained only from EndGetAccBankCardNo.
    /// </summary>
    public System.IAsyncResult BeginGetAccBankCardNo(string sIDNo, int nIDType, System.AsyncCallback callback, object asyncState)
    {
        return this.BeginInvoke("GetAccBankCardNo", new object[] {
                    sIDNo,
                    nIDType}, callback, asyncState);
    }

    /// <summary>
    /// Uses the same slot layout as the blocking call: index 1 is the card number and index 0 is
    /// the returned string.
    /// </summary>
    public string EndGetAccBankCardNo(System.IAsyncResult asyncResult, out string sBankCardNo)
    {
        object[] results = this.EndInvoke(asyncResult);
        sBankCardNo = ((string)(results[1]));
        return ((string)(results[0]));
    }

    public void GetAccBankCardNoAsync(string sIDNo, int nIDType)
    {
        this.GetAccBankCardNoAsync(sIDNo, nIDType, null);
    }

    /// <summary>
    /// The cached delegate created below targets OnGetAccBankCardNoOperationCompleted, so that
    /// handler receives every completion of this call.
    /// </summary>
    public void GetAccBankCardNoAsync(string sIDNo, int nIDType, object userState)
    {
        if ((this.GetAccBankCardNoOperationCompleted == null))
        {
            this.GetAccBankCardNoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccBankCardNoOperationCompleted);
        }
        // The card number is not returned here. It exists only inside the completion results
        // handed to that handler.
        this.InvokeAsync("GetAccBankCardNo", new object[] {
                    sIDNo,
                    nIDType}, this.GetAccBankCardNoOperationCompleted, userState);
    }
}
}
