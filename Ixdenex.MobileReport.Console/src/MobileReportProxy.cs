/*
 * Connects the local program to a remote report service, runs the database queries the service
 * hands out and sends the results back. Start picks one of three transports: WCF over HTTPS with
 * WSHttpBinding, WCF over HTTP with BasicHttpBinding, or form POSTs to an asmx endpoint through
 * PostWebRequest. It then starts a background thread that calls a StartMain method until it
 * succeeds, applying any database upgrade the server returns. That thread starts helper threads
 * for state checks and message sending, then polls forever, sleeping longer the older lastDateTime
 * (the time of the last handled action) gets. Each poll fetches one action or a batch, runs its
 * command in a local transaction, optionally pages, filters, sorts and sums the first table, and
 * returns the serialized result through SetAction in pieces of at most byteUnit bytes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;
using Newtonsoft.Json;
using Ixdenex.MobileReport.Abstracts;
using RalriTix.ClientModels;
using Ixdenex.MobileReport.Console.DBAccessHelper;
using Ixdenex.MobileReport.Console.LogService;
using Tiger.Utility.DbAccess;

namespace Ixdenex.MobileReport.Console
{
	/// <summary>
	/// Static fields (URLs, bindings, error counter) are shared by every instance and thread, while
	/// lastDateTime, token and WriteExceptioned belong to one instance and are read and written by
	/// that instance's polling thread.
	/// </summary>
	public class MobileReportProxy
	{
		/// <summary>
		/// Set to true by the outer catch of each action handler after its first error-log entry;
		/// this class only sets it to true. After the first failure, later failures on this
		/// instance reach only the general request log.
		/// </summary>
		private bool WriteExceptioned;

		/// <summary>
		/// Starts one day in the past so the first pass of the poll loop uses the slowest 11 second
		/// delay; each action handler overwrites it with the current time.
		/// </summary>
		private DateTime lastDateTime = DateTime.Now.AddDays(-1.0);

		/// <summary>
		/// Per-instance random value of 32 hex digits, sent with the serial number as
		/// serialNo|token on every GetAction and GetActions call.
		/// </summary>
		private string token = Guid.NewGuid().ToString("N");

		/// <summary>
		/// Set by Start and read by the WCF channel factories; being static, a second Start call on
		/// any instance overwrites it for all.
		/// </summary>
		private static string MainUrl = "";

		/// <summary>
		/// Address of the asmx endpoint used by every WebService* method; also written by Start.
		/// </summary>
		private static string WebserviceMainUrl = "";

		/// <summary>
		/// Cached by GetBinding after the first successful build and reused by every later HTTP
		/// channel factory.
		/// </summary>
		private static BasicHttpBinding _ClientBindIng = null;

		private static WSHttpBinding _ClientWsBindIng = null;

		/// <summary>
		/// Consecutive fetch failures across all polling methods and instances; any successful
		/// fetch resets it to 0, and the 151st failure in a row triggers GlobalHelper.ReRun.
		/// </summary>
		private static int ContinuousErrorNumber = 0;

		/// <summary>
		/// Largest result sent in one SetAction call, in bytes; 204800 is 200 × 1024.
		/// </summary>
		private static int byteUnit = 204800;

		/// <summary>
		/// Serializes only the action's Request with Json.NET, so the request log shows the command
		/// and parameters as received, without the response fields that are filled in later.
		/// </summary>
		private static string GetActionRequestText(ActionBase action)
		{
			return JsonConvert.SerializeObject(action.Request);
		}

		/// <summary>
		/// Builds a one-line summary for the request log: "null" for no data set, "empty" when it
		/// has no tables, otherwise one entry per table with its index and row count. For two
		/// tables of 5 and 0 rows the loop yields [0]:5 and [1]:0, each followed by the row suffix,
		/// with the comma added only from the second table on.
		/// </summary>
		private static string GetDatasetText(DataSet ds)
		{
			if (ds == null)
			{
				return "null";
			}
			if (ds.Tables.Count == 0)
			{
				return "empty";
			}
			string summary = "";
			for (int i = 0; i < ds.Tables.Count; i++)
			{
				summary += $"{((i > 0) ? "," : "")}[{i}]:{ds.Tables[i].Rows.Count}行";
			}
			return summary;
		}

		/// <summary>
		/// Lazily builds the plain HTTP binding once and caches it, raising every message size and
		/// reader quota to the type maximum and giving open, send and receive a 20 minute timeout
		/// so large result sets and slow calls are not rejected. Streamed transfer lets message
		/// bodies flow without being buffered whole. Any exception during setup is swallowed and
		/// null is returned.
		/// </summary>
		private static BasicHttpBinding GetBinding()
		{
			try
			{
				if (_ClientBindIng == null)
				{
					_ClientBindIng = new BasicHttpBinding
					{
						MaxBufferPoolSize = long.MaxValue,
						MaxReceivedMessageSize = long.MaxValue,
						MaxBufferSize = int.MaxValue
					};
					_ClientBindIng.ReaderQuotas.MaxArrayLength = int.MaxValue;
					_ClientBindIng.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
					_ClientBindIng.ReaderQuotas.MaxStringContentLength = int.MaxValue;
					_ClientBindIng.ReaderQuotas.MaxDepth = int.MaxValue;
					_ClientBindIng.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
					_ClientBindIng.OpenTimeout = TimeSpan.FromMinutes(20.0);
					_ClientBindIng.ReceiveTimeout = TimeSpan.FromMinutes(20.0);
					_ClientBindIng.SendTimeout = TimeSpan.FromMinutes(20.0);
					_ClientBindIng.TransferMode = TransferMode.Streamed;
				}
				return _ClientBindIng;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Same lazy caching for the HTTPS path, but with transport security, which requires an
		/// https address for the channel. MaxReceivedMessageSize is int.MaxValue written as a long,
		/// and unlike the HTTP binding there is no MaxBufferSize or streamed mode. Setup exceptions
		/// give null.
		/// </summary>
		private static WSHttpBinding GetWsBinding()
		{
			try
			{
				if (_ClientWsBindIng == null)
				{
					_ClientWsBindIng = new WSHttpBinding(SecurityMode.Transport)
					{
						MaxBufferPoolSize = long.MaxValue,
						MaxReceivedMessageSize = 2147483647L
					};
					_ClientWsBindIng.ReaderQuotas.MaxArrayLength = int.MaxValue;
					_ClientWsBindIng.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
					_ClientWsBindIng.ReaderQuotas.MaxStringContentLength = int.MaxValue;
					_ClientWsBindIng.ReaderQuotas.MaxDepth = int.MaxValue;
					_ClientWsBindIng.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
					_ClientWsBindIng.OpenTimeout = TimeSpan.FromMinutes(20.0);
					_ClientWsBindIng.ReceiveTimeout = TimeSpan.FromMinutes(20.0);
					_ClientWsBindIng.SendTimeout = TimeSpan.FromMinutes(20.0);
				}
				return _ClientWsBindIng;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Certificate callback that accepts a server certificate only when the platform reported
		/// no SSL policy errors. GetHttp installs it on ServicePointManager when called with
		/// checkHttpsCert false.
		/// </summary>
		private static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			return sslPolicyErrors == SslPolicyErrors.None;
		}

		/// <summary>
		/// Returns at once after launching one long-running background thread, or without doing
		/// anything when mainUrl is null or empty, or when a WCF transport is chosen and
		/// GlobalHelper._SerialNo is empty. isconcurrency selects batch polling (GetActions) over
		/// single polling (GetAction); softType only labels log entries in the Https and WebService
		/// handlers. The outer catch covers only setup before a thread starts.
		/// </summary>
		public void Start(string softType, string mainUrl, bool webservice = false, bool isconcurrency = false)
		{
			try
			{
				if (string.IsNullOrEmpty(mainUrl))
				{
					return;
				}
				// Both endpoint names are appended directly to mainUrl, so the base must already
				// end with a path separator; the asmx address is used only when webservice is
				// true, the svc address otherwise.
				WebserviceMainUrl = mainUrl + "MobileReportActionService.asmx";
				mainUrl += "MobileReportActionService.svc";
				MainUrl = mainUrl;
				if (!webservice)
				{
					if (string.IsNullOrEmpty(GlobalHelper._SerialNo))
					{
						return;
					}
					// The transport is picked by searching the lowercased address for https
					// anywhere in it: a match uses the secured WS binding, anything else the basic
					// HTTP binding.
					if (MainUrl.ToLower().Contains("https"))
					{
						new Thread((ThreadStart)delegate
						{
							try
							{
								// The factory and channel live as long as the thread, because the
								// poll loop below never ends normally; they are disposed only when
								// an exception leaves the loop.
								using (ChannelFactory<HttpsMobileReport.MobileReportActionServiceChannel> channelFactory = new ChannelFactory<HttpsMobileReport.MobileReportActionServiceChannel>(GetWsBinding(), new EndpointAddress(MainUrl)))
								{
									HttpsMobileReport.MobileReportActionServiceChannel httpsmobilereportService = channelFactory.CreateChannel();
									using (httpsmobilereportService)
									{
										// StartMain is retried every 10 minutes until it succeeds.
										// retryCount passes 2 on the third failed retry, about 30
										// minutes after the first failure, and from then on
										// GlobalHelper.ReRun is called after that and every later
										// failure while the loop keeps waiting.
										int retryCount = 0;
										while (!HttpsStartMain(httpsmobilereportService, GlobalHelper._SerialNo))
										{
											Thread.Sleep(TimeSpan.FromMinutes(10.0));
											retryCount++;
											if (retryCount > 2)
											{
												GlobalHelper.ReRun();
											}
										}
										// Helper threads start only after a successful StartMain
										// and share this channel with the poll loop: a one-time
										// CheckWechatMessage after 5 minutes, the state checker at
										// once, and the message sender after 1 minute.
										new Thread((ThreadStart)delegate
										{
											Thread.Sleep(TimeSpan.FromMinutes(5.0));
											GlobalHelper.CheckWechatMessage();
										}).Start();
										new Thread((ThreadStart)delegate
										{
											HttpsCheckInitState(httpsmobilereportService, GlobalHelper._SerialNo);
										}).Start();
										new Thread((ThreadStart)delegate
										{
											Thread.Sleep(TimeSpan.FromMinutes(1.0));
											HttpsSendWechatMessage(httpsmobilereportService);
										}).Start();
										// Polls forever with a delay chosen by the time since the
										// last handled action. An action 4 minutes ago gives 2
										// seconds, one 30 minutes ago 4 seconds, one 2 hours ago
										// 6.5 seconds, and the initial value one day back 11
										// seconds; within the first minute the delay is 500 ms.
										// Handlers on this thread update lastDateTime, so polling
										// speeds up right after activity.
										while (true)
										{
											TimeSpan idleTime = DateTime.Now - lastDateTime;
											if (idleTime.TotalDays >= 1.0)
											{
												Thread.Sleep(TimeSpan.FromSeconds(11.0));
											}
											else if (idleTime.TotalHours > 1.0)
											{
												Thread.Sleep(TimeSpan.FromSeconds(6.5));
											}
											else if (idleTime.TotalMinutes > 10.0)
											{
												Thread.Sleep(TimeSpan.FromSeconds(4.0));
											}
											else if (idleTime.TotalMinutes > 5.0)
											{
												Thread.Sleep(TimeSpan.FromSeconds(3.0));
											}
											else if (idleTime.TotalMinutes > 3.0)
											{
												Thread.Sleep(TimeSpan.FromSeconds(2.0));
											}
											else if (idleTime.TotalMinutes > 1.0)
											{
												Thread.Sleep(TimeSpan.FromSeconds(1.0));
											}
											else
											{
												Thread.Sleep(500);
											}
											// Both handlers catch their own failures, so a failed
											// poll just leads to the next sleep.
											if (isconcurrency)
											{
												HttpsStartLines(softType, httpsmobilereportService, GlobalHelper._SerialNo, token);
											}
											else
											{
												HttpsStartLine(softType, httpsmobilereportService, GlobalHelper._SerialNo, token);
											}
										}
									}
								}
							}
							catch (Exception ex)
							{
								// Reached when channel setup, StartMain retries or the poll loop
								// throw something their own handlers did not catch; the full text
								// goes to the general log and the message to the error log before
								// ReRun is called.
								LogHelper.WriteLog("手机报表运行异常1", ex.ToString());
								LogHelper.WriteErrorLog("[手机报表运行异常1]", ex.Message);
								GlobalHelper.ReRun();
							}
						}).Start();
					}
					else
					{
						// Plain HTTP path; the same flow as the HTTPS path above but with the
						// basic binding and the Http* handlers, which take no softType, so their
						// log entries carry fixed labels.
						new Thread((ThreadStart)delegate
						{
							try
							{
								using (ChannelFactory<HttpMobileReport.MobileReportActionServiceChannel> channelFactory2 = new ChannelFactory<HttpMobileReport.MobileReportActionServiceChannel>(GetBinding(), new EndpointAddress(MainUrl)))
								{
									HttpMobileReport.MobileReportActionServiceChannel mobilereportactionservicechannel = channelFactory2.CreateChannel();
									using (mobilereportactionservicechannel)
									{
										int retryCount = 0;
										while (!HttpStartMain(mobilereportactionservicechannel, GlobalHelper._SerialNo))
										{
											Thread.Sleep(TimeSpan.FromMinutes(10.0));
											retryCount++;
											if (retryCount > 2)
											{
												GlobalHelper.ReRun();
											}
										}
										new Thread((ThreadStart)delegate
										{
											Thread.Sleep(TimeSpan.FromMinutes(5.0));
											GlobalHelper.CheckWechatMessage();
										}).Start();
										new Thread((ThreadStart)delegate
										{
											HttpCheckInitState(mobilereportactionservicechannel, GlobalHelper._SerialNo);
										}).Start();
										new Thread((ThreadStart)delegate
										{
											Thread.Sleep(TimeSpan.FromMinutes(1.0));
											HttpSendWechatMessage(mobilereportactionservicechannel);
										}).Start();
										while (true)
										{
											TimeSpan idleTime = DateTime.Now - lastDateTime;
											if (idleTime.TotalDays >= 1.0)
											{
												Thread.Sleep(TimeSpan.FromSeconds(11.0));
											}
											else if (idleTime.TotalHours > 1.0)
											{
												Thread.Sleep(TimeSpan.FromSeconds(6.5));
											}
											else if (idleTime.TotalMinutes > 10.0)
											{
												Thread.Sleep(TimeSpan.FromSeconds(4.0));
											}
											else if (idleTime.TotalMinutes > 5.0)
											{
												Thread.Sleep(TimeSpan.FromSeconds(3.0));
											}
											else if (idleTime.TotalMinutes > 3.0)
											{
												Thread.Sleep(TimeSpan.FromSeconds(2.0));
											}
											else if (idleTime.TotalMinutes > 1.0)
											{
												Thread.Sleep(TimeSpan.FromSeconds(1.0));
											}
											else
											{
												Thread.Sleep(500);
											}
											if (isconcurrency)
											{
												HttpStartLines(mobilereportactionservicechannel, GlobalHelper._SerialNo, token);
											}
											else
											{
												HttpStartLine(mobilereportactionservicechannel, GlobalHelper._SerialNo, token);
											}
										}
									}
								}
							}
							catch (Exception ex)
							{
								LogHelper.WriteLog("手机报表运行异常2", ex.ToString());
								LogHelper.WriteErrorLog("[手机报表运行异常2]", ex.Message);
								GlobalHelper.ReRun();
							}
						}).Start();
					}
				}
				else
				{
					// Web service path: no channel is opened, every call is a separate POST to
					// WebserviceMainUrl through PostWebRequest, and the serial number is not
					// checked for emptiness first. Helper timing differs from the WCF paths: the
					// state checker waits 1 minute and the message sender starts at once.
					new Thread((ThreadStart)delegate
					{
						try
						{
							int retryCount = 0;
							while (!WebServiceStartMain(WebserviceMainUrl, GlobalHelper._SerialNo))
							{
								Thread.Sleep(TimeSpan.FromMinutes(10.0));
								retryCount++;
								if (retryCount > 2)
								{
									GlobalHelper.ReRun();
								}
							}
							new Thread((ThreadStart)delegate
							{
								Thread.Sleep(TimeSpan.FromMinutes(5.0));
								GlobalHelper.CheckWechatMessage();
							}).Start();
							new Thread((ThreadStart)delegate
							{
								Thread.Sleep(TimeSpan.FromMinutes(1.0));
								WebServiceCheckInitState(WebserviceMainUrl, GlobalHelper._SerialNo);
							}).Start();
							new Thread((ThreadStart)delegate
							{
								WebServiceSendWechatMessage(WebserviceMainUrl);
							}).Start();
							while (true)
							{
								TimeSpan idleTime = DateTime.Now - lastDateTime;
								if (idleTime.TotalDays >= 1.0)
								{
									Thread.Sleep(TimeSpan.FromSeconds(11.0));
								}
								else if (idleTime.TotalHours > 1.0)
								{
									Thread.Sleep(TimeSpan.FromSeconds(6.5));
								}
								else if (idleTime.TotalMinutes > 10.0)
								{
									Thread.Sleep(TimeSpan.FromSeconds(4.0));
								}
								else if (idleTime.TotalMinutes > 5.0)
								{
									Thread.Sleep(TimeSpan.FromSeconds(3.0));
								}
								else if (idleTime.TotalMinutes > 3.0)
								{
									Thread.Sleep(TimeSpan.FromSeconds(2.0));
								}
								else if (idleTime.TotalMinutes > 1.0)
								{
									Thread.Sleep(TimeSpan.FromSeconds(1.0));
								}
								else
								{
									Thread.Sleep(500);
								}
								if (isconcurrency)
								{
									WebServiceStartLines(softType, WebserviceMainUrl, GlobalHelper._SerialNo, token);
								}
								else
								{
									WebServiceStartLine(softType, WebserviceMainUrl, GlobalHelper._SerialNo, token);
								}
							}
						}
						catch (Exception ex)
						{
							// Only the exception message is logged here, while the WCF paths also
							// write the full exception text to the general log.
							LogHelper.WriteErrorLog("[手机报表运行异常3]", ex.Message);
							GlobalHelper.ReRun();
						}
					}).Start();
				}
			}
			catch (Exception ex)
			{
				// Only failures before a thread is launched arrive here; nothing is restarted from
				// this catch.
				LogHelper.WriteErrorLog("[手机报表严重错误]", ex.ToString());
			}
		}

		/// <summary>
		/// Registers this client with the server and applies any database upgrade it returns. The
		/// local report and main database versions come from system options, with -1 when an option
		/// is missing; a non-numeric value makes int.Parse throw, so the method returns false.
		/// Returns true only when the server reports success and any upgrade finished without
		/// throwing.
		/// </summary>
		private bool HttpStartMain(HttpMobileReport.MobileReportActionServiceChannel proxy, string serialNo)
		{
			try
			{
				int reportDbVersion = int.Parse(GlobalHelper.GetSysOptionValue("mrp_default_var", "-1"));
				int mainDbVersion = int.Parse(GlobalHelper.GetSysOptionValue("mrp_main_var", "-1"));
				// The Start call passes the serial number, false, the product type as text, both
				// versions and true; the returned bytes are decompressed before being read as a
				// ClientMobileReportResult.
				ClientMobileReportResult<DbUpdateInstance> clientMobileReportResult = JsonTools.ByteToObject<ClientMobileReportResult<DbUpdateInstance>>(JsonTools.Compression(proxy.Start(serialNo, false, GlobalHelper._ProductType.ToString(), reportDbVersion, mainDbVersion, true), CompressionMode.Decompress));
				if (!clientMobileReportResult.State)
				{
					LogHelper.WriteErrorLog("[手机报表启动错误]", clientMobileReportResult.Message);
					return false;
				}
				DbUpdateInstance updateInstance = clientMobileReportResult.Result;
				// A null Result means there is nothing to upgrade, and the call still counts as a
				// success.
				if (updateInstance != null)
				{
					LocalDbUpdator.UpgradeDB(updateInstance);
				}
				return true;
			}
			catch (Exception ex)
			{
				LogHelper.WriteErrorLog("[手机报表严重错误]HttpStartMain", "执行数据库更新发生异常，错误信息：" + ex.ToString());
				return false;
			}
		}

		/// <summary>
		/// Runs on its own thread: every 60 seconds it asks the server whether this serial number
		/// is still initialized, and when it is not it repeats HttpStartMain and checks again after
		/// 30 seconds. The StartMain result is ignored, so a failed re-registration is simply
		/// retried on the next pass.
		/// </summary>
		private void HttpCheckInitState(HttpMobileReport.MobileReportActionServiceChannel proxy, string serialNo)
		{
			try
			{
				while (true)
				{
					if (!proxy.CheckState(serialNo))
					{
						HttpStartMain(proxy, serialNo);
						Thread.Sleep(TimeSpan.FromSeconds(30.0));
					}
					else
					{
						Thread.Sleep(TimeSpan.FromSeconds(60.0));
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception ends the checker for good: after a 60 second pause the message is
				// logged and ReRun is called, and the thread returns.
				Thread.Sleep(TimeSpan.FromSeconds(60.0));
				LogHelper.WriteErrorLog("[手机报表一般日志]", "检测初始化状态异常，程序自动重启，具体错误信息：" + ex.Message);
				GlobalHelper.ReRun();
			}
		}

		/// <summary>
		/// Handles one poll in single mode: fetches at most one action, runs its command in a local
		/// transaction, optionally pages the first table, and returns the result with SetAction.
		/// requestLog gathers request, response summary, errors and send steps and is written in
		/// finally only when something was fetched or went wrong, so empty polls leave no log.
		/// </summary>
		private void HttpStartLine(HttpMobileReport.MobileReportActionServiceChannel proxy, string serialNo, string token)
		{
			StringBuilder requestLog = null;
			try
			{
				byte[] actionBytes = null;
				try
				{
					// The second argument asks for an uncompressed reply, so the bytes are
					// deserialized directly without the Decompress step used for Start.
					actionBytes = proxy.GetAction(serialNo + "|" + token, false);
					// Any successful fetch resets the shared counter, so only an unbroken run of
					// failures counts toward a restart.
					ContinuousErrorNumber = 0;
				}
				catch (Exception ex)
				{
					LogHelper.WriteLog("HttpStartLine proxy.GetActione", ex.ToString());
					ContinuousErrorNumber++;
					// The 151st failure in a row calls ReRun; at poll delays of 500 ms to 11
					// seconds that is roughly 75 seconds to 28 minutes of sleeps, plus the time
					// spent in the failing calls.
					if (ContinuousErrorNumber > 150)
					{
						GlobalHelper.ReRun();
					}
				}
				if (actionBytes == null)
				{
					return;
				}
				ClientMobileReportResult<ActionBase> clientMobileReportResult = JsonTools.ByteToObject<ClientMobileReportResult<ActionBase>>(actionBytes);
				// A server-side failure is recorded in both logs; no command is run and nothing is
				// sent back.
				if (!clientMobileReportResult.State)
				{
					requestLog = new StringBuilder();
					requestLog.Append("获取用户操作请求发生错误，错误信息：").Append(clientMobileReportResult.Message);
					LogHelper.WriteErrorLog("[手机报表一般错误]", "获取用户操作请求发生错误，错误信息：" + clientMobileReportResult.Message);
				}
				else
				{
					// No action or no request means nothing is queued; the method leaves without
					// any log entry.
					if (clientMobileReportResult.Result == null || clientMobileReportResult.Result.Request == null)
					{
						return;
					}
					requestLog = new StringBuilder();
					// Recording activity here makes the poll loop in Start sleep only 500 ms for
					// the following minute.
					lastDateTime = DateTime.Now;
					// Each SqlParameterBase is turned into a SqlParameter; a null list runs the
					// command with no parameters.
					List<SqlParameter> parameters = new List<SqlParameter>();
					if (clientMobileReportResult.Result.Request.SqlParameters != null)
					{
						foreach (SqlParameterBase sqlParameter in clientMobileReportResult.Result.Request.SqlParameters)
						{
							parameters.Add(sqlParameter.ToSqlParameter());
						}
					}
					ActionBase action = clientMobileReportResult.Result;
					requestLog.Append("Request ").Append(action.Guid).Append(": ")
						.Append(GetActionRequestText(action));
					// The transaction comes from GlobalHelper.GetDBHelper and is committed as soon
					// as the data set is read; conn is kept so DestroyTrans in finally can release
					// both whether the query worked or not.
					IDbTransaction dbTransaction = null;
					IDbConnection conn = null;
					try
					{
						dbTransaction = GlobalHelper.GetDBHelper().GetTransaction();
						conn = dbTransaction.Connection;
						DataSet dataSet = GlobalHelper.GetDBHelper().ExecuteDataSet(dbTransaction, clientMobileReportResult.Result.Request.Command, parameters.ToArray());
						dbTransaction.Commit();
						requestLog.AppendLine().Append("Response:").Append(GetDatasetText(dataSet));
						// With server-side paging only the first table is used: it is sorted,
						// optionally filtered by the search text, and cut to one page, and the
						// reply carries that page plus DataRows, the row count after filtering.
						if (clientMobileReportResult.Result.sidePagination == "server")
						{
							// Clone copies the schema only, giving empty tables of the same shape
							// to receive the page rows.
							DataSet pageDataSet = dataSet.Clone();
							DataView defaultView = dataSet.Tables[0].DefaultView;
							// The sort is applied only when ordername names an existing column,
							// with order appended as given: ordername Qty and order desc give the
							// sort string Qty desc. Every later ToTable call builds a fresh copy
							// of the rows in that order.
							if (!string.IsNullOrEmpty(clientMobileReportResult.Result.ordername) && defaultView.ToTable().Columns.Contains(clientMobileReportResult.Result.ordername))
							{
								defaultView.Sort = clientMobileReportResult.Result.ordername + " " + clientMobileReportResult.Result.order;
							}
							DataRow[] filteredRows = null;
							int totalRows = 0;
							// The filter ORs one condition per listed column that exists: text
							// columns get a LIKE with the search text between % wildcards and
							// single quotes doubled, and int, decimal or double columns get an
							// equality only when the text parses as a number. With Name (string)
							// and Qty (int) and search text 12 the result is Name like '%12%' or
							// Qty = 12; for search text ab only the Name condition remains. Other
							// column types are skipped.
							if (!string.IsNullOrEmpty(clientMobileReportResult.Result.searchText))
							{
								string filter = "";
								string[] showColumnNames = clientMobileReportResult.Result.ShowColumnNames;
								foreach (string columnName in showColumnNames)
								{
									if (!defaultView.ToTable().Columns.Contains(columnName))
									{
										continue;
									}
									string condition = "";
									if (defaultView.ToTable().Columns[columnName].DataType == typeof(string))
									{
										condition = " " + columnName + " like '%" + clientMobileReportResult.Result.searchText.Replace("'", "''") + "%' ";
									}
									else if (defaultView.ToTable().Columns[columnName].DataType == typeof(int) || defaultView.ToTable().Columns[columnName].DataType == typeof(decimal) || defaultView.ToTable().Columns[columnName].DataType == typeof(double))
									{
										int intValue = 0;
										if (int.TryParse(clientMobileReportResult.Result.searchText, out intValue) || decimal.TryParse(clientMobileReportResult.Result.searchText, out var decimalValue))
										{
											condition = " " + columnName + " = " + clientMobileReportResult.Result.searchText;
										}
									}
									if (!string.IsNullOrEmpty(condition))
									{
										if (!string.IsNullOrEmpty(filter))
										{
											filter += " or ";
										}
										filter += condition;
									}
								}
								// Select runs on the sorted copy, so matching rows keep the
								// requested order; when no column produced a condition the filter
								// is empty and Select returns every row.
								filteredRows = defaultView.ToTable().Select(filter);
								totalRows = filteredRows.Count();
							}
							else
							{
								// Without a search every row of the sorted copy is kept and the
								// total is the full row count.
								totalRows = defaultView.ToTable().Rows.Count;
								filteredRows = defaultView.ToTable().AsEnumerable().ToArray();
							}
							// Skip and Take cut one page: with 45 rows, offset 20 and limit 10
							// give rows 21 to 30, and offset 40 gives the last 5. An offset past
							// the end yields an empty page while DataRows still reports 45.
							DataRow[] pageRows = filteredRows.Skip(clientMobileReportResult.Result.offset).Take(clientMobileReportResult.Result.limit).ToArray();
							foreach (DataRow sourceRow in pageRows)
							{
								DataRow newRow = pageDataSet.Tables[0].NewRow();
								// Rows are copied value by value because a DataRow belongs to one
								// table and cannot be added to another.
								newRow.ItemArray = (object[])sourceRow.ItemArray.Clone();
								pageDataSet.Tables[0].Rows.Add(newRow);
							}
							pageDataSet.Tables[0].NewRow();
							pageDataSet.Tables[0].NewRow();
							// Footer sums are built only when rows matched and sum columns were
							// requested. For each existing column the total covers all filtered
							// rows and the page sum only the page rows; nulls count as 0 and other
							// values are parsed from their text, so 1.5, null and 2 give 3.5. Each
							// sum is stored as a JSON-shaped string with field and value.
							if (filteredRows.Count() > 0 && clientMobileReportResult.Result.SumColumnNames != null && clientMobileReportResult.Result.SumColumnNames.Length != 0)
							{
								clientMobileReportResult.Result.TotalFooterSum = new List<object>();
								clientMobileReportResult.Result.PageFooterSum = new List<object>();
								string[] sumColumnNames = clientMobileReportResult.Result.SumColumnNames;
								foreach (string sumColumnName in sumColumnNames)
								{
									if (defaultView.ToTable().Columns.Contains(sumColumnName))
									{
										decimal sum = default(decimal);
										for (int j = 0; j < filteredRows.Length; j++)
										{
											sum += filteredRows[j].IsNull(sumColumnName) ? 0m : decimal.Parse(filteredRows[j][sumColumnName].ToString());
										}
										clientMobileReportResult.Result.TotalFooterSum.Add("{ \"field\": \"" + sumColumnName + "\", \"value\":\"" + sum + "\" }");
										sum = default(decimal);
										for (int k = 0; k < pageRows.Length; k++)
										{
											sum += pageRows[k].IsNull(sumColumnName) ? 0m : decimal.Parse(pageRows[k][sumColumnName].ToString());
										}
										clientMobileReportResult.Result.PageFooterSum.Add("{ \"field\": \"" + sumColumnName + "\", \"value\":\"" + sum + "\" }");
									}
								}
							}
							// The page tables are serialized to bytes by JsonTools and kept as a
							// byte list; DataRows holds the filtered total rather than the page
							// size.
							clientMobileReportResult.Result.Response = new ActionResultBase
							{
								Result = JsonTools.ObjectToByte(pageDataSet).ToList(),
								DataRows = totalRows,
								ResultState = true
							};
						}
						else
						{
							// Without server paging the whole data set, every table included, is
							// serialized and DataRows is left unset.
							clientMobileReportResult.Result.Response = new ActionResultBase
							{
								Result = JsonTools.ObjectToByte(dataSet).ToList(),
								ResultState = true
							};
						}
						// ResultTotalLength holds the full byte count before any splitting, so
						// every piece sent later still carries the total.
						clientMobileReportResult.Result.Response.ResultTotalLength = clientMobileReportResult.Result.Response.Result.Count;
					}
					catch (Exception ex)
					{
						try
						{
							// A failing rollback is ignored so the original error still becomes
							// the response.
							dbTransaction?.Rollback();
						}
						catch
						{
						}
						requestLog.AppendLine().Append("Error:").Append(ex);
						// The error is returned to the server as a failed response instead of
						// being thrown, so this action still gets a reply. Quotes, slashes,
						// backslashes and line breaks are removed from the message, which keeps it
						// on one line.
						clientMobileReportResult.Result.Response = new ActionResultBase
						{
							Result = null,
							ResultState = false,
							Message = "执行操作请求发生错误，错误信息：" + ex.Message.Replace("'", "").Replace("/", "").Replace("\\", "")
								.Replace("'", "")
								.Replace("\"", "")
								.Replace("\r", "")
								.Replace("\n", "")
						};
					}
					finally
					{
						// Runs after success and failure alike, so the connection and transaction
						// are released even when the query threw.
						GlobalHelper.DestroyTrans(conn, dbTransaction);
					}
					// Results over byteUnit bytes go out in pieces: the same action is serialized
					// and sent once per piece, with Response.Result replaced by that piece while
					// ResultTotalLength keeps the full size. 500000 bytes become pieces of 204800,
					// 204800 and 90400. Exactly 204800 bytes, or a failed response with no bytes,
					// goes in one call.
					if (clientMobileReportResult.Result.Response.Result != null && clientMobileReportResult.Result.Response.Result.Count() > byteUnit)
					{
						List<byte> resultBytes = clientMobileReportResult.Result.Response.Result;
						int i = 0;
						clientMobileReportResult.Result.Response.ResultTotalLength = resultBytes.Count;
						while (i * byteUnit < resultBytes.Count)
						{
							if ((i + 1) * byteUnit < resultBytes.Count)
							{
								clientMobileReportResult.Result.Response.Result = resultBytes.GetRange(i * byteUnit, byteUnit);
							}
							else
							{
								clientMobileReportResult.Result.Response.Result = resultBytes.GetRange(i * byteUnit, resultBytes.Count - i * byteUnit);
							}
							requestLog.AppendLine().Append("set result:").Append(clientMobileReportResult.Result.Guid);
							// If the server rejects a piece the method returns and the remaining
							// pieces are not sent.
							if (!proxy.SetAction(JsonTools.Compression(JsonTools.ObjectToByte(clientMobileReportResult.Result), CompressionMode.Compress), isCompress: true).State)
							{
								return;
							}
							i++;
						}
					}
					else
					{
						requestLog.AppendLine().Append("set result:").Append(clientMobileReportResult.Result.Guid);
						// The single send ignores the returned state.
						proxy.SetAction(JsonTools.Compression(JsonTools.ObjectToByte(clientMobileReportResult.Result), CompressionMode.Compress), isCompress: true);
					}
				}
			}
			catch (Exception ex)
			{
				// Other failures, such as an unreadable payload, always reach the request log but
				// reach the error log only once per instance, because WriteExceptioned stays true
				// after the first.
				if (requestLog == null)
				{
					requestLog = new StringBuilder();
				}
				requestLog.AppendLine().Append("Error").Append(ex);
				if (!WriteExceptioned)
				{
					LogHelper.WriteErrorLog("[手机报表一般错误]", "执行用户操作发生异常，错误信息：" + ex.ToString());
					WriteExceptioned = true;
				}
			}
			finally
			{
				if (requestLog != null)
				{
					// Written only when this poll fetched something or failed.
					LogHelper.WriteLog("HttpStartLine", requestLog.ToString());
				}
			}
		}

		/// <summary>
		/// Batch variant: fetches a list of actions in one call and runs each one with a request
		/// through HttpStartLinesAction, in order, on the polling thread. Fetch failures are
		/// counted as in single mode.
		/// </summary>
		private void HttpStartLines(HttpMobileReport.MobileReportActionServiceChannel proxy, string serialNo, string token)
		{
			try
			{
				byte[] actionBytes = null;
				try
				{
					actionBytes = proxy.GetActions(serialNo + "|" + token, false);
					ContinuousErrorNumber = 0;
				}
				catch (Exception ex)
				{
					LogHelper.WriteErrorLog("HttpStartLines proxy.GetActions Error", ex.ToString());
					ContinuousErrorNumber++;
					if (ContinuousErrorNumber > 150)
					{
						GlobalHelper.ReRun();
					}
				}
				// A null reply from a failed fetch ends the poll without further logging.
				if (actionBytes != null)
				{
					ClientMobileReportResult<List<ActionBase>> clientMobileReportResult = JsonTools.ByteToObject<ClientMobileReportResult<List<ActionBase>>>(actionBytes);
					if (!clientMobileReportResult.State)
					{
						LogHelper.WriteErrorLog("[手机报表一般错误]", "获取用户操作请求发生错误，错误信息：" + clientMobileReportResult.Message);
					}
					else
					{
						// A null or empty list means nothing is queued.
						if (clientMobileReportResult.Result == null || clientMobileReportResult.Result.Count == 0)
						{
							return;
						}
						// Each action handles its own errors, so one failing action does not stop
						// the rest of the batch.
						foreach (ActionBase item in clientMobileReportResult.Result)
						{
							if (item != null && item.Request != null)
							{
								HttpStartLinesAction(proxy, serialNo, item);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Reached only for failures outside the per-action handler, such as an unreadable
				// reply; the full text always goes to the general log, the error log only once.
				LogHelper.WriteLog("HttpStartLines proxy.GetActions Error2", ex.ToString());
				if (!WriteExceptioned)
				{
					LogHelper.WriteErrorLog("[手机报表一般错误]", "执行用户操作发生异常，错误信息：" + ex.ToString());
					WriteExceptioned = true;
				}
			}
		}

		/// <summary>
		/// Runs one action from a batch with the same steps as HttpStartLine: parameters,
		/// transaction, optional sort, search, paging and footer sums, then SetAction in pieces.
		/// The caller has already checked that action and its Request are not null.
		/// </summary>
		private void HttpStartLinesAction(HttpMobileReport.MobileReportActionServiceChannel proxy, string serialNo, ActionBase action)
		{
			StringBuilder requestLog = null;
			try
			{
				// Refreshed per action, so a busy batch keeps the poll delay at its shortest.
				lastDateTime = DateTime.Now;
				List<SqlParameter> parameters = new List<SqlParameter>();
				if (action.Request.SqlParameters != null)
				{
					foreach (SqlParameterBase sqlParameter in action.Request.SqlParameters)
					{
						parameters.Add(sqlParameter.ToSqlParameter());
					}
				}
				requestLog = new StringBuilder();
				requestLog.Append("Request ").Append(action.Guid).Append(": ")
					.Append(GetActionRequestText(action));
				IDbTransaction dbTransaction = null;
				IDbConnection conn = null;
				try
				{
					dbTransaction = GlobalHelper.GetDBHelper().GetTransaction();
					conn = dbTransaction.Connection;
					DataSet dataSet = GlobalHelper.GetDBHelper().ExecuteDataSet(dbTransaction, action.Request.Command, parameters.ToArray());
					dbTransaction.Commit();
					requestLog.AppendLine().Append("Response:").Append(GetDatasetText(dataSet));
					// Server paging again uses only the first table, with the sort applied to its
					// default view and filtering done on sorted copies.
					if (action.sidePagination == "server")
					{
						DataSet pageDataSet = dataSet.Clone();
						DataView defaultView = dataSet.Tables[0].DefaultView;
						if (!string.IsNullOrEmpty(action.ordername) && defaultView.ToTable().Columns.Contains(action.ordername))
						{
							defaultView.Sort = action.ordername + " " + action.order;
						}
						DataRow[] filteredRows = null;
						int totalRows = 0;
						if (!string.IsNullOrEmpty(action.searchText))
						{
							string filter = "";
							string[] showColumnNames = action.ShowColumnNames;
							foreach (string columnName in showColumnNames)
							{
								if (!defaultView.ToTable().Columns.Contains(columnName))
								{
									continue;
								}
								string condition = "";
								if (defaultView.ToTable().Columns[columnName].DataType == typeof(string))
								{
									condition = " " + columnName + " like '%" + action.searchText.Replace("'", "''") + "%' ";
								}
								else if (defaultView.ToTable().Columns[columnName].DataType == typeof(int) || defaultView.ToTable().Columns[columnName].DataType == typeof(decimal) || defaultView.ToTable().Columns[columnName].DataType == typeof(double))
								{
									int intValue = 0;
									if (int.TryParse(action.searchText, out intValue) || decimal.TryParse(action.searchText, out var decimalValue))
									{
										condition = " " + columnName + " = " + action.searchText;
									}
								}
								if (!string.IsNullOrEmpty(condition))
								{
									if (!string.IsNullOrEmpty(filter))
									{
										filter += " or ";
									}
									filter += condition;
								}
							}
							filteredRows = defaultView.ToTable().Select(filter);
							totalRows = filteredRows.Count();
						}
						else
						{
							totalRows = defaultView.ToTable().Rows.Count;
							filteredRows = defaultView.ToTable().AsEnumerable().ToArray();
						}
						// Same page cut as the single path: offset rows are skipped and at most
						// limit rows kept.
						DataRow[] pageRows = filteredRows.Skip(action.offset).Take(action.limit).ToArray();
						foreach (DataRow sourceRow in pageRows)
						{
							DataRow newRow = pageDataSet.Tables[0].NewRow();
							newRow.ItemArray = (object[])sourceRow.ItemArray.Clone();
							pageDataSet.Tables[0].Rows.Add(newRow);
						}
						pageDataSet.Tables[0].NewRow();
						pageDataSet.Tables[0].NewRow();
						if (filteredRows.Count() > 0 && action.SumColumnNames != null && action.SumColumnNames.Length != 0)
						{
							action.TotalFooterSum = new List<object>();
							action.PageFooterSum = new List<object>();
							string[] sumColumnNames = action.SumColumnNames;
							foreach (string sumColumnName in sumColumnNames)
							{
								if (defaultView.ToTable().Columns.Contains(sumColumnName))
								{
									decimal sum = default(decimal);
									for (int j = 0; j < filteredRows.Length; j++)
									{
										sum += filteredRows[j].IsNull(sumColumnName) ? 0m : decimal.Parse(filteredRows[j][sumColumnName].ToString());
									}
									action.TotalFooterSum.Add("{ \"field\": \"" + sumColumnName + "\", \"value\":\"" + sum + "\" }");
									sum = default(decimal);
									for (int k = 0; k < pageRows.Length; k++)
									{
										sum += pageRows[k].IsNull(sumColumnName) ? 0m : decimal.Parse(pageRows[k][sumColumnName].ToString());
									}
									action.PageFooterSum.Add("{ \"field\": \"" + sumColumnName + "\", \"value\":\"" + sum + "\" }");
								}
							}
						}
						action.Response = new ActionResultBase
						{
							Result = JsonTools.ObjectToByte(pageDataSet).ToList(),
							DataRows = totalRows,
							ResultState = true
						};
					}
					else
					{
						action.Response = new ActionResultBase
						{
							Result = JsonTools.ObjectToByte(dataSet).ToList(),
							ResultState = true
						};
					}
					action.Response.ResultTotalLength = action.Response.Result.Count;
				}
				catch (Exception ex)
				{
					try
					{
						dbTransaction?.Rollback();
					}
					catch
					{
					}
					requestLog.AppendLine().Append("Error:").Append(ex);
					action.Response = new ActionResultBase
					{
						Result = null,
						ResultState = false,
						Message = "执行操作请求发生错误，错误信息：" + ex.Message.Replace("'", "").Replace("/", "").Replace("\\", "")
							.Replace("'", "")
							.Replace("\"", "")
							.Replace("\r", "")
							.Replace("\n", "")
					};
				}
				finally
				{
					GlobalHelper.DestroyTrans(conn, dbTransaction);
				}
				// Pieces are sent as in HttpStartLine; a rejected piece ends this action only, and
				// the batch loop moves to the next one.
				if (action.Response.Result != null && action.Response.Result.Count() > byteUnit)
				{
					List<byte> resultBytes = action.Response.Result;
					int i = 0;
					action.Response.ResultTotalLength = resultBytes.Count;
					while (i * byteUnit < resultBytes.Count)
					{
						if ((i + 1) * byteUnit < resultBytes.Count)
						{
							action.Response.Result = resultBytes.GetRange(i * byteUnit, byteUnit);
						}
						else
						{
							action.Response.Result = resultBytes.GetRange(i * byteUnit, resultBytes.Count - i * byteUnit);
						}
						requestLog.AppendLine().Append("set result:").Append(action.Guid);
						if (!proxy.SetAction(JsonTools.Compression(JsonTools.ObjectToByte(action), CompressionMode.Compress), isCompress: true).State)
						{
							return;
						}
						i++;
					}
				}
				else
				{
					requestLog.AppendLine().Append("set result:").Append(action.Guid);
					proxy.SetAction(JsonTools.Compression(JsonTools.ObjectToByte(action), CompressionMode.Compress), isCompress: true);
				}
			}
			catch (Exception ex)
			{
				if (requestLog == null)
				{
					requestLog = new StringBuilder();
				}
				requestLog.AppendLine().Append("Error").Append(ex);
				if (!WriteExceptioned)
				{
					LogHelper.WriteErrorLog("[手机报表一般错误]", "执行用户操作发生异常，错误信息：" + ex.ToString());
					WriteExceptioned = true;
				}
			}
			finally
			{
				if (requestLog != null)
				{
					LogHelper.WriteLog("HttpStartLinesAction", requestLog.ToString());
				}
			}
		}

		/// <summary>
		/// Runs forever on its own thread, sleeping 5 minutes after each pass whether it worked or
		/// not. GetWechatMessageContent returns pending messages and fills openIds through ref;
		/// each message goes to that whole list, and only messages the server accepts are passed to
		/// GlobalHelper.SetWechatMessage.
		/// </summary>
		private void HttpSendWechatMessage(HttpMobileReport.MobileReportActionServiceChannel proxy)
		{
			while (true)
			{
				try
				{
					List<openid_obj> openIds = new List<openid_obj>();
					IEnumerable<ls_wechat_msg> wechatMessageContent = GlobalHelper.GetWechatMessageContent(ref openIds);
					foreach (ls_wechat_msg message in wechatMessageContent)
					{
						if (proxy.SendWechatMessage(message.msg_type, JsonTools.JavaObjectToJson(openIds), JsonTools.JavaObjectToJson(message.content)))
						{
							GlobalHelper.SetWechatMessage(message);
						}
					}
				}
				catch (Exception ex)
				{
					// A failure ends the current pass, so messages after the failing one wait for
					// the next pass.
					LogHelper.WriteErrorLog("[手机报表一般日志]", "发送公众号消息发生错误，具体错误信息：" + ex.Message);
				}
				finally
				{
					Thread.Sleep(TimeSpan.FromMinutes(5.0));
				}
			}
		}

		/// <summary>
		/// HTTPS form of HttpStartMain with the same request, version options and upgrade step;
		/// only the error text differs. A false result makes Start wait 10 minutes before the next
		/// try.
		/// </summary>
		private bool HttpsStartMain(HttpsMobileReport.MobileReportActionServiceChannel proxy, string serialNo)
		{
			try
			{
				int reportDbVersion = int.Parse(GlobalHelper.GetSysOptionValue("mrp_default_var", "-1"));
				int mainDbVersion = int.Parse(GlobalHelper.GetSysOptionValue("mrp_main_var", "-1"));
				ClientMobileReportResult<DbUpdateInstance> clientMobileReportResult = JsonTools.ByteToObject<ClientMobileReportResult<DbUpdateInstance>>(JsonTools.Compression(proxy.Start(serialNo, false, GlobalHelper._ProductType.ToString(), reportDbVersion, mainDbVersion, true), CompressionMode.Decompress));
				if (!clientMobileReportResult.State)
				{
					LogHelper.WriteErrorLog("[手机报表启动错误]", clientMobileReportResult.Message);
					return false;
				}
				DbUpdateInstance updateInstance = clientMobileReportResult.Result;
				if (updateInstance != null)
				{
					LocalDbUpdator.UpgradeDB(updateInstance);
				}
				return true;
			}
			catch (Exception ex)
			{
				LogHelper.WriteErrorLog("[手机报表严重错误]", "主进程发生错误，将无法响应手机助手的操作，十分钟后将自动重新启动" + ex.ToString());
				return false;
			}
		}

		/// <summary>
		/// Same checker as on HTTP, but it waits 20 seconds rather than 30 after re-registering.
		/// </summary>
		private void HttpsCheckInitState(HttpsMobileReport.MobileReportActionServiceChannel proxy, string serialNo)
		{
			try
			{
				while (true)
				{
					if (!proxy.CheckState(serialNo))
					{
						HttpsStartMain(proxy, serialNo);
						Thread.Sleep(TimeSpan.FromSeconds(20.0));
					}
					else
					{
						Thread.Sleep(TimeSpan.FromSeconds(60.0));
					}
				}
			}
			catch (Exception ex)
			{
				Thread.Sleep(TimeSpan.FromSeconds(60.0));
				LogHelper.WriteErrorLog("[手机报表一般日志]", "检测初始化状态异常，程序自动重启，具体错误信息：" + ex.Message);
				GlobalHelper.ReRun();
			}
		}

		/// <summary>
		/// Single-action handler for HTTPS. It differs from HttpStartLine in labelling log entries
		/// with softType, building the request log before lastDateTime is set, and in paging: it
		/// sets the sort on dataSet.Tables[0].DefaultView and passes that sort string to Select on
		/// the original table instead of selecting from a sorted copy.
		/// </summary>
		private void HttpsStartLine(string softType, HttpsMobileReport.MobileReportActionServiceChannel proxy, string serialNo, string token)
		{
			StringBuilder requestLog = null;
			try
			{
				byte[] actionBytes = null;
				try
				{
					actionBytes = proxy.GetAction(serialNo + "|" + token, false);
					ContinuousErrorNumber = 0;
				}
				catch (Exception ex)
				{
					// Fetch failures here go to the error log every time, labelled with softType.
					LogHelper.WriteErrorLog(softType + " HttpsStartLine proxy.GetAction", ex.ToString());
					ContinuousErrorNumber++;
					if (ContinuousErrorNumber > 150)
					{
						GlobalHelper.ReRun();
					}
				}
				if (actionBytes == null)
				{
					return;
				}
				ClientMobileReportResult<ActionBase> clientMobileReportResult = JsonTools.ByteToObject<ClientMobileReportResult<ActionBase>>(actionBytes);
				if (!clientMobileReportResult.State)
				{
					// The same message goes to the error log and, through requestLog, to the
					// general log in finally.
					string message = "获取用户操作请求发生错误，错误信息：" + clientMobileReportResult.Message;
					requestLog = new StringBuilder(message);
					LogHelper.WriteErrorLog("[" + softType + "一般错误]", message);
				}
				else
				{
					if (clientMobileReportResult.Result == null || clientMobileReportResult.Result.Request == null)
					{
						return;
					}
					ActionBase action = clientMobileReportResult.Result;
					requestLog = new StringBuilder();
					requestLog.Append("Request ").Append(action.Guid).Append(": ")
						.Append(GetActionRequestText(action));
					lastDateTime = DateTime.Now;
					List<SqlParameter> parameters = new List<SqlParameter>();
					if (clientMobileReportResult.Result.Request.SqlParameters != null)
					{
						foreach (SqlParameterBase sqlParameter in clientMobileReportResult.Result.Request.SqlParameters)
						{
							parameters.Add(sqlParameter.ToSqlParameter());
						}
					}
					IDbTransaction dbTransaction = null;
					IDbConnection conn = null;
					try
					{
						dbTransaction = GlobalHelper.GetDBHelper().GetTransaction();
						conn = dbTransaction.Connection;
						DataSet dataSet = GlobalHelper.GetDBHelper().ExecuteDataSet(dbTransaction, clientMobileReportResult.Result.Request.Command, parameters.ToArray());
						dbTransaction.Commit();
						requestLog.AppendLine().Append("Response:").Append(GetDatasetText(dataSet));
						if (clientMobileReportResult.Result.sidePagination == "server")
						{
							DataSet pageDataSet = dataSet.Clone();
							// Column checks and filtering read the original table; only its
							// default view carries the sort.
							if (!string.IsNullOrEmpty(clientMobileReportResult.Result.ordername) && dataSet.Tables[0].Columns.Contains(clientMobileReportResult.Result.ordername))
							{
								dataSet.Tables[0].DefaultView.Sort = clientMobileReportResult.Result.ordername + " " + clientMobileReportResult.Result.order;
							}
							DataRow[] filteredRows = null;
							int totalRows = 0;
							if (!string.IsNullOrEmpty(clientMobileReportResult.Result.searchText))
							{
								string filter = "";
								string[] showColumnNames = clientMobileReportResult.Result.ShowColumnNames;
								foreach (string columnName in showColumnNames)
								{
									if (!dataSet.Tables[0].Columns.Contains(columnName))
									{
										continue;
									}
									string condition = "";
									if (dataSet.Tables[0].Columns[columnName].DataType == typeof(string))
									{
										condition = " " + columnName + " like '%" + clientMobileReportResult.Result.searchText.Replace("'", "''") + "%' ";
									}
									else if (dataSet.Tables[0].Columns[columnName].DataType == typeof(int) || dataSet.Tables[0].Columns[columnName].DataType == typeof(decimal) || dataSet.Tables[0].Columns[columnName].DataType == typeof(double))
									{
										int intValue = 0;
										if (int.TryParse(clientMobileReportResult.Result.searchText, out intValue) || decimal.TryParse(clientMobileReportResult.Result.searchText, out var decimalValue))
										{
											condition = " " + columnName + " = " + clientMobileReportResult.Result.searchText;
										}
									}
									if (!string.IsNullOrEmpty(condition))
									{
										if (!string.IsNullOrEmpty(filter))
										{
											filter += " or ";
										}
										filter += condition;
									}
								}
								// Select gets the view's sort string, so filtered rows come back
								// in the requested order; when no sort was set the string is empty
								// and the table's own order is kept.
								filteredRows = dataSet.Tables[0].Select(filter, dataSet.Tables[0].DefaultView.Sort);
								totalRows = filteredRows.Count();
							}
							else
							{
								// The total comes from the original table and the rows from a
								// sorted copy; both hold the same number of rows.
								totalRows = dataSet.Tables[0].Rows.Count;
								filteredRows = dataSet.Tables[0].DefaultView.ToTable().AsEnumerable().ToArray();
							}
							DataRow[] pageRows = filteredRows.Skip(clientMobileReportResult.Result.offset).Take(clientMobileReportResult.Result.limit).ToArray();
							foreach (DataRow sourceRow in pageRows)
							{
								DataRow newRow = pageDataSet.Tables[0].NewRow();
								newRow.ItemArray = (object[])sourceRow.ItemArray.Clone();
								pageDataSet.Tables[0].Rows.Add(newRow);
							}
							pageDataSet.Tables[0].NewRow();
							pageDataSet.Tables[0].NewRow();
							// Sums are taken over the filtered rows and the page rows exactly as
							// in HttpStartLine.
							if (filteredRows.Count() > 0 && clientMobileReportResult.Result.SumColumnNames != null && clientMobileReportResult.Result.SumColumnNames.Length != 0)
							{
								clientMobileReportResult.Result.TotalFooterSum = new List<object>();
								clientMobileReportResult.Result.PageFooterSum = new List<object>();
								string[] sumColumnNames = clientMobileReportResult.Result.SumColumnNames;
								foreach (string sumColumnName in sumColumnNames)
								{
									if (dataSet.Tables[0].Columns.Contains(sumColumnName))
									{
										decimal sum = default(decimal);
										for (int j = 0; j < filteredRows.Length; j++)
										{
											sum += filteredRows[j].IsNull(sumColumnName) ? 0m : decimal.Parse(filteredRows[j][sumColumnName].ToString());
										}
										clientMobileReportResult.Result.TotalFooterSum.Add("{ \"field\": \"" + sumColumnName + "\", \"value\":\"" + sum + "\" }");
										sum = default(decimal);
										for (int k = 0; k < pageRows.Length; k++)
										{
											sum += pageRows[k].IsNull(sumColumnName) ? 0m : decimal.Parse(pageRows[k][sumColumnName].ToString());
										}
										clientMobileReportResult.Result.PageFooterSum.Add("{ \"field\": \"" + sumColumnName + "\", \"value\":\"" + sum + "\" }");
									}
								}
							}
							clientMobileReportResult.Result.Response = new ActionResultBase
							{
								Result = JsonTools.ObjectToByte(pageDataSet).ToList(),
								DataRows = totalRows,
								ResultState = true
							};
						}
						else
						{
							clientMobileReportResult.Result.Response = new ActionResultBase
							{
								Result = JsonTools.ObjectToByte(dataSet).ToList(),
								ResultState = true
							};
						}
						clientMobileReportResult.Result.Response.ResultTotalLength = clientMobileReportResult.Result.Response.Result.Count;
					}
					catch (Exception ex)
					{
						try
						{
							dbTransaction?.Rollback();
						}
						catch
						{
						}
						requestLog.AppendLine().Append("Error:").Append(ex);
						clientMobileReportResult.Result.Response = new ActionResultBase
						{
							Result = null,
							ResultState = false,
							Message = "执行操作请求发生错误，错误信息：" + ex.Message.Replace("'", "").Replace("/", "").Replace("\\", "")
								.Replace("'", "")
								.Replace("\"", "")
								.Replace("\r", "")
								.Replace("\n", "")
						};
					}
					finally
					{
						GlobalHelper.DestroyTrans(conn, dbTransaction);
					}
					// Pieces are sent as in HttpStartLine, with the request log noting the action
					// Guid for each one.
					if (clientMobileReportResult.Result.Response.Result != null && clientMobileReportResult.Result.Response.Result.Count() > byteUnit)
					{
						List<byte> resultBytes = clientMobileReportResult.Result.Response.Result;
						int i = 0;
						clientMobileReportResult.Result.Response.ResultTotalLength = resultBytes.Count;
						while (i * byteUnit < resultBytes.Count)
						{
							if ((i + 1) * byteUnit < resultBytes.Count)
							{
								clientMobileReportResult.Result.Response.Result = resultBytes.GetRange(i * byteUnit, byteUnit);
							}
							else
							{
								clientMobileReportResult.Result.Response.Result = resultBytes.GetRange(i * byteUnit, resultBytes.Count - i * byteUnit);
							}
							requestLog.AppendLine().Append("set result:").Append(action.Guid);
							if (!proxy.SetAction(JsonTools.Compression(JsonTools.ObjectToByte(clientMobileReportResult.Result), CompressionMode.Compress), isCompress: true).State)
							{
								return;
							}
							i++;
						}
					}
					else
					{
						requestLog.AppendLine().Append("set result:").Append(action.Guid);
						proxy.SetAction(JsonTools.Compression(JsonTools.ObjectToByte(clientMobileReportResult.Result), CompressionMode.Compress), isCompress: true);
					}
				}
			}
			catch (Exception ex)
			{
				if (requestLog == null)
				{
					requestLog = new StringBuilder();
				}
				requestLog.AppendLine().Append("Error").Append(ex);
				if (!WriteExceptioned)
				{
					LogHelper.WriteErrorLog("[" + softType + "一般错误]", "执行用户操作发生异常，错误信息：" + ex.ToString());
					WriteExceptioned = true;
				}
			}
			finally
			{
				if (requestLog != null)
				{
					LogHelper.WriteLog(softType + " HttpsStartLine", requestLog.ToString());
				}
			}
		}

		/// <summary>
		/// Batch fetch for HTTPS. Unlike HttpStartLines, a fetch failure is counted but not logged,
		/// and a failed server state is written to both the error log and, through requestLog, the
		/// general log before returning.
		/// </summary>
		private void HttpsStartLines(string softType, HttpsMobileReport.MobileReportActionServiceChannel proxy, string serialNo, string token)
		{
			StringBuilder requestLog = null;
			try
			{
				byte[] actionBytes = null;
				try
				{
					actionBytes = proxy.GetActions(serialNo + "|" + token, false);
					ContinuousErrorNumber = 0;
				}
				catch (Exception)
				{
					ContinuousErrorNumber++;
					if (ContinuousErrorNumber > 150)
					{
						GlobalHelper.ReRun();
					}
				}
				if (actionBytes == null)
				{
					return;
				}
				ClientMobileReportResult<List<ActionBase>> clientMobileReportResult = JsonTools.ByteToObject<ClientMobileReportResult<List<ActionBase>>>(actionBytes);
				if (!clientMobileReportResult.State)
				{
					string message = "HttpsStartLines获取用户操作请求发生错误，错误信息：" + clientMobileReportResult.Message;
					requestLog = new StringBuilder(message);
					LogHelper.WriteErrorLog("[" + softType + "一般错误]", message);
					return;
				}
				if (clientMobileReportResult.Result == null || clientMobileReportResult.Result.Count == 0)
				{
					return;
				}
				foreach (ActionBase item in clientMobileReportResult.Result)
				{
					if (item != null && item.Request != null)
					{
						// Each entry runs to completion, including all of its pieces, before the
						// next one starts.
						HttpsStartLinesAction(softType, proxy, serialNo, item);
					}
				}
			}
			catch (Exception ex)
			{
				if (requestLog == null)
				{
					requestLog = new StringBuilder();
				}
				requestLog.AppendLine().Append("Error").Append(ex);
				if (!WriteExceptioned)
				{
					LogHelper.WriteErrorLog("[" + softType + "一般错误]", "HttpsStartLines执行用户操作发生异常，错误信息：" + ex.ToString());
					WriteExceptioned = true;
				}
			}
			finally
			{
				if (requestLog != null)
				{
					LogHelper.WriteLog(softType + " HttpsStartLine", requestLog.ToString());
				}
			}
		}

		/// <summary>
		/// HTTPS batch action handler; requestLog is created up front so it is never null, and the
		/// finally block always writes it under softType plus the method name.
		/// </summary>
		private void HttpsStartLinesAction(string softType, HttpsMobileReport.MobileReportActionServiceChannel proxy, string serialNo, ActionBase action)
		{
			StringBuilder requestLog = new StringBuilder();
			try
			{
				lastDateTime = DateTime.Now;
				List<SqlParameter> parameters = new List<SqlParameter>();
				if (action.Request.SqlParameters != null)
				{
					foreach (SqlParameterBase sqlParameter in action.Request.SqlParameters)
					{
						parameters.Add(sqlParameter.ToSqlParameter());
					}
				}
				requestLog.Append("Request ").Append(action.Guid).Append(": ")
					.Append(GetActionRequestText(action));
				IDbTransaction dbTransaction = null;
				IDbConnection conn = null;
				try
				{
					dbTransaction = GlobalHelper.GetDBHelper().GetTransaction();
					conn = dbTransaction.Connection;
					DataSet dataSet = GlobalHelper.GetDBHelper().ExecuteDataSet(dbTransaction, action.Request.Command, parameters.ToArray());
					dbTransaction.Commit();
					requestLog.AppendLine().Append("Response:").Append(GetDatasetText(dataSet));
					if (action.sidePagination == "server")
					{
						DataSet pageDataSet = dataSet.Clone();
						DataView defaultView = dataSet.Tables[0].DefaultView;
						if (!string.IsNullOrEmpty(action.ordername) && defaultView.ToTable().Columns.Contains(action.ordername))
						{
							defaultView.Sort = action.ordername + " " + action.order;
						}
						DataRow[] filteredRows = null;
						int totalRows = 0;
						if (!string.IsNullOrEmpty(action.searchText))
						{
							string filter = "";
							string[] showColumnNames = action.ShowColumnNames;
							foreach (string columnName in showColumnNames)
							{
								if (!defaultView.ToTable().Columns.Contains(columnName))
								{
									continue;
								}
								string condition = "";
								if (defaultView.ToTable().Columns[columnName].DataType == typeof(string))
								{
									condition = " " + columnName + " like '%" + action.searchText.Replace("'", "''") + "%' ";
								}
								else if (defaultView.ToTable().Columns[columnName].DataType == typeof(int) || defaultView.ToTable().Columns[columnName].DataType == typeof(decimal) || defaultView.ToTable().Columns[columnName].DataType == typeof(double))
								{
									int intValue = 0;
									if (int.TryParse(action.searchText, out intValue) || decimal.TryParse(action.searchText, out var decimalValue))
									{
										condition = " " + columnName + " = " + action.searchText;
									}
								}
								if (!string.IsNullOrEmpty(condition))
								{
									if (!string.IsNullOrEmpty(filter))
									{
										filter += " or ";
									}
									filter += condition;
								}
							}
							// Filtering works on a sorted copy here, as on the HTTP path, not on
							// the original table as in HttpsStartLine.
							filteredRows = defaultView.ToTable().Select(filter);
							totalRows = filteredRows.Count();
						}
						else
						{
							totalRows = defaultView.ToTable().Rows.Count;
							filteredRows = defaultView.ToTable().AsEnumerable().ToArray();
						}
						DataRow[] pageRows = filteredRows.Skip(action.offset).Take(action.limit).ToArray();
						foreach (DataRow sourceRow in pageRows)
						{
							DataRow newRow = pageDataSet.Tables[0].NewRow();
							newRow.ItemArray = (object[])sourceRow.ItemArray.Clone();
							pageDataSet.Tables[0].Rows.Add(newRow);
						}
						pageDataSet.Tables[0].NewRow();
						pageDataSet.Tables[0].NewRow();
						if (filteredRows.Count() > 0 && action.SumColumnNames != null && action.SumColumnNames.Length != 0)
						{
							action.TotalFooterSum = new List<object>();
							action.PageFooterSum = new List<object>();
							string[] sumColumnNames = action.SumColumnNames;
							foreach (string sumColumnName in sumColumnNames)
							{
								if (defaultView.ToTable().Columns.Contains(sumColumnName))
								{
									decimal sum = default(decimal);
									for (int j = 0; j < filteredRows.Length; j++)
									{
										sum += filteredRows[j].IsNull(sumColumnName) ? 0m : decimal.Parse(filteredRows[j][sumColumnName].ToString());
									}
									action.TotalFooterSum.Add("{ \"field\": \"" + sumColumnName + "\", \"value\":\"" + sum + "\" }");
									sum = default(decimal);
									for (int k = 0; k < pageRows.Length; k++)
									{
										sum += pageRows[k].IsNull(sumColumnName) ? 0m : decimal.Parse(pageRows[k][sumColumnName].ToString());
									}
									action.PageFooterSum.Add("{ \"field\": \"" + sumColumnName + "\", \"value\":\"" + sum + "\" }");
								}
							}
						}
						action.Response = new ActionResultBase
						{
							Result = JsonTools.ObjectToByte(pageDataSet).ToList(),
							DataRows = totalRows,
							ResultState = true
						};
					}
					else
					{
						action.Response = new ActionResultBase
						{
							Result = JsonTools.ObjectToByte(dataSet).ToList(),
							ResultState = true
						};
					}
					action.Response.ResultTotalLength = action.Response.Result.Count;
				}
				catch (Exception ex)
				{
					try
					{
						dbTransaction?.Rollback();
					}
					catch
					{
					}
					requestLog.AppendLine().Append("Error").Append(ex);
					action.Response = new ActionResultBase
					{
						Result = null,
						ResultState = false,
						Message = "执行操作请求发生错误，错误信息：" + ex.Message.Replace("'", "").Replace("/", "").Replace("\\", "")
							.Replace("'", "")
							.Replace("\"", "")
							.Replace("\r", "")
							.Replace("\n", "")
					};
				}
				finally
				{
					GlobalHelper.DestroyTrans(conn, dbTransaction);
				}
				// Pieces are sent as in HttpStartLine; a rejected piece ends only this action.
				if (action.Response.Result != null && action.Response.Result.Count() > byteUnit)
				{
					List<byte> resultBytes = action.Response.Result;
					int i = 0;
					action.Response.ResultTotalLength = resultBytes.Count;
					while (i * byteUnit < resultBytes.Count)
					{
						if ((i + 1) * byteUnit < resultBytes.Count)
						{
							action.Response.Result = resultBytes.GetRange(i * byteUnit, byteUnit);
						}
						else
						{
							action.Response.Result = resultBytes.GetRange(i * byteUnit, resultBytes.Count - i * byteUnit);
						}
						requestLog.AppendLine().Append("set result:").Append(action.Guid);
						if (!proxy.SetAction(JsonTools.Compression(JsonTools.ObjectToByte(action), CompressionMode.Compress), isCompress: true).State)
						{
							return;
						}
						i++;
					}
				}
				else
				{
					requestLog.AppendLine().Append("set result:").Append(action.Guid);
					proxy.SetAction(JsonTools.Compression(JsonTools.ObjectToByte(action), CompressionMode.Compress), isCompress: true);
				}
			}
			catch (Exception ex)
			{
				if (requestLog == null)
				{
					requestLog = new StringBuilder();
				}
				requestLog.AppendLine().Append("Error").Append(ex);
				if (!WriteExceptioned)
				{
					LogHelper.WriteErrorLog("[" + softType + "一般错误]", "执行用户操作发生异常，错误信息：" + ex.ToString());
					WriteExceptioned = true;
				}
			}
			finally
			{
				if (requestLog != null)
				{
					LogHelper.WriteLog(softType + " HttpsStartLinesAction", requestLog.ToString());
				}
			}
		}

		/// <summary>
		/// HTTPS message sender with the same 5 minute cycle and the same rule that only accepted
		/// messages are passed to SetWechatMessage.
		/// </summary>
		private void HttpsSendWechatMessage(HttpsMobileReport.MobileReportActionServiceChannel proxy)
		{
			while (true)
			{
				try
				{
					List<openid_obj> openIds = new List<openid_obj>();
					IEnumerable<ls_wechat_msg> wechatMessageContent = GlobalHelper.GetWechatMessageContent(ref openIds);
					foreach (ls_wechat_msg message in wechatMessageContent)
					{
						if (proxy.SendWechatMessage(message.msg_type, JsonTools.JavaObjectToJson(openIds), JsonTools.JavaObjectToJson(message.content)))
						{
							GlobalHelper.SetWechatMessage(message);
						}
					}
				}
				catch (Exception ex)
				{
					LogHelper.WriteErrorLog("[手机报表一般日志]", "发送公众号消息发生错误，具体错误信息：" + ex.Message);
				}
				finally
				{
					Thread.Sleep(TimeSpan.FromMinutes(5.0));
				}
			}
		}

		/// <summary>
		/// StartMain for the web service: the same values go as form fields to the Start operation,
		/// and the reply, once PostWebRequest has taken its text out of the XML wrapper, is
		/// Base64-decoded, decompressed and deserialized. Any failed step, including a reply that
		/// is not Base64, returns false.
		/// </summary>
		private bool WebServiceStartMain(string url, string serialNo)
		{
			try
			{
				int reportDbVersion = int.Parse(GlobalHelper.GetSysOptionValue("mrp_default_var", "-1"));
				int mainDbVersion = int.Parse(GlobalHelper.GetSysOptionValue("mrp_main_var", "-1"));
				ClientMobileReportResult<DbUpdateInstance> clientMobileReportResult = JsonTools.ByteToObject<ClientMobileReportResult<DbUpdateInstance>>(JsonTools.Compression(Convert.FromBase64String(PostWebRequest(url + "/Start", "serialNo=" + serialNo + "&forced=false&productType=" + GlobalHelper._ProductType.ToString() + "&reportCurrentDbVer=" + reportDbVersion + "&mainSoftCurrentDbVer=" + mainDbVersion + "&isCompress=true")), CompressionMode.Decompress));
				if (!clientMobileReportResult.State)
				{
					LogHelper.WriteErrorLog("[手机报表启动错误]", clientMobileReportResult.Message);
					return false;
				}
				DbUpdateInstance updateInstance = clientMobileReportResult.Result;
				if (updateInstance != null)
				{
					LocalDbUpdator.UpgradeDB(updateInstance);
				}
				return true;
			}
			catch (Exception ex)
			{
				LogHelper.WriteErrorLog("[手机报表严重错误]WebServiceStartMain", "执行数据库更新发生异常，错误信息：" + ex.ToString());
				return false;
			}
		}

		/// <summary>
		/// Checker for the web service. CheckState must reply with text that bool.Parse accepts,
		/// true or false in any letter case; anything else throws and ends the checker with a ReRun
		/// after 60 seconds. Re-registration waits 20 seconds, as on HTTPS.
		/// </summary>
		private void WebServiceCheckInitState(string url, string serialNo)
		{
			try
			{
				while (true)
				{
					if (!bool.Parse(PostWebRequest(url + "/CheckState", "serialNo=" + serialNo)))
					{
						WebServiceStartMain(url, serialNo);
						Thread.Sleep(TimeSpan.FromSeconds(20.0));
					}
					else
					{
						Thread.Sleep(TimeSpan.FromSeconds(60.0));
					}
				}
			}
			catch (Exception ex)
			{
				Thread.Sleep(TimeSpan.FromSeconds(60.0));
				LogHelper.WriteErrorLog("[手机报表一般日志]WebServiceCheckInitState", "检测初始化状态异常，程序自动重启，具体错误信息：" + ex.Message);
				GlobalHelper.ReRun();
			}
		}

		/// <summary>
		/// Single-action handler over form POSTs. GetAction is asked for an uncompressed reply,
		/// which still arrives as Base64 text and is only decoded. The result goes back as Base64
		/// of the compressed action in the result field. When splitting, each reply is read as a
		/// ClientMobileReportResult and a false State stops the remaining pieces; the single send
		/// ignores its reply.
		/// </summary>
		private void WebServiceStartLine(string softType, string url, string serialNo, string token)
		{
			StringBuilder requestLog = null;
			try
			{
				byte[] actionBytes = null;
				try
				{
					// A reply that is not valid Base64 throws here and counts as a fetch failure,
					// just like a network error.
					actionBytes = Convert.FromBase64String(PostWebRequest(url + "/GetAction", "serialNo=" + serialNo + "|" + token + "&isCompress=false"));
					ContinuousErrorNumber = 0;
				}
				catch (Exception ex)
				{
					LogHelper.WriteErrorLog("WebServiceStartLine获取action", ex.ToString());
					ContinuousErrorNumber++;
					if (ContinuousErrorNumber > 150)
					{
						GlobalHelper.ReRun();
					}
				}
				if (actionBytes == null)
				{
					return;
				}
				ClientMobileReportResult<ActionBase> clientMobileReportResult = JsonTools.ByteToObject<ClientMobileReportResult<ActionBase>>(actionBytes);
				if (!clientMobileReportResult.State)
				{
					LogHelper.WriteErrorLog("[手机报表一般错误]", "获取用户操作请求发生错误，错误信息：" + clientMobileReportResult.Message);
				}
				else
				{
					if (clientMobileReportResult.Result == null || clientMobileReportResult.Result.Request == null)
					{
						return;
					}
					// Activity time is set only after the action is known to carry a request, so
					// empty polls leave the poll delay unchanged.
					lastDateTime = DateTime.Now;
					List<SqlParameter> parameters = new List<SqlParameter>();
					if (clientMobileReportResult.Result.Request.SqlParameters != null)
					{
						foreach (SqlParameterBase sqlParameter in clientMobileReportResult.Result.Request.SqlParameters)
						{
							parameters.Add(sqlParameter.ToSqlParameter());
						}
					}
					ActionBase action = clientMobileReportResult.Result;
					requestLog = new StringBuilder();
					requestLog.Append("Request ").Append(action.Guid).Append(": ")
						.Append(GetActionRequestText(action));
					IDbTransaction dbTransaction = null;
					IDbConnection conn = null;
					try
					{
						dbTransaction = GlobalHelper.GetDBHelper().GetTransaction();
						conn = dbTransaction.Connection;
						DataSet dataSet = GlobalHelper.GetDBHelper().ExecuteDataSet(dbTransaction, clientMobileReportResult.Result.Request.Command, parameters.ToArray());
						dbTransaction.Commit();
						requestLog.AppendLine().Append("Response:").Append(GetDatasetText(dataSet));
						if (clientMobileReportResult.Result.sidePagination == "server")
						{
							DataSet pageDataSet = dataSet.Clone();
							DataView defaultView = dataSet.Tables[0].DefaultView;
							if (!string.IsNullOrEmpty(clientMobileReportResult.Result.ordername) && dataSet.Tables[0].Columns.Contains(clientMobileReportResult.Result.ordername))
							{
								dataSet.Tables[0].DefaultView.Sort = clientMobileReportResult.Result.ordername + " " + clientMobileReportResult.Result.order;
							}
							DataRow[] filteredRows = null;
							int totalRows = 0;
							if (!string.IsNullOrEmpty(clientMobileReportResult.Result.searchText))
							{
								string filter = "";
								string[] showColumnNames = clientMobileReportResult.Result.ShowColumnNames;
								foreach (string columnName in showColumnNames)
								{
									if (!dataSet.Tables[0].Columns.Contains(columnName))
									{
										continue;
									}
									string condition = "";
									if (dataSet.Tables[0].Columns[columnName].DataType == typeof(string))
									{
										condition = " " + columnName + " like '%" + clientMobileReportResult.Result.searchText.Replace("'", "''") + "%' ";
									}
									else if (dataSet.Tables[0].Columns[columnName].DataType == typeof(int) || dataSet.Tables[0].Columns[columnName].DataType == typeof(decimal) || dataSet.Tables[0].Columns[columnName].DataType == typeof(double))
									{
										int intValue = 0;
										if (int.TryParse(clientMobileReportResult.Result.searchText, out intValue) || decimal.TryParse(clientMobileReportResult.Result.searchText, out var decimalValue))
										{
											condition = " " + columnName + " = " + clientMobileReportResult.Result.searchText;
										}
									}
									if (!string.IsNullOrEmpty(condition))
									{
										if (!string.IsNullOrEmpty(filter))
										{
											filter += " or ";
										}
										filter += condition;
									}
								}
								// Filtering uses the original table with the view's sort string,
								// so rows match the requested order when one was set.
								filteredRows = dataSet.Tables[0].Select(filter, defaultView.Sort);
								totalRows = filteredRows.Count();
							}
							else
							{
								totalRows = defaultView.ToTable().Rows.Count;
								filteredRows = defaultView.ToTable().AsEnumerable().ToArray();
							}
							DataRow[] pageRows = filteredRows.Skip(clientMobileReportResult.Result.offset).Take(clientMobileReportResult.Result.limit).ToArray();
							foreach (DataRow sourceRow in pageRows)
							{
								DataRow newRow = pageDataSet.Tables[0].NewRow();
								newRow.ItemArray = (object[])sourceRow.ItemArray.Clone();
								pageDataSet.Tables[0].Rows.Add(newRow);
							}
							pageDataSet.Tables[0].NewRow();
							pageDataSet.Tables[0].NewRow();
							if (filteredRows.Count() > 0 && clientMobileReportResult.Result.SumColumnNames != null && clientMobileReportResult.Result.SumColumnNames.Length != 0)
							{
								clientMobileReportResult.Result.TotalFooterSum = new List<object>();
								clientMobileReportResult.Result.PageFooterSum = new List<object>();
								string[] sumColumnNames = clientMobileReportResult.Result.SumColumnNames;
								foreach (string sumColumnName in sumColumnNames)
								{
									if (defaultView.ToTable().Columns.Contains(sumColumnName))
									{
										decimal sum = default(decimal);
										for (int j = 0; j < filteredRows.Length; j++)
										{
											sum += filteredRows[j].IsNull(sumColumnName) ? 0m : decimal.Parse(filteredRows[j][sumColumnName].ToString());
										}
										clientMobileReportResult.Result.TotalFooterSum.Add("{ \"field\": \"" + sumColumnName + "\", \"value\":\"" + sum + "\" }");
										sum = default(decimal);
										for (int k = 0; k < pageRows.Length; k++)
										{
											sum += pageRows[k].IsNull(sumColumnName) ? 0m : decimal.Parse(pageRows[k][sumColumnName].ToString());
										}
										clientMobileReportResult.Result.PageFooterSum.Add("{ \"field\": \"" + sumColumnName + "\", \"value\":\"" + sum + "\" }");
									}
								}
							}
							clientMobileReportResult.Result.Response = new ActionResultBase
							{
								Result = JsonTools.ObjectToByte(pageDataSet).ToList(),
								DataRows = totalRows,
								ResultState = true
							};
						}
						else
						{
							clientMobileReportResult.Result.Response = new ActionResultBase
							{
								Result = JsonTools.ObjectToByte(dataSet).ToList(),
								ResultState = true
							};
						}
						clientMobileReportResult.Result.Response.ResultTotalLength = clientMobileReportResult.Result.Response.Result.Count;
					}
					catch (Exception ex)
					{
						try
						{
							dbTransaction?.Rollback();
						}
						catch
						{
						}
						requestLog.AppendLine().Append("Error:").Append(ex);
						clientMobileReportResult.Result.Response = new ActionResultBase
						{
							Result = null,
							ResultState = false,
							Message = "执行操作请求发生错误，错误信息：" + ex.Message.Replace("'", "").Replace("/", "").Replace("\\", "")
								.Replace("'", "")
								.Replace("\"", "")
								.Replace("\r", "")
								.Replace("\n", "")
						};
					}
					finally
					{
						GlobalHelper.DestroyTrans(conn, dbTransaction);
					}
					if (clientMobileReportResult.Result.Response.Result != null && clientMobileReportResult.Result.Response.Result.Count() > byteUnit)
					{
						List<byte> resultBytes = clientMobileReportResult.Result.Response.Result;
						int i = 0;
						clientMobileReportResult.Result.Response.ResultTotalLength = resultBytes.Count;
						while (i * byteUnit < resultBytes.Count)
						{
							if ((i + 1) * byteUnit < resultBytes.Count)
							{
								clientMobileReportResult.Result.Response.Result = resultBytes.GetRange(i * byteUnit, byteUnit);
							}
							else
							{
								clientMobileReportResult.Result.Response.Result = resultBytes.GetRange(i * byteUnit, resultBytes.Count - i * byteUnit);
							}
							requestLog.AppendLine().Append("set result:").Append(action.Guid);
							// The reply text of each piece must parse as a
							// ClientMobileReportResult; a false State ends sending for this
							// action.
							if (!JsonTools.JavaJsonToObject<ClientMobileReportResult>(PostWebRequest(url + "/SetAction", "result=" + Convert.ToBase64String(JsonTools.Compression(JsonTools.ObjectToByte(clientMobileReportResult.Result), CompressionMode.Compress)) + "&isCompress=true")).State)
							{
								return;
							}
							i++;
						}
					}
					else
					{
						requestLog.AppendLine().Append("set result:").Append(action.Guid);
						PostWebRequest(url + "/SetAction", "result=" + Convert.ToBase64String(JsonTools.Compression(JsonTools.ObjectToByte(clientMobileReportResult.Result), CompressionMode.Compress)) + "&isCompress=true");
					}
				}
			}
			catch (Exception ex)
			{
				if (requestLog == null)
				{
					requestLog = new StringBuilder();
				}
				requestLog.AppendLine().Append("Error:").Append(ex);
				if (!WriteExceptioned)
				{
					LogHelper.WriteErrorLog("[手机报表一般错误]", "执行用户操作发生异常，错误信息：" + ex.ToString());
					WriteExceptioned = true;
				}
			}
			finally
			{
				if (requestLog != null)
				{
					LogHelper.WriteLog(softType + " WebServiceStartLine", requestLog.ToString());
				}
			}
		}

		/// <summary>
		/// Batch fetch over POST. Fetch failures are only counted, a failed server state goes to
		/// the error log only, and the outer catch writes to the error log once per instance.
		/// </summary>
		private void WebServiceStartLines(string softType, string url, string serialNo, string token)
		{
			try
			{
				byte[] actionBytes = null;
				try
				{
					// Like the single fetch, the batch reply is Base64 text decoded without
					// decompression.
					actionBytes = Convert.FromBase64String(PostWebRequest(url + "/GetActions", "serialNo=" + serialNo + "|" + token + "&isCompress=false"));
					ContinuousErrorNumber = 0;
				}
				catch (Exception)
				{
					ContinuousErrorNumber++;
					if (ContinuousErrorNumber > 150)
					{
						GlobalHelper.ReRun();
					}
				}
				if (actionBytes != null)
				{
					ClientMobileReportResult<List<ActionBase>> clientMobileReportResult = JsonTools.ByteToObject<ClientMobileReportResult<List<ActionBase>>>(actionBytes);
					if (!clientMobileReportResult.State)
					{
						LogHelper.WriteErrorLog("[手机报表一般错误]", "获取用户操作请求发生错误，错误信息：" + clientMobileReportResult.Message);
					}
					else
					{
						if (clientMobileReportResult.Result == null || clientMobileReportResult.Result.Count == 0)
						{
							return;
						}
						foreach (ActionBase item in clientMobileReportResult.Result)
						{
							if (item != null && item.Request != null)
							{
								WebServiceStartLinesAction(softType, url, serialNo, item);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (!WriteExceptioned)
				{
					LogHelper.WriteErrorLog("[手机报表一般错误]", "执行用户操作发生异常，错误信息：" + ex.ToString());
					WriteExceptioned = true;
				}
			}
		}

		/// <summary>
		/// Batch action handler over POST; the request log is written in finally on every call,
		/// whether the action worked or not. Pieces and single sends follow WebServiceStartLine.
		/// </summary>
		private void WebServiceStartLinesAction(string softType, string url, string serialNo, ActionBase action)
		{
			StringBuilder requestLog = new StringBuilder();
			try
			{
				lastDateTime = DateTime.Now;
				List<SqlParameter> parameters = new List<SqlParameter>();
				if (action.Request.SqlParameters != null)
				{
					foreach (SqlParameterBase sqlParameter in action.Request.SqlParameters)
					{
						parameters.Add(sqlParameter.ToSqlParameter());
					}
				}
				requestLog.Append("Request ").Append(action.Guid).Append(": ")
					.Append(GetActionRequestText(action));
				IDbTransaction dbTransaction = null;
				IDbConnection conn = null;
				try
				{
					dbTransaction = GlobalHelper.GetDBHelper().GetTransaction();
					conn = dbTransaction.Connection;
					DataSet dataSet = GlobalHelper.GetDBHelper().ExecuteDataSet(dbTransaction, action.Request.Command, parameters.ToArray());
					dbTransaction.Commit();
					requestLog.AppendLine().Append("Response:").Append(GetDatasetText(dataSet));
					if (action.sidePagination == "server")
					{
						DataSet pageDataSet = dataSet.Clone();
						DataView defaultView = dataSet.Tables[0].DefaultView;
						if (!string.IsNullOrEmpty(action.ordername) && dataSet.Tables[0].Columns.Contains(action.ordername))
						{
							dataSet.Tables[0].DefaultView.Sort = action.ordername + " " + action.order;
						}
						DataRow[] filteredRows = null;
						int totalRows = 0;
						if (!string.IsNullOrEmpty(action.searchText))
						{
							string filter = "";
							string[] showColumnNames = action.ShowColumnNames;
							foreach (string columnName in showColumnNames)
							{
								if (!dataSet.Tables[0].Columns.Contains(columnName))
								{
									continue;
								}
								string condition = "";
								if (dataSet.Tables[0].Columns[columnName].DataType == typeof(string))
								{
									condition = " " + columnName + " like '%" + action.searchText.Replace("'", "''") + "%' ";
								}
								else if (dataSet.Tables[0].Columns[columnName].DataType == typeof(int) || dataSet.Tables[0].Columns[columnName].DataType == typeof(decimal) || dataSet.Tables[0].Columns[columnName].DataType == typeof(double))
								{
									int intValue = 0;
									if (int.TryParse(action.searchText, out intValue) || decimal.TryParse(action.searchText, out var decimalValue))
									{
										condition = " " + columnName + " = " + action.searchText;
									}
								}
								if (!string.IsNullOrEmpty(condition))
								{
									if (!string.IsNullOrEmpty(filter))
									{
										filter += " or ";
									}
									filter += condition;
								}
							}
							// Same sorted selection on the original table as in
							// WebServiceStartLine.
							filteredRows = dataSet.Tables[0].Select(filter, defaultView.Sort);
							totalRows = filteredRows.Count();
						}
						else
						{
							totalRows = defaultView.ToTable().Rows.Count;
							filteredRows = defaultView.ToTable().AsEnumerable().ToArray();
						}
						DataRow[] pageRows = filteredRows.Skip(action.offset).Take(action.limit).ToArray();
						foreach (DataRow sourceRow in pageRows)
						{
							DataRow newRow = pageDataSet.Tables[0].NewRow();
							newRow.ItemArray = (object[])sourceRow.ItemArray.Clone();
							pageDataSet.Tables[0].Rows.Add(newRow);
						}
						pageDataSet.Tables[0].NewRow();
						pageDataSet.Tables[0].NewRow();
						if (filteredRows.Count() > 0 && action.SumColumnNames != null && action.SumColumnNames.Length != 0)
						{
							action.TotalFooterSum = new List<object>();
							action.PageFooterSum = new List<object>();
							string[] sumColumnNames = action.SumColumnNames;
							foreach (string sumColumnName in sumColumnNames)
							{
								if (defaultView.ToTable().Columns.Contains(sumColumnName))
								{
									decimal sum = default(decimal);
									for (int j = 0; j < filteredRows.Length; j++)
									{
										sum += filteredRows[j].IsNull(sumColumnName) ? 0m : decimal.Parse(filteredRows[j][sumColumnName].ToString());
									}
									action.TotalFooterSum.Add("{ \"field\": \"" + sumColumnName + "\", \"value\":\"" + sum + "\" }");
									sum = default(decimal);
									for (int k = 0; k < pageRows.Length; k++)
									{
										sum += pageRows[k].IsNull(sumColumnName) ? 0m : decimal.Parse(pageRows[k][sumColumnName].ToString());
									}
									action.PageFooterSum.Add("{ \"field\": \"" + sumColumnName + "\", \"value\":\"" + sum + "\" }");
								}
							}
						}
						action.Response = new ActionResultBase
						{
							Result = JsonTools.ObjectToByte(pageDataSet).ToList(),
							DataRows = totalRows,
							ResultState = true
						};
					}
					else
					{
						action.Response = new ActionResultBase
						{
							Result = JsonTools.ObjectToByte(dataSet).ToList(),
							ResultState = true
						};
					}
					action.Response.ResultTotalLength = action.Response.Result.Count;
				}
				catch (Exception ex)
				{
					try
					{
						dbTransaction?.Rollback();
					}
					catch
					{
					}
					requestLog.AppendLine().Append("Error:").Append(ex);
					action.Response = new ActionResultBase
					{
						Result = null,
						ResultState = false,
						Message = "执行操作请求发生错误，错误信息：" + ex.Message.Replace("'", "").Replace("/", "").Replace("\\", "")
							.Replace("'", "")
							.Replace("\"", "")
							.Replace("\r", "")
							.Replace("\n", "")
					};
				}
				finally
				{
					GlobalHelper.DestroyTrans(conn, dbTransaction);
				}
				if (action.Response.Result != null && action.Response.Result.Count() > byteUnit)
				{
					List<byte> resultBytes = action.Response.Result;
					int i = 0;
					action.Response.ResultTotalLength = resultBytes.Count;
					while (i * byteUnit < resultBytes.Count)
					{
						if ((i + 1) * byteUnit < resultBytes.Count)
						{
							action.Response.Result = resultBytes.GetRange(i * byteUnit, byteUnit);
						}
						else
						{
							action.Response.Result = resultBytes.GetRange(i * byteUnit, resultBytes.Count - i * byteUnit);
						}
						requestLog.AppendLine().Append("set result:").Append(action.Guid);
						// A false State in the reply of any piece stops the remaining pieces of
						// this action.
						if (!JsonTools.JavaJsonToObject<ClientMobileReportResult>(PostWebRequest(url + "/SetAction", "result=" + Convert.ToBase64String(JsonTools.Compression(JsonTools.ObjectToByte(action), CompressionMode.Compress)) + "&isCompress=true")).State)
						{
							return;
						}
						i++;
					}
				}
				else
				{
					requestLog.AppendLine().Append("set result:").Append(action.Guid);
					PostWebRequest(url + "/SetAction", "result=" + Convert.ToBase64String(JsonTools.Compression(JsonTools.ObjectToByte(action), CompressionMode.Compress)) + "&isCompress=true");
				}
			}
			catch (Exception ex)
			{
				requestLog.AppendLine().Append("Error:").Append(ex);
				if (!WriteExceptioned)
				{
					LogHelper.WriteErrorLog("[手机报表一般错误]", "执行用户操作发生异常，错误信息：" + ex.ToString());
					WriteExceptioned = true;
				}
			}
			finally
			{
				LogHelper.WriteLog(softType + " WebServiceStartLinesAction", requestLog.ToString());
			}
		}

		/// <summary>
		/// Message sender for the web service path. The open id list and content are JSON-encoded
		/// and then URL-encoded into form fields, and the reply must parse as a bool; a non-bool
		/// reply throws and ends the current pass, leaving later messages for the next pass 5
		/// minutes on.
		/// </summary>
		private void WebServiceSendWechatMessage(string url)
		{
			while (true)
			{
				try
				{
					List<openid_obj> openIds = new List<openid_obj>();
					IEnumerable<ls_wechat_msg> wechatMessageContent = GlobalHelper.GetWechatMessageContent(ref openIds);
					foreach (ls_wechat_msg message in wechatMessageContent)
					{
						if (bool.Parse(PostWebRequest(url + "/SendWechatMessage", "type=" + message.msg_type + "&openid=" + HttpUtility.UrlEncode(JsonTools.JavaObjectToJson(openIds)) + "&content=" + HttpUtility.UrlEncode(JsonTools.JavaObjectToJson(message.content)))))
						{
							GlobalHelper.SetWechatMessage(message);
						}
					}
				}
				catch (Exception ex)
				{
					LogHelper.WriteErrorLog("[手机报表一般日志]", "发送公众号消息发生错误，具体错误信息：" + ex.Message);
				}
				finally
				{
					Thread.Sleep(TimeSpan.FromMinutes(5.0));
				}
			}
		}

		/// <summary>
		/// Performs a GET and returns the body as text, with a new cookie container per call,
		/// redirects followed and the connection not kept alive. With checkHttpsCert false it
		/// installs CheckValidationResult as the process-wide certificate callback, where it stays
		/// for every later request in the process. Errors reach the caller.
		/// </summary>
		private string GetHttp(string formUrl, bool checkHttpsCert = true)
		{
			try
			{
				if (!checkHttpsCert)
				{
					ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
				}
				CookieContainer cookieContainer = new CookieContainer();
				HttpWebRequest request = WebRequest.Create(formUrl) as HttpWebRequest;
				request.Method = "GET";
				request.KeepAlive = false;
				request.AllowAutoRedirect = true;
				request.ContentType = "application/x-www-form-urlencoded";
				request.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; .NET CLR 2.0.50727; .NET CLR 3.0.04506.648; .NET CLR 3.5.21022; .NET CLR 3.0.4506.2152; .NET CLR 3.5.30729)";
				request.CookieContainer = cookieContainer;
				HttpWebResponse httpWebResponse = (HttpWebResponse)request.GetResponse();
				StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream());
				string result = streamReader.ReadToEnd();
				httpWebResponse.Close();
				streamReader.Close();
				return result;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Sends paramData as a UTF-8 form-encoded POST and returns the text content of the XML
		/// reply. For URLs containing https: it first enables TLS 1.0, 1.1 and 1.2 on
		/// ServicePointManager, a process-wide setting. Any failure is thrown to the caller, which
		/// is how the web service methods see network errors.
		/// </summary>
		public static string PostWebRequest(string postUrl, string paramData)
		{
			string result = string.Empty;
			try
			{
				HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
				httpWebRequest.Method = "POST";
				byte[] bytes = Encoding.UTF8.GetBytes(paramData);
				httpWebRequest.ContentType = "application/x-www-form-urlencoded";
				httpWebRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; .NET CLR 2.0.50727; .NET CLR 3.0.04506.648; .NET CLR 3.5.21022; .NET CLR 3.0.4506.2152; .NET CLR 3.5.30729)";
				if (postUrl.Contains("https:"))
				{
					ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
				}
				httpWebRequest.KeepAlive = true;
				// ContentLength is the UTF-8 byte count, not the character count, so text with
				// non-ASCII characters is measured correctly.
				httpWebRequest.ContentLength = bytes.Length;
				httpWebRequest.ProtocolVersion = HttpVersion.Version11;
				Stream requestStream = httpWebRequest.GetRequestStream();
				requestStream.Write(bytes, 0, bytes.Length);
				requestStream.Close();
				HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
				StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8);
				result = streamReader.ReadToEnd();
				streamReader.Close();
				XmlDocument xmlDocument = new XmlDocument();
				// With no resolver, LoadXml does not fetch external DTDs or entities the reply
				// refers to.
				xmlDocument.XmlResolver = null;
				xmlDocument.LoadXml(result);
				// The reply must be well-formed XML; InnerText joins all text nodes, so a reply
				// holding one value in a single element yields just that value.
				result = xmlDocument.InnerText;
				httpWebRequest.Abort();
				httpWebResponse.Close();
				requestStream.Close();
				return result;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
	}
}
