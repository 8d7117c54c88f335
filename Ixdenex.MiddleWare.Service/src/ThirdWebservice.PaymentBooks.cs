using System.Xml.Serialization;

/// <remarks/>
namespace Ixdenex.MiddleWare.Service {
public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {

    /// <remarks/>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetPaymentBooks", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetPaymentBooks(string sIDNo, int nIDType, string sBeginDate, string sEndDate, int nStaNum, int nTerminalNum, int nDealerNum, out string Data) {
        // The name passed to Invoke must match the name of this proxy method, because the
        // attributes are read from that method. The array must list the in-parameters in signature
        // order, since they are serialized by position. The SecurityHeaderValue member is sent as
        // the SOAP header. A SOAP fault is thrown here as an exception, so Data is never assigned
        // on failure.
        object[] results = this.Invoke("GetPaymentBooks", new object[] {
                    sIDNo,
                    nIDType,
                    sBeginDate,
                    sEndDate,
                    nStaNum,
                    nTerminalNum,
                    nDealerNum});
        // Invoke returns the return value at index 0 and then each out parameter in declaration
        // order. Adding or reordering out parameters shifts these indexes.
        Data = ((string)(results[1]));
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginGetPaymentBooks(string sIDNo, int nIDType, string sBeginDate, string sEndDate, int nStaNum, int nTerminalNum, int nDealerNum, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GetPaymentBooks", new object[] {
                    sIDNo,
                    nIDType,
                    sBeginDate,
                    sEndDate,
                    nStaNum,
                    nTerminalNum,
                    nDealerNum}, callback, asyncState);
    }
    
    /// <remarks/>
    public string EndGetPaymentBooks(System.IAsyncResult asyncResult, out string Data) {
        object[] results = this.EndInvoke(asyncResult);
        Data = ((string)(results[1]));
        return ((string)(results[0]));
    }

    /// <remarks/>
    public void GetPaymentBooksAsync(string sIDNo, int nIDType, string sBeginDate, string sEndDate, int nStaNum, int nTerminalNum, int nDealerNum) {
        // This overload passes a null userState, so every such call shares one state key. Starting
        // a second call while one is still pending fails, so overlapping calls need the overload
        // with a distinct userState.
        this.GetPaymentBooksAsync(sIDNo, nIDType, sBeginDate, sEndDate, nStaNum, nTerminalNum, nDealerNum, null);
    }

    /// <remarks/>
    public void GetPaymentBooksAsync(string sIDNo, int nIDType, string sBeginDate, string sEndDate, int nStaNum, int nTerminalNum, int nDealerNum, object userState) {
        // The completion delegate is created on first use and then reused for every later async
        // call of this operation.
        if ((this.GetPaymentBooksOperationCompleted == null)) {
            this.GetPaymentBooksOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPaymentBooksOperationCompleted);
        }
        // InvokeAsync captures the caller's synchronization context. The completion callback is
        // posted back to it, for example to the UI thread, rather than running on an I/O thread.
        this.InvokeAsync("GetPaymentBooks", new object[] {
                    sIDNo,
                    nIDType,
                    sBeginDate,
                    sEndDate,
                    nStaNum,
                    nTerminalNum,
                    nDealerNum}, this.GetPaymentBooksOperationCompleted, userState);
    }

    /// <summary>
    /// This runs once per InvokeAsync call and forwards results, error, cancel flag and userState
    /// to the public event unchanged.
    /// </summary>
    private void OnGetPaymentBooksOperationCompleted(object arg) {
        // With no subscriber, the outcome is dropped silently, including any error.
        if ((this.GetPaymentBooksCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.InvokeCompletedEventArgs)arg;
            // Reading Result or Data on these event args rethrows the stored error, or throws if
            // the call was cancelled. Handlers should check Error and Cancelled first.
            this.GetPaymentBooksCompleted(this, new GetPaymentBooksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetPaymentBooksForXml", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetPaymentBooksForXml(string sIDNo, int nIDType, string sBeginDate, string sEndDate, int nStaNum, int nTerminalNum, int nDealerNum, out string Data) {
        // The same request as GetPaymentBooks under a separate SOAP action. Only the operation
        // name and the event differ.
        object[] results = this.Invoke("GetPaymentBooksForXml", new object[] {
                    sIDNo,
                    nIDType,
                    sBeginDate,
                    sEndDate,
                    nStaNum,
                    nTerminalNum,
                    nDealerNum});
        // Data is read at the same index as in GetPaymentBooks, so both operations return one
        // string plus one out string.
        Data = ((string)(results[1]));
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginGetPaymentBooksForXml(string sIDNo, int nIDType, string sBeginDate, string sEndDate, int nStaNum, int nTerminalNum, int nDealerNum, System.AsyncCallback callback, object asyncState) {
        // callback and asyncState pass through untouched. asyncState comes back on the
        // IAsyncResult that the callback receives.
        return this.BeginInvoke("GetPaymentBooksForXml", new object[] {
                    sIDNo,
                    nIDType,
                    sBeginDate,
                    sEndDate,
                    nStaNum,
                    nTerminalNum,
                    nDealerNum}, callback, asyncState);
    }
    
    /// <remarks/>
    public string EndGetPaymentBooksForXml(System.IAsyncResult asyncResult, out string Data) {
        // EndInvoke must be given the IAsyncResult from the matching Begin call. It blocks until
        // the response arrives and rethrows any fault.
        object[] results = this.EndInvoke(asyncResult);
        Data = ((string)(results[1]));
        return ((string)(results[0]));
    }

    /// <remarks/>
    public void GetPaymentBooksForXmlAsync(string sIDNo, int nIDType, string sBeginDate, string sEndDate, int nStaNum, int nTerminalNum, int nDealerNum) {
        this.GetPaymentBooksForXmlAsync(sIDNo, nIDType, sBeginDate, sEndDate, nStaNum, nTerminalNum, nDealerNum, null);
    }

    /// <remarks/>
    public void GetPaymentBooksForXmlAsync(string sIDNo, int nIDType, string sBeginDate, string sEndDate, int nStaNum, int nTerminalNum, int nDealerNum, object userState) {
        // A separate cached delegate per operation keeps the events of different operations apart.
        if ((this.GetPaymentBooksForXmlOperationCompleted == null)) {
            this.GetPaymentBooksForXmlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPaymentBooksForXmlOperationCompleted);
        }
        this.InvokeAsync("GetPaymentBooksForXml", new object[] {
                    sIDNo,
                    nIDType,
                    sBeginDate,
                    sEndDate,
                    nStaNum,
                    nTerminalNum,
                    nDealerNum}, this.GetPaymentBooksForXmlOperationCompleted, userState);
    }

    private void OnGetPaymentBooksForXmlOperationCompleted(object arg) {
        if ((this.GetPaymentBooksForXmlCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.InvokeCompletedEventArgs)arg;
            this.GetPaymentBooksForXmlCompleted(this, new GetPaymentBooksForXmlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GrantSubsidy", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GrantSubsidy(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nEWalletNum, int nMonSubsidy) {
        // The arguments must stay in this order: sIDNo, nIDType, nStaNum, nOptNum, nEWalletNum,
        // nMonSubsidy.
        object[] results = this.Invoke("GrantSubsidy", new object[] {
                    sIDNo,
                    nIDType,
                    nStaNum,
                    nOptNum,
                    nEWalletNum,
                    nMonSubsidy});
        // This operation has no out parameters, so the response holds only index 0.
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginGrantSubsidy(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nEWalletNum, int nMonSubsidy, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GrantSubsidy", new object[] {
                    sIDNo,
                    nIDType,
                    nStaNum,
                    nOptNum,
                    nEWalletNum,
                    nMonSubsidy}, callback, asyncState);
    }
    
    /// <remarks/>
    public string EndGrantSubsidy(System.IAsyncResult asyncResult) {
        // Unlike the other End methods, this one reads only index 0, matching GrantSubsidy's
        // single return value.
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public void GrantSubsidyAsync(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nEWalletNum, int nMonSubsidy) {
        this.GrantSubsidyAsync(sIDNo, nIDType, nStaNum, nOptNum, nEWalletNum, nMonSubsidy, null);
    }

    /// <remarks/>
    public void GrantSubsidyAsync(string sIDNo, int nIDType, int nStaNum, int nOptNum, int nEWalletNum, int nMonSubsidy, object userState) {
        if ((this.GrantSubsidyOperationCompleted == null)) {
            this.GrantSubsidyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGrantSubsidyOperationCompleted);
        }
        this.InvokeAsync("GrantSubsidy", new object[] {
                    sIDNo,
                    nIDType,
                    nStaNum,
                    nOptNum,
                    nEWalletNum,
                    nMonSubsidy}, this.GrantSubsidyOperationCompleted, userState);
    }

    private void OnGrantSubsidyOperationCompleted(object arg) {
        if ((this.GrantSubsidyCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.InvokeCompletedEventArgs)arg;
            this.GrantSubsidyCompleted(this, new GrantSubsidyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetErrTxt", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetErrTxt(string sErrCode, out string sErrTxt) {
        object[] results = this.Invoke("GetErrTxt", new object[] {
                    sErrCode});
        // sErrTxt sits at index 1 because it is the first out parameter. The result string itself
        // stays at index 0.
        sErrTxt = ((string)(results[1]));
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginGetErrTxt(string sErrCode, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GetErrTxt", new object[] {
                    sErrCode}, callback, asyncState);
    }
    
    /// <remarks/>
    public string EndGetErrTxt(System.IAsyncResult asyncResult, out string sErrTxt) {
        object[] results = this.EndInvoke(asyncResult);
        sErrTxt = ((string)(results[1]));
        return ((string)(results[0]));
    }

    /// <remarks/>
    public void GetErrTxtAsync(string sErrCode) {
        this.GetErrTxtAsync(sErrCode, null);
    }

    /// <remarks/>
    public void GetErrTxtAsync(string sErrCode, object userState) {
        if ((this.GetErrTxtOperationCompleted == null)) {
            this.GetErrTxtOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetErrTxtOperationCompleted);
        }
        this.InvokeAsync("GetErrTxt", new object[] {
                    sErrCode}, this.GetErrTxtOperationCompleted, userState);
    }

    private void OnGetErrTxtOperationCompleted(object arg) {
        if ((this.GetErrTxtCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.InvokeCompletedEventArgs)arg;
            this.GetErrTxtCompleted(this, new GetErrTxtCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetQRCode", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetQRCode(string sIDNo, int nIDType, out string sQRCode) {
        // Only sIDNo and nIDType are sent. nIDType tells the service how to read sIDNo, as in the
        // other operations that take this pair.
        object[] results = this.Invoke("GetQRCode", new object[] {
                    sIDNo,
                    nIDType});
        sQRCode = ((string)(results[1]));
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginGetQRCode(string sIDNo, int nIDType, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GetQRCode", new object[] {
                    sIDNo,
                    nIDType}, callback, asyncState);
    }
    
    /// <remarks/>
    public string EndGetQRCode(System.IAsyncResult asyncResult, out string sQRCode) {
        object[] results = this.EndInvoke(asyncResult);
        sQRCode = ((string)(results[1]));
        return ((string)(results[0]));
    }

    /// <remarks/>
    public void GetQRCodeAsync(string sIDNo, int nIDType) {
        this.GetQRCodeAsync(sIDNo, nIDType, null);
    }

    /// <remarks/>
    public void GetQRCodeAsync(string sIDNo, int nIDType, object userState) {
        if ((this.GetQRCodeOperationCompleted == null)) {
            this.GetQRCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetQRCodeOperationCompleted);
        }
        this.InvokeAsync("GetQRCode", new object[] {
                    sIDNo,
                    nIDType}, this.GetQRCodeOperationCompleted, userState);
    }

    private void OnGetQRCodeOperationCompleted(object arg) {
        if ((this.GetQRCodeCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.InvokeCompletedEventArgs)arg;
            this.GetQRCodeCompleted(this, new GetQRCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetPerInfo", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetPerInfo(string sQRCode, out string sJsonData) {
        // The QR code string is sent as given, and the reply text comes back in sJsonData at index
        // 1.
        object[] results = this.Invoke("GetPerInfo", new object[] {
                    sQRCode});
        sJsonData = ((string)(results[1]));
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginGetPerInfo(string sQRCode, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GetPerInfo", new object[] {
                    sQRCode}, callback, asyncState);
    }
    
    /// <remarks/>
    public string EndGetPerInfo(System.IAsyncResult asyncResult, out string sJsonData) {
        object[] results = this.EndInvoke(asyncResult);
        sJsonData = ((string)(results[1]));
        return ((string)(results[0]));
    }

    /// <remarks/>
    public void GetPerInfoAsync(string sQRCode) {
        this.GetPerInfoAsync(sQRCode, null);
    }

    /// <remarks/>
    public void GetPerInfoAsync(string sQRCode, object userState) {
        // The delegate is cached the same way as for the other operations, so every
        // GetPerInfoAsync call raises the same GetPerInfoCompleted event.
        if ((this.GetPerInfoOperationCompleted == null)) {
            this.GetPerInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPerInfoOperationCompleted);
        }
        this.InvokeAsync("GetPerInfo", new object[] {
                    sQRCode}, this.GetPerInfoOperationCompleted, userState);
    }

    private void OnGetPerInfoOperationCompleted(object arg) {
        if ((this.GetPerInfoCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.InvokeCompletedEventArgs)arg;
            this.GetPerInfoCompleted(this, new GetPerInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
}
}
