/*
 * Calls a remote SOAP service to read an account-info version and a black-list change version,
 * fetch black-list changes for a given int version in two formats, upload account details and a
 * picture, and delete a picture. Most operations come in three shapes: a blocking call through
 * Invoke, a Begin/End pair through BeginInvoke and EndInvoke, and an event-based Async call
 * through InvokeAsync. Every shape gets back an object array whose element 0 is the operation's
 * return string, followed by any out values in order. Each event-based operation keeps its own
 * SendOrPostCallback field, created on first use, which relays completion to that operation's
 * Completed event. Calls marked with the SoapHeader attribute read SecurityHeaderValue when the
 * request is built.
 */
namespace Ixdenex.MiddleWare.Service {
    
    
    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The SOAP header is filled from this client's SecurityHeaderValue member at call time, so
        /// it must be set before calling, or the request goes out without the security header.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetAccInfoVersion", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAccInfoVersion(out int Version) {
            // Invoke returns the wrapped response in declaration order: the string return value at
            // index 0, then the out parameters, so results[1] is Version.
            object[] results = this.Invoke("GetAccInfoVersion", new object[0]);
            // An unboxing cast, so a response whose second element is missing or not an int throws
            // here instead of returning a default.
            Version = ((int)(results[1]));
            // The return string is read last; a null in results[0] casts to a null string without
            // error, unlike the int unboxing above.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Begin/End pair: the out value is only available from EndGetAccInfoVersion, which must be
        /// called with the same IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginGetAccInfoVersion(System.AsyncCallback callback, object asyncState) {
            // No arguments are sent, so an empty array is passed; the returned IAsyncResult can be
            // polled, waited on or handed to EndGetAccInfoVersion.
            return this.BeginInvoke("GetAccInfoVersion", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the call finishes if it has not already, then unpacks the same result
        /// layout as the synchronous form.
        /// </summary>
        public string EndGetAccInfoVersion(System.IAsyncResult asyncResult, out int Version) {
            // EndInvoke rethrows any SOAP or transport failure from the call, so exceptions
            // surface here, not in the Begin method.
            object[] results = this.EndInvoke(asyncResult);
            Version = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Forwards a null userState; the result only reaches the caller through the
        /// GetAccInfoVersionCompleted event.
        /// </summary>
        public void GetAccInfoVersionAsync() {
            this.GetAccInfoVersionAsync(null);
        }
        
        public void GetAccInfoVersionAsync(object userState) {
            // The SendOrPostCallback is created once and reused by later calls, so every call to
            // this operation reports through the same handler.
            if ((this.GetAccInfoVersionOperationCompleted == null)) {
                // Binding the private handler once means every completion passes through
                // OnGetAccInfoVersionOperationCompleted before any subscriber sees it.
                this.GetAccInfoVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccInfoVersionOperationCompleted);
            }
            // With no userState, several overlapping calls cannot be told apart in the completed
            // event.
            this.InvokeAsync("GetAccInfoVersion", new object[0], this.GetAccInfoVersionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raised on the context captured by InvokeAsync; with no subscriber the result, including
        /// any error, is silently dropped.
        /// </summary>
        private void OnGetAccInfoVersionOperationCompleted(object arg) {
            // Subscribers are checked when the call completes, not when it starts, so a handler
            // added while the call is running still receives the result.
            if ((this.GetAccInfoVersionCompleted != null)) {
                // Results is read inside the event args; when Error is set or the call was
                // cancelled, reading the typed result is expected to throw rather than return
                // data.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The raw Results array, the error, the cancel flag and the userState are passed
                // unchanged into the operation's own event-args type, with this client as sender.
                this.GetAccInfoVersionCompleted(this, new GetAccInfoVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The same security header rule applies to every call below that carries this attribute.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetBlackListChg", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetBlackListChg(int version, out string Data) {
            // The single int version is the only request value and is boxed into the argument
            // array.
            object[] results = this.Invoke("GetBlackListChg", new object[] {
                        version});
            // results[1] holds the Data out parameter; results[0] holds the return string.
            Data = ((string)(results[1]));
            // Both slots hold strings, so these are reference casts: a null in either slot comes
            // back as null rather than throwing.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Sends the same single-argument request as GetBlackListChg without waiting; Data can only
        /// be collected through EndGetBlackListChg.
        /// </summary>
        public System.IAsyncResult BeginGetBlackListChg(int version, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetBlackListChg", new object[] {
                        version}, callback, asyncState);
        }
        
        /// <summary>
        /// Data is only filled here, after the asynchronous call has finished.
        /// </summary>
        public string EndGetBlackListChg(System.IAsyncResult asyncResult, out string Data) {
            object[] results = this.EndInvoke(asyncResult);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Forwards null as userState to the two-argument overload.
        /// </summary>
        public void GetBlackListChgAsync(int version) {
            this.GetBlackListChgAsync(version, null);
        }
        
        /// <summary>
        /// Shares the cached callback pattern: the handler field is created on the first call only.
        /// </summary>
        public void GetBlackListChgAsync(int version, object userState) {
            if ((this.GetBlackListChgOperationCompleted == null)) {
                // This field is separate from the other operations' callback fields, so each
                // operation's completions go to its own event.
                this.GetBlackListChgOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBlackListChgOperationCompleted);
            }
            // The version is boxed into the array at call time, so later changes to the caller's
            // variable do not alter the request.
            this.InvokeAsync("GetBlackListChg", new object[] {
                        version}, this.GetBlackListChgOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when InvokeAsync finishes; it does nothing unless GetBlackListChgCompleted has a
        /// subscriber.
        /// </summary>
        private void OnGetBlackListChgOperationCompleted(object arg) {
            if ((this.GetBlackListChgCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The Results array is passed on unchanged, together with the error and
                // cancellation state.
                this.GetBlackListChgCompleted(this, new GetBlackListChgCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same request shape as GetBlackListChg, one int in and a return string plus Data out, but
        /// sent under its own SOAP action and operation name, so the service treats the two as
        /// separate calls.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetBlackListChgForXml", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetBlackListChgForXml(int version, out string Data) {
            object[] results = this.Invoke("GetBlackListChgForXml", new object[] {
                        version});
            // Data is taken from results[1], the same position as in GetBlackListChg.
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetBlackListChgForXml(int version, System.AsyncCallback callback, object asyncState) {
            // Starts the ForXml request without blocking; the IAsyncResult must be passed to
            // EndGetBlackListChgForXml to get Data.
            return this.BeginInvoke("GetBlackListChgForXml", new object[] {
                        version}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the call is done if needed; a failure raised during the call surfaces as an
        /// exception here.
        /// </summary>
        public string EndGetBlackListChgForXml(System.IAsyncResult asyncResult, out string Data) {
            object[] results = this.EndInvoke(asyncResult);
            Data = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Forwards null as userState, so completions of overlapping calls carry no distinguishing
        /// state.
        /// </summary>
        public void GetBlackListChgForXmlAsync(int version) {
            this.GetBlackListChgForXmlAsync(version, null);
        }
        
        public void GetBlackListChgForXmlAsync(int version, object userState) {
            if ((this.GetBlackListChgForXmlOperationCompleted == null)) {
                // The cached callback is used for this operation only and routes to
                // GetBlackListChgForXmlCompleted.
                this.GetBlackListChgForXmlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBlackListChgForXmlOperationCompleted);
            }
            this.InvokeAsync("GetBlackListChgForXml", new object[] {
                        version}, this.GetBlackListChgForXmlOperationCompleted, userState);
        }
        
        /// <summary>
        /// Relays completion to GetBlackListChgForXmlCompleted and drops it when nothing is
        /// subscribed.
        /// </summary>
        private void OnGetBlackListChgForXmlOperationCompleted(object arg) {
            if ((this.GetBlackListChgForXmlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBlackListChgForXmlCompleted(this, new GetBlackListChgForXmlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes no arguments and returns an int Version in results[1], like GetAccInfoVersion but
        /// under a different operation name and SOAP action.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/GetBlackListChgVersion", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetBlackListChgVersion(out int Version) {
            object[] results = this.Invoke("GetBlackListChgVersion", new object[0]);
            // results[1] is the Version out parameter; a non-int value throws on unboxing.
            Version = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetBlackListChgVersion(System.AsyncCallback callback, object asyncState) {
            // The empty argument array matches the synchronous form, which also sends no values.
            return this.BeginInvoke("GetBlackListChgVersion", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Reads Version with the same unboxing cast as the synchronous form, so a missing or
        /// non-int value throws here.
        /// </summary>
        public string EndGetBlackListChgVersion(System.IAsyncResult asyncResult, out int Version) {
            object[] results = this.EndInvoke(asyncResult);
            Version = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Forwards a null userState to the overload below.
        /// </summary>
        public void GetBlackListChgVersionAsync() {
            this.GetBlackListChgVersionAsync(null);
        }
        
        public void GetBlackListChgVersionAsync(object userState) {
            if ((this.GetBlackListChgVersionOperationCompleted == null)) {
                this.GetBlackListChgVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBlackListChgVersionOperationCompleted);
            }
            // userState travels with the call and is handed back in the completion event, which
            // lets callers match results to requests.
            this.InvokeAsync("GetBlackListChgVersion", new object[0], this.GetBlackListChgVersionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Relays completion to GetBlackListChgVersionCompleted only when a handler is attached.
        /// </summary>
        private void OnGetBlackListChgVersionOperationCompleted(object arg) {
            if ((this.GetBlackListChgVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBlackListChgVersionCompleted(this, new GetBlackListChgVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The two ints come first, then twenty strings, then the two DateTime values; in a wrapped
        /// literal request the parameter names become element names, so renaming a parameter
        /// changes the message.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/UploadAccInfo", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UploadAccInfo(int operatorNum, int stanum, string sThirdID, string sPerCode, string sAreaNo, string sAccName, string sDepNo, string sClsNo, string sAccSex, string sMobileCode, string sEMail, string sPostCode, string sCertType, string sCertCode, string sArcClass, string sNation, string sPolity, string sDuty, string sTech, string sPost, System.DateTime dtEnterTime, System.DateTime dtBirthDay, out int nAccNum) {
            // Twenty-two values are sent; adding, dropping or reordering one here without doing
            // the same in the Begin and Async forms makes the three forms send different requests.
            object[] results = this.Invoke("UploadAccInfo", new object[] {
                        operatorNum,
                        stanum,
                        sThirdID,
                        sPerCode,
                        sAreaNo,
                        sAccName,
                        sDepNo,
                        sClsNo,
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
            // nAccNum is the number the service reports for the uploaded account, returned as the
            // second result.
            nAccNum = ((int)(results[1]));
            // The return string is read after nAccNum is set; if the unboxing above fails, the
            // caller gets an exception and no return value.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Must keep the same parameter list and order as UploadAccInfo so both forms send the same
        /// request.
        /// </summary>
        public System.IAsyncResult BeginUploadAccInfo(int operatorNum, int stanum, string sThirdID, string sPerCode, string sAreaNo, string sAccName, string sDepNo, string sClsNo, string sAccSex, string sMobileCode, string sEMail, string sPostCode, string sCertType, string sCertCode, string sArcClass, string sNation, string sPolity, string sDuty, string sTech, string sPost, System.DateTime dtEnterTime, System.DateTime dtBirthDay, System.AsyncCallback callback, object asyncState) {
            // The argument array matches the synchronous call item for item; callback and
            // asyncState are not part of the request.
            return this.BeginInvoke("UploadAccInfo", new object[] {
                        operatorNum,
                        stanum,
                        sThirdID,
                        sPerCode,
                        sAreaNo,
                        sAccName,
                        sDepNo,
                        sClsNo,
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
        
        /// <summary>
        /// Blocks until the upload finishes if needed, then reads nAccNum from results[1] with the
        /// same unboxing cast as the synchronous form.
        /// </summary>
        public string EndUploadAccInfo(System.IAsyncResult asyncResult, out int nAccNum) {
            object[] results = this.EndInvoke(asyncResult);
            nAccNum = ((int)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Passes null as userState, so overlapping uploads cannot be matched to their completion
        /// events.
        /// </summary>
        public void UploadAccInfoAsync(int operatorNum, int stanum, string sThirdID, string sPerCode, string sAreaNo, string sAccName, string sDepNo, string sClsNo, string sAccSex, string sMobileCode, string sEMail, string sPostCode, string sCertType, string sCertCode, string sArcClass, string sNation, string sPolity, string sDuty, string sTech, string sPost, System.DateTime dtEnterTime, System.DateTime dtBirthDay) {
            // Every field is forwarded unchanged; only userState is fixed to null.
            this.UploadAccInfoAsync(operatorNum, stanum, sThirdID, sPerCode, sAreaNo, sAccName, sDepNo, sClsNo, sAccSex, sMobileCode, sEMail, sPostCode, sCertType, sCertCode, sArcClass, sNation, sPolity, sDuty, sTech, sPost, dtEnterTime, dtBirthDay, null);
        }
        
        /// <summary>
        /// The argument array must stay in the same order as in UploadAccInfo.
        /// </summary>
        public void UploadAccInfoAsync(int operatorNum, int stanum, string sThirdID, string sPerCode, string sAreaNo, string sAccName, string sDepNo, string sClsNo, string sAccSex, string sMobileCode, string sEMail, string sPostCode, string sCertType, string sCertCode, string sArcClass, string sNation, string sPolity, string sDuty, string sTech, string sPost, System.DateTime dtEnterTime, System.DateTime dtBirthDay, object userState) {
            // The upload's callback is created on the first asynchronous upload and reused after
            // that.
            if ((this.UploadAccInfoOperationCompleted == null)) {
                this.UploadAccInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadAccInfoOperationCompleted);
            }
            // The ints and DateTime values are boxed into the array alongside the strings, and all
            // twenty-two go into the same request.
            this.InvokeAsync("UploadAccInfo", new object[] {
                        operatorNum,
                        stanum,
                        sThirdID,
                        sPerCode,
                        sAreaNo,
                        sAccName,
                        sDepNo,
                        sClsNo,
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
                        dtBirthDay}, this.UploadAccInfoOperationCompleted, userState);
        }
        
        /// <summary>
        /// Relays completion to UploadAccInfoCompleted when a handler is attached; otherwise the
        /// result, including any error, is discarded.
        /// </summary>
        private void OnUploadAccInfoOperationCompleted(object arg) {
            if ((this.UploadAccInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UploadAccInfoCompleted(this, new UploadAccInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends one string, sThirdID, and gets back only a string, so this operation has no out
        /// parameter.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/DeleteAccPic", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteAccPic(string sThirdID) {
            object[] results = this.Invoke("DeleteAccPic", new object[] {
                        sThirdID});
            // Only index 0 is read, since this operation returns no out values.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginDeleteAccPic(string sThirdID, System.AsyncCallback callback, object asyncState) {
            // Starts DeleteAccPic without blocking; the result string comes from EndDeleteAccPic.
            return this.BeginInvoke("DeleteAccPic", new object[] {
                        sThirdID}, callback, asyncState);
        }
        
        /// <summary>
        /// Unlike the other End methods this one has no out parameter and returns only the string
        /// at index 0.
        /// </summary>
        public string EndDeleteAccPic(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Forwards null as userState to the two-argument overload.
        /// </summary>
        public void DeleteAccPicAsync(string sThirdID) {
            this.DeleteAccPicAsync(sThirdID, null);
        }
        
        /// <summary>
        /// Reuses one cached callback for all DeleteAccPic calls.
        /// </summary>
        public void DeleteAccPicAsync(string sThirdID, object userState) {
            if ((this.DeleteAccPicOperationCompleted == null)) {
                this.DeleteAccPicOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteAccPicOperationCompleted);
            }
            // The identifier is the only request value, placed in the array exactly as in the
            // synchronous call.
            this.InvokeAsync("DeleteAccPic", new object[] {
                        sThirdID}, this.DeleteAccPicOperationCompleted, userState);
        }
        
        /// <summary>
        /// Relays completion to DeleteAccPicCompleted, and does nothing when no handler is
        /// attached.
        /// </summary>
        private void OnDeleteAccPicOperationCompleted(object arg) {
            if ((this.DeleteAccPicCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteAccPicCompleted(this, new DeleteAccPicCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The XmlElement attribute sends bytePic as a base64Binary element, so the byte array
        /// travels as base64 text in the SOAP body.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mirolin.com/UploadAccPic", RequestNamespace="http://www.mirolin.com/", ResponseNamespace="http://www.mirolin.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UploadAccPic(string sThirdID, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] bytePic) {
            // The identifier comes before the bytes, matching the service's parameter order.
            object[] results = this.Invoke("UploadAccPic", new object[] {
                        sThirdID,
                        bytePic});
            // Returns only the string at index 0; no out value comes back from a picture upload.
            return ((string)(results[0]));
        }
    }
}
