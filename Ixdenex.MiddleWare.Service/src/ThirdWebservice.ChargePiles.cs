/*
 * Calls a remote SOAP service through the SoapHttpClientProtocol base for four operations: one
 * sends a door configuration, and three fetch area lists, charge pile lists and paged personal
 * records. Each operation can be called three ways: a blocking call, a Begin/End pair for the
 * IAsyncResult pattern, and an Async method that reports through a Completed event. Every path
 * passes the method name and an argument array to the base class. The reply comes back as an
 * object array whose first slot is the return value and whose later slots are the out parameters
 * in declared order. The Async path creates one SendOrPostCallback per operation on first use and
 * shares it with every later call.
 */
using System;
using System.Threading;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Ixdenex.MiddleWare.Service {
public partial class ThirdWebservice : SoapHttpClientProtocol {

	/// <summary>
	/// Runs when an EntranceAuthority request started with InvokeAsync finishes. If no handler is
	/// attached, the outcome is dropped; otherwise the results, error, cancel flag and user state
	/// are rewrapped in that operation's own event args.
	/// </summary>
	private void OnEntranceAuthorityOperationCompleted(object arg) {
		if ((this.EntranceAuthorityCompleted != null)) {
			InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
			this.EntranceAuthorityCompleted(this, new EntranceAuthorityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
		}
	}

	/// <summary>
	/// The SoapHeader attribute makes the base send the value held in the SecurityHeaderValue
	/// member as a header on this request. The literal, wrapped style sends the four arguments as
	/// child elements of one AddAccDoorConfig element.
	/// </summary>
	[SoapHeader("SecurityHeaderValue")]
	[SoapDocumentMethod("http://www.mirolin.com/AddAccDoorConfig", RequestNamespace = "http://www.mirolin.com/", ResponseNamespace = "http://www.mirolin.com/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public string AddAccDoorConfig(string sAccNum, int nStrategyNum, string sDoorNum, int nOptType) {
		// The entries must follow the parameter order of the operation, because the base maps them
		// to parameters by position.
		object[] results = this.Invoke("AddAccDoorConfig", new object[] {
					sAccNum,
					nStrategyNum,
					sDoorNum,
					nOptType});
		// With no out parameters, the reply array holds just the return string in slot 0.
		return ((string)(results[0]));
	}

	/// <summary>
	/// Starts the request without blocking. The returned handle must later go to
	/// EndAddAccDoorConfig to get the string or the error.
	/// </summary>
	public IAsyncResult BeginAddAccDoorConfig(string sAccNum, int nStrategyNum, string sDoorNum, int nOptType, AsyncCallback callback, object asyncState) {
		return this.BeginInvoke("AddAccDoorConfig", new object[] {
					sAccNum,
					nStrategyNum,
					sDoorNum,
					nOptType}, callback, asyncState);
	}

	/// <summary>
	/// Waits if the request is still running, then gives the same result the blocking call would.
	/// </summary>
	public string EndAddAccDoorConfig(IAsyncResult asyncResult) {
		object[] results = this.EndInvoke(asyncResult);
		return ((string)(results[0]));
	}

	/// <summary>
	/// Passes a null user state, so this call can't be told apart from others in the Completed
	/// event or cancelled by its state.
	/// </summary>
	public void AddAccDoorConfigAsync(string sAccNum, int nStrategyNum, string sDoorNum, int nOptType) {
		this.AddAccDoorConfigAsync(sAccNum, nStrategyNum, sDoorNum, nOptType, null);
	}

	public void AddAccDoorConfigAsync(string sAccNum, int nStrategyNum, string sDoorNum, int nOptType, object userState) {
		// The callback is made only when the field is null and is then kept, so repeated calls
		// reuse one delegate.
		if ((this.AddAccDoorConfigOperationCompleted == null)) {
			this.AddAccDoorConfigOperationCompleted = new SendOrPostCallback(this.OnAddAccDoorConfigOperationCompleted);
		}
		this.InvokeAsync("AddAccDoorConfig", new object[] {
					sAccNum,
					nStrategyNum,
					sDoorNum,
					nOptType}, this.AddAccDoorConfigOperationCompleted, userState);
	}

	/// <summary>
	/// Converts the base's InvokeCompletedEventArgs into AddAccDoorConfigCompletedEventArgs and
	/// raises the event, but only when a handler is subscribed.
	/// </summary>
	private void OnAddAccDoorConfigOperationCompleted(object arg) {
		if ((this.AddAccDoorConfigCompleted != null)) {
			InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
			this.AddAccDoorConfigCompleted(this, new AddAccDoorConfigCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
		}
	}

	[SoapHeader("SecurityHeaderValue")]
	[SoapDocumentMethod("http://www.mirolin.com/CpGetAreaInfoList", RequestNamespace = "http://www.mirolin.com/", ResponseNamespace = "http://www.mirolin.com/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public string CpGetAreaInfoList(out string result) {
		// No arguments are sent, yet the reply carries two strings.
		object[] results = this.Invoke("CpGetAreaInfoList", new object[0]);
		// Slot 1 feeds the out value and slot 0 the return, so a reply array {r, x} yields return
		// r and result x.
		result = ((string)(results[1]));
		return ((string)(results[0]));
	}

	public IAsyncResult BeginCpGetAreaInfoList(AsyncCallback callback, object asyncState) {
		return this.BeginInvoke("CpGetAreaInfoList", new object[0], callback, asyncState);
	}

	/// <summary>
	/// Reads the out value from the same slot as the blocking call, so both paths give matching
	/// pairs.
	/// </summary>
	public string EndCpGetAreaInfoList(IAsyncResult asyncResult, out string result) {
		object[] results = this.EndInvoke(asyncResult);
		result = ((string)(results[1]));
		return ((string)(results[0]));
	}

	public void CpGetAreaInfoListAsync() {
		this.CpGetAreaInfoListAsync(null);
	}

	public void CpGetAreaInfoListAsync(object userState) {
		if ((this.CpGetAreaInfoListOperationCompleted == null)) {
			this.CpGetAreaInfoListOperationCompleted = new SendOrPostCallback(this.OnCpGetAreaInfoListOperationCompleted);
		}
		// The completion delegate is posted back through the base's async machinery, which is
		// where the Completed event is then raised.
		this.InvokeAsync("CpGetAreaInfoList", new object[0], this.CpGetAreaInfoListOperationCompleted, userState);
	}

	private void OnCpGetAreaInfoListOperationCompleted(object arg) {
		if ((this.CpGetAreaInfoListCompleted != null)) {
			InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
			this.CpGetAreaInfoListCompleted(this, new CpGetAreaInfoListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
		}
	}

	[SoapHeader("SecurityHeaderValue")]
	[SoapDocumentMethod("http://www.mirolin.com/CpGetChargePileInfoList", RequestNamespace = "http://www.mirolin.com/", ResponseNamespace = "http://www.mirolin.com/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public string CpGetChargePileInfoList(string fullPath, out string result) {
		// fullPath is the only argument sent; no check is made on it here.
		object[] results = this.Invoke("CpGetChargePileInfoList", new object[] {
					fullPath});
		result = ((string)(results[1]));
		return ((string)(results[0]));
	}

	public IAsyncResult BeginCpGetChargePileInfoList(string fullPath, AsyncCallback callback, object asyncState) {
		return this.BeginInvoke("CpGetChargePileInfoList", new object[] {
					fullPath}, callback, asyncState);
	}

	/// <summary>
	/// The reply layout is the same as in CpGetChargePileInfoList: out value in slot 1, return in
	/// slot 0.
	/// </summary>
	public string EndCpGetChargePileInfoList(IAsyncResult asyncResult, out string result) {
		object[] results = this.EndInvoke(asyncResult);
		result = ((string)(results[1]));
		return ((string)(results[0]));
	}

	public void CpGetChargePileInfoListAsync(string fullPath) {
		this.CpGetChargePileInfoListAsync(fullPath, null);
	}

	public void CpGetChargePileInfoListAsync(string fullPath, object userState) {
		if ((this.CpGetChargePileInfoListOperationCompleted == null)) {
			this.CpGetChargePileInfoListOperationCompleted = new SendOrPostCallback(this.OnCpGetChargePileInfoListOperationCompleted);
		}
		this.InvokeAsync("CpGetChargePileInfoList", new object[] {
					fullPath}, this.CpGetChargePileInfoListOperationCompleted, userState);
	}

	private void OnCpGetChargePileInfoListOperationCompleted(object arg) {
		if ((this.CpGetChargePileInfoListCompleted != null)) {
			InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
			this.CpGetChargePileInfoListCompleted(this, new CpGetChargePileInfoListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
		}
	}

	[SoapHeader("SecurityHeaderValue")]
	[SoapDocumentMethod("http://www.mirolin.com/CPPersonalRecords", RequestNamespace = "http://www.mirolin.com/", ResponseNamespace = "http://www.mirolin.com/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public string CPPersonalRecords(string no, string startNum, string endNum, out string strCount, out string result) {
		// startNum and endNum are sent as strings, not numbers, so any range or format check is
		// left to the service.
		object[] results = this.Invoke("CPPersonalRecords", new object[] {
					no,
					startNum,
					endNum});
		// The reply has three slots: the return in 0, strCount in 1 and result in 2. Reading them
		// in another order would swap the count with the data.
		strCount = ((string)(results[1]));
		result = ((string)(results[2]));
		return ((string)(results[0]));
	}

	public IAsyncResult BeginCPPersonalRecords(string no, string startNum, string endNum, AsyncCallback callback, object asyncState) {
		return this.BeginInvoke("CPPersonalRecords", new object[] {
					no,
					startNum,
					endNum}, callback, asyncState);
	}

	/// <summary>
	/// Uses the same slot order as the blocking call, so both paths give the same out values.
	/// </summary>
	public string EndCPPersonalRecords(IAsyncResult asyncResult, out string strCount, out string result) {
		object[] results = this.EndInvoke(asyncResult);
		strCount = ((string)(results[1]));
		result = ((string)(results[2]));
		return ((string)(results[0]));
	}

	public void CPPersonalRecordsAsync(string no, string startNum, string endNum) {
		this.CPPersonalRecordsAsync(no, startNum, endNum, null);
	}

	/// <summary>
	/// Only the first call sets the shared callback field; later calls just pass their own
	/// userState with the arguments.
	/// </summary>
	public void CPPersonalRecordsAsync(string no, string startNum, string endNum, object userState) {
		if ((this.CPPersonalRecordsOperationCompleted == null)) {
			this.CPPersonalRecordsOperationCompleted = new SendOrPostCallback(this.OnCPPersonalRecordsOperationCompleted);
		}
		this.InvokeAsync("CPPersonalRecords", new object[] {
					no,
					startNum,
					endNum}, this.CPPersonalRecordsOperationCompleted, userState);
	}

	/// <summary>
	/// Raises CPPersonalRecordsCompleted with the strCount and result data still inside the results
	/// array of the event args.
	/// </summary>
	private void OnCPPersonalRecordsOperationCompleted(object arg) {
		if ((this.CPPersonalRecordsCompleted != null)) {
			InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
			this.CPPersonalRecordsCompleted(this, new CPPersonalRecordsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
		}
	}

	/// <summary>
	/// Hides the base method with new but only forwards to it. A pending Async call started with
	/// the same userState is asked to stop.
	/// </summary>
	public new void CancelAsync(object userState) {
		base.CancelAsync(userState);
	}
}
}
