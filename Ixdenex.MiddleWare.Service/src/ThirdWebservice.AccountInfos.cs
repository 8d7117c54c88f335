/*
 * Wraps several remote account-information operations of a SOAP web service as local methods on a
 * partial client class. Each operation comes in three forms: a blocking call through Invoke, a
 * Begin/End pair built on IAsyncResult, and Async overloads that report back through a Completed
 * event. The blocking form and the End method unpack the same response array, where slot 0 is the
 * returned string and the later slots fill the out parameters in declaration order. The event form
 * keeps a cached callback field for each operation and an On...Completed method that turns the raw
 * completion into a typed event argument.
 */
namespace Ixdenex.MiddleWare.Service {
public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    /// <summary>
    /// Runs when an asynchronous GetAccPictures request finishes, receiving whatever the base class
    /// passed to the callback given to InvokeAsync. If no handler is subscribed, the result,
    /// including any error, is dropped without notice.
    /// </summary>
    private void OnGetAccPicturesOperationCompleted(object arg) {
        if ((this.GetAccPicturesCompleted != null)) {
            // The cast relies on the base class handing completion callbacks an
            // InvokeCompletedEventArgs; its Results, Error, Cancelled and UserState are copied
            // into the operation's own event type so handlers can read typed values.
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.GetAccPicturesCompleted(this, new GetAccPicturesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetAccPictureVersion", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetAccPictureVersion(out int Version) {
        // Sends a request with no parameters and blocks until the reply is parsed; the attributes
        // above attach the SecurityHeaderValue header and describe a wrapped literal message.
        // Invoke returns the return value at index 0, followed by each out value.
        object[] results = this.Invoke("GetAccPictureVersion", new object[0]);
        // Unboxing needs results[1] to hold a boxed int, so a null there throws instead of
        // yielding zero. If Invoke itself fails, it throws before this line and Version is never
        // assigned.
        Version = ((int)(results[1]));
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginGetAccPictureVersion(System.AsyncCallback callback, object asyncState) {
        // Starts the same request without blocking. The returned IAsyncResult must be passed to
        // EndGetAccPictureVersion to collect the reply, and callback runs when the request
        // completes.
        return this.BeginInvoke("GetAccPictureVersion", new object[0], callback, asyncState);
    }
    
    /// <remarks/>
    public string EndGetAccPictureVersion(System.IAsyncResult asyncResult, out int Version) {
        // EndInvoke waits if the call is still running and rethrows a failed request here. Its
        // array has the same layout as in the blocking form, so the index mapping in both methods
        // must change together.
        object[] results = this.EndInvoke(asyncResult);
        Version = ((int)(results[1]));
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public void GetAccPictureVersionAsync() {
        this.GetAccPictureVersionAsync(null);
    }
    
    /// <remarks/>
    public void GetAccPictureVersionAsync(object userState) {
        // The callback delegate is built once and cached in this field, so later calls reuse it
        // rather than creating a new one; every operation has its own field and its own
        // On...Completed method.
        if ((this.GetAccPictureVersionOperationCompleted == null)) {
            this.GetAccPictureVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccPictureVersionOperationCompleted);
        }
        // userState comes back unchanged in the event arguments, which lets a caller with several
        // requests in flight tell the replies apart. It is also the key that CancelAsync takes.
        this.InvokeAsync("GetAccPictureVersion", new object[0], this.GetAccPictureVersionOperationCompleted, userState);
    }
    
    /// <summary>
    /// Turns the raw completion of GetAccPictureVersion into GetAccPictureVersionCompletedEventArgs
    /// for subscribers of GetAccPictureVersionCompleted. It does nothing when there are none.
    /// </summary>
    private void OnGetAccPictureVersionOperationCompleted(object arg) {
        if ((this.GetAccPictureVersionCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.GetAccPictureVersionCompleted(this, new GetAccPictureVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetBaseAccInfos", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetBaseAccInfos(int version, int nCount, out string Data, out int nCurrVersion) {
        // version and nCount are sent in this order as the wrapped request elements. For example,
        // version 5 and nCount 100 send those two integers and get back three values: results[0]
        // as the returned string, results[1] as Data and results[2] as nCurrVersion.
        object[] results = this.Invoke("GetBaseAccInfos", new object[] {
                    version,
                    nCount});
        // Data is a reference cast, so a null element gives null Data, while the int unbox on the
        // next line throws on null.
        Data = ((string)(results[1]));
        nCurrVersion = ((int)(results[2]));
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginGetBaseAccInfos(int version, int nCount, System.AsyncCallback callback, object asyncState) {
        // The argument order must match the blocking form, because the base class maps array
        // positions to request elements.
        return this.BeginInvoke("GetBaseAccInfos", new object[] {
                    version,
                    nCount}, callback, asyncState);
    }
    
    /// <remarks/>
    public string EndGetBaseAccInfos(System.IAsyncResult asyncResult, out string Data, out int nCurrVersion) {
        // Same three-slot unpacking as GetBaseAccInfos; call this only once for each IAsyncResult
        // obtained from BeginGetBaseAccInfos.
        object[] results = this.EndInvoke(asyncResult);
        Data = ((string)(results[1]));
        nCurrVersion = ((int)(results[2]));
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public void GetBaseAccInfosAsync(int version, int nCount) {
        this.GetBaseAccInfosAsync(version, nCount, null);
    }
    
    /// <remarks/>
    public void GetBaseAccInfosAsync(int version, int nCount, object userState) {
        // The delegate is cached lazily, as in GetAccPictureVersionAsync, and shared by both
        // GetBaseAccInfosAsync overloads.
        if ((this.GetBaseAccInfosOperationCompleted == null)) {
            this.GetBaseAccInfosOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBaseAccInfosOperationCompleted);
        }
        this.InvokeAsync("GetBaseAccInfos", new object[] {
                    version,
                    nCount}, this.GetBaseAccInfosOperationCompleted, userState);
    }
    
    /// <summary>
    /// Wraps the completion in GetBaseAccInfosCompletedEventArgs. That type is expected to read
    /// Data and nCurrVersion from the same slots used above.
    /// </summary>
    private void OnGetBaseAccInfosOperationCompleted(object arg) {
        if ((this.GetBaseAccInfosCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.GetBaseAccInfosCompleted(this, new GetBaseAccInfosCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetBaseAccInfosForXml", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetBaseAccInfosForXml(int version, int nCount, out string Data, out int nCurrVersion) {
        // Same parameters and response layout as GetBaseAccInfos. Only the operation name differs,
        // and it must match the action named in the attribute above, or the wrong remote method is
        // called.
        object[] results = this.Invoke("GetBaseAccInfosForXml", new object[] {
                    version,
                    nCount});
        Data = ((string)(results[1]));
        nCurrVersion = ((int)(results[2]));
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginGetBaseAccInfosForXml(int version, int nCount, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GetBaseAccInfosForXml", new object[] {
                    version,
                    nCount}, callback, asyncState);
    }
    
    /// <remarks/>
    public string EndGetBaseAccInfosForXml(System.IAsyncResult asyncResult, out string Data, out int nCurrVersion) {
        object[] results = this.EndInvoke(asyncResult);
        // Slot 1 becomes Data and slot 2 becomes nCurrVersion, the same as in the blocking
        // GetBaseAccInfosForXml.
        Data = ((string)(results[1]));
        nCurrVersion = ((int)(results[2]));
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public void GetBaseAccInfosForXmlAsync(int version, int nCount) {
        this.GetBaseAccInfosForXmlAsync(version, nCount, null);
    }
    
    /// <remarks/>
    public void GetBaseAccInfosForXmlAsync(int version, int nCount, object userState) {
        // The callback field for this operation is separate from the one for GetBaseAccInfos, so
        // the two operations' events never mix.
        if ((this.GetBaseAccInfosForXmlOperationCompleted == null)) {
            this.GetBaseAccInfosForXmlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBaseAccInfosForXmlOperationCompleted);
        }
        this.InvokeAsync("GetBaseAccInfosForXml", new object[] {
                    version,
                    nCount}, this.GetBaseAccInfosForXmlOperationCompleted, userState);
    }
    
    /// <summary>
    /// Raises GetBaseAccInfosForXmlCompleted with the copied completion data, or drops it when
    /// nothing is subscribed.
    /// </summary>
    private void OnGetBaseAccInfosForXmlOperationCompleted(object arg) {
        if ((this.GetBaseAccInfosForXmlCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.GetBaseAccInfosForXmlCompleted(this, new GetBaseAccInfosForXmlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetCompleteAccInfos", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetCompleteAccInfos(int version, int nCount, out string Data, out int nCurrVersion) {
        // Sends version and nCount and expects a string plus Data and nCurrVersion back, with the
        // same array layout as the other account-info calls.
        object[] results = this.Invoke("GetCompleteAccInfos", new object[] {
                    version,
                    nCount});
        Data = ((string)(results[1]));
        nCurrVersion = ((int)(results[2]));
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginGetCompleteAccInfos(int version, int nCount, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GetCompleteAccInfos", new object[] {
                    version,
                    nCount}, callback, asyncState);
    }
    
    /// <remarks/>
    public string EndGetCompleteAccInfos(System.IAsyncResult asyncResult, out string Data, out int nCurrVersion) {
        // EndInvoke rethrows any failure of the request begun by BeginGetCompleteAccInfos before
        // the out values are set.
        object[] results = this.EndInvoke(asyncResult);
        Data = ((string)(results[1]));
        nCurrVersion = ((int)(results[2]));
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public void GetCompleteAccInfosAsync(int version, int nCount) {
        this.GetCompleteAccInfosAsync(version, nCount, null);
    }
    
    /// <remarks/>
    public void GetCompleteAccInfosAsync(int version, int nCount, object userState) {
        // Builds the delegate only on the first asynchronous call for this operation.
        if ((this.GetCompleteAccInfosOperationCompleted == null)) {
            this.GetCompleteAccInfosOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCompleteAccInfosOperationCompleted);
        }
        this.InvokeAsync("GetCompleteAccInfos", new object[] {
                    version,
                    nCount}, this.GetCompleteAccInfosOperationCompleted, userState);
    }
    
    /// <summary>
    /// Copies the completion into GetCompleteAccInfosCompletedEventArgs for subscribers.
    /// </summary>
    private void OnGetCompleteAccInfosOperationCompleted(object arg) {
        if ((this.GetCompleteAccInfosCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.GetCompleteAccInfosCompleted(this, new GetCompleteAccInfosCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetCompleteAccInfosForXml", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetCompleteAccInfosForXml(int version, int nCount, out string Data, out int nCurrVersion) {
        // Same shape as GetCompleteAccInfos but calls the ForXml operation. Callers get Data as a
        // string in both cases, and any parsing of it is left to them.
        object[] results = this.Invoke("GetCompleteAccInfosForXml", new object[] {
                    version,
                    nCount});
        Data = ((string)(results[1]));
        nCurrVersion = ((int)(results[2]));
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginGetCompleteAccInfosForXml(int version, int nCount, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GetCompleteAccInfosForXml", new object[] {
                    version,
                    nCount}, callback, asyncState);
    }
    
    /// <remarks/>
    public string EndGetCompleteAccInfosForXml(System.IAsyncResult asyncResult, out string Data, out int nCurrVersion) {
        // Unpacks slot 0 as the return value, slot 1 as Data and slot 2 as nCurrVersion.
        object[] results = this.EndInvoke(asyncResult);
        Data = ((string)(results[1]));
        nCurrVersion = ((int)(results[2]));
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public void GetCompleteAccInfosForXmlAsync(int version, int nCount) {
        this.GetCompleteAccInfosForXmlAsync(version, nCount, null);
    }
    
    /// <remarks/>
    public void GetCompleteAccInfosForXmlAsync(int version, int nCount, object userState) {
        // Lazily caches the callback, so repeated GetCompleteAccInfosForXmlAsync calls reuse one
        // delegate.
        if ((this.GetCompleteAccInfosForXmlOperationCompleted == null)) {
            this.GetCompleteAccInfosForXmlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCompleteAccInfosForXmlOperationCompleted);
        }
        this.InvokeAsync("GetCompleteAccInfosForXml", new object[] {
                    version,
                    nCount}, this.GetCompleteAccInfosForXmlOperationCompleted, userState);
    }
    
    /// <summary>
    /// Last completion relay in the class: it forwards results, error, cancel flag and user state
    /// to GetCompleteAccInfosForXmlCompleted handlers, if any are subscribed.
    /// </summary>
    private void OnGetCompleteAccInfosForXmlOperationCompleted(object arg) {
        if ((this.GetCompleteAccInfosForXmlCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.GetCompleteAccInfosForXmlCompleted(this, new GetCompleteAccInfosForXmlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
}
}
