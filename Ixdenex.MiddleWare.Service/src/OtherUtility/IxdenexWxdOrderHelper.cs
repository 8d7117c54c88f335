/*
 * Moves e-commerce order data between a branch database and a headquarters web service. It
 * prepares local tables and columns, pulls orders to write off and online return orders, and
 * answers single-order lookups and write-offs with JSON strings. The loops in Start and
 * StartReturnOrderToPos first run the schema scripts, guarded by static flags and one shared lock,
 * and then repeat their order work every five minutes. Each remote step first resolves a
 * headquarters serial number through GetSyncHeadquarterSerialNo, which caches it in static fields
 * for up to 24 hours. WriteOffOrder and NewEshopReturnOrderToPos also check e-commerce
 * authorization through CheckEshopAuthority before requesting orders.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using Microsoft.Win32;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;
using System.Threading;
using System.Text;
using System.Web;
using Ixdenex.eShopCore.Abstracts;
using LogService = Ixdenex.MiddleWare.Business.LogService;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
	/// <summary>
	/// All state lives in static fields, so every caller in the process shares the same schema
	/// flags, serial-number cache and lists.
	/// </summary>
	public static class IxdenexWxdOrderHelper
	{
		/// <summary>
		/// 数据库更新标志
		/// </summary>
		private static bool dbUpdatedFlag;
		/// <summary>
		/// 基础数据库文件更新只执行一次
		/// </summary>
		private static bool dbBaseUpdatedFlag;
		/// <summary>
		/// UpdateDb and UpdateBaseDb both lock this object, so the two schema scripts never run at
		/// the same time on different threads.
		/// </summary>
		private static object lockobj;
		/// <summary>
		/// 数据表对应的键
		/// </summary>
		private static Dictionary<DataTableType, string> diDataTableKeys;
		/// <summary>
		/// 数据表对应的SQL语句
		/// </summary>
		private static Dictionary<DataTableType, string> diSqls;
		/// <summary>
		/// 单号列表
		/// </summary>
		private static Dictionary<DataTableType, List<string>> diOrderNos;
		/// <summary>
		/// 总部流水
		/// </summary>
		private static string headquarterSerialNo;
		/// <summary>
		/// 上一次成功获取总部流水的时间
		/// </summary>
		private static DateTime? lastSyncSuccessHeadSerialNoTime;

		/// <summary>
		/// 静态构造函数
		/// </summary>
		static IxdenexWxdOrderHelper()
		{
			lockobj = new object();
			// Maps each insert target to its key columns; only Insert reads this dictionary and
			// diOrderNos, and all three dictionaries use the same three DataTableType keys.
			diDataTableKeys = new Dictionary<DataTableType, string>();
			diDataTableKeys.Add(DataTableType.InsertOrderOfflineDetail, "TenantId, OrderNo, ItemId");//配送主题存在主键
			diDataTableKeys.Add(DataTableType.InsertOrder, "TenantId, OrderNo");
			diDataTableKeys.Add(DataTableType.InsertOrderPayment, "TenantId, OrderNo, LineNo");

			diSqls = new Dictionary<DataTableType, string>();
			diSqls.Add(DataTableType.InsertOrder, IxdenexWxdResource.NewOrder_InsertOrder);
		    diSqls.Add(DataTableType.InsertOrderOfflineDetail, IxdenexWxdResource.NewOrder_InsertOrderOfflineDetail);
			diSqls.Add(DataTableType.InsertOrderPayment, IxdenexWxdResource.NewOrder_InsertOrderPayment);

			diOrderNos = new Dictionary<DataTableType, List<string>>();
			diOrderNos.Add(DataTableType.InsertOrder, new List<string>());
			diOrderNos.Add(DataTableType.InsertOrderOfflineDetail, new List<string>());
			diOrderNos.Add(DataTableType.InsertOrderPayment, new List<string>());

			dbUpdatedFlag = false;
			dbBaseUpdatedFlag = false;

			// An empty serial together with a null lastSyncSuccessHeadSerialNoTime makes the first
			// GetSyncHeadquarterSerialNo call read the stored serial from the database.
			headquarterSerialNo = "";
			try
			{
				// Running UpdateDb here runs the column script on first use of the class; if it
				// fails, dbUpdatedFlag stays false and Start and PosWriteOffOrder try again.
				dbUpdatedFlag = UpdateDb();
			}
			catch (Exception ex)
			{
				// UpdateDb catches its own SQL errors, so this catch sees exceptions from creating
				// the connection and similar steps outside those blocks.
				WriteErrorLog("InitUpdateDb", ex);
			}
		}

		/// <summary>
		///启动线程异步更新业务处理的数据
		/// </summary>
		public static void Start()
		{
			// This loop blocks the calling thread until a schema script fails, so it needs a
			// thread of its own if the caller is to continue.
			while (true)
			{
				// After the base-table script succeeds once, the flag stays true and later passes
				// skip it.
				if (!dbBaseUpdatedFlag)
				{
					try
					{
						dbBaseUpdatedFlag = UpdateBaseDb();
					}
					catch (Exception ex)
					{
						WriteErrorLog("InitUpdateBaseDb", ex);
					}
				}
				// A failed base script ends the loop, and with it all later write-off and
				// return-order passes, until Start is called again.
				if (!dbBaseUpdatedFlag)
				{
					break;
				}

				//初始化分店数据库信息
				if (!dbUpdatedFlag)
				{
					try
					{
						dbUpdatedFlag = UpdateDb();
					}
					catch (Exception ex)
					{
						WriteErrorLog("InitUpdateDb", ex);
					}
				}
				if (!dbUpdatedFlag)
				{
					break;
				}

				// WriteOffOrder catches and logs its own exceptions and returns false, so its
				// result is ignored and the loop carries on.
				WriteOffOrder();

				try
				{
					// NewEshopReturnOrderToPos has no catch around its local queries and its HTTP
					// call, so it is wrapped here to keep the loop alive.
					NewEshopReturnOrderToPos();
				}
				catch (Exception ex)
				{
					WriteErrorLog("NewEshopReturnOrderToPos", ex);
				}

				// 300000 ms is a five-minute pause between passes.
				Thread.Sleep(300000);
			}
		}

		/// <summary>
        /// 启动线程异步更新业务处理的数据(修订电商订单及线上退货单)
		/// </summary>
		public static void StartReturnOrderToPos()
		{
			// This loop needs only the base-table script; it never runs the column script or the
			// write-off step.
			if (!dbBaseUpdatedFlag)
			{
				try
				{
					dbBaseUpdatedFlag = UpdateBaseDb();
				}
				catch (Exception ex)
				{
					WriteErrorLog("InitUpdateBaseDb", ex);
				}
			}
			while (true)
			{
				// If the single base-script attempt failed, the loop exits on its first pass and
				// does not retry.
				if (!dbBaseUpdatedFlag)
				{
					break;
				}
				try
				{
					NewEshopReturnOrderToPos();
				}
				catch (Exception ex)
				{
					WriteErrorLog("NewEshopReturnOrderToPos", ex);
				}

				Thread.Sleep(300000);
			}
		}

		/// <summary>
		/// 更新数据库
		/// </summary>
		/// <returns>返回true表示成功,返回false表示失败</returns>
		private static bool UpdateDb()
		{
			// The lock is shared with UpdateBaseDb, so schema scripts started from the static
			// constructor, Start, StartReturnOrderToPos and PosWriteOffOrder never overlap.
			lock (lockobj)
			{
				// The connection is disposed when the using block ends; Dapper's Execute opens and
				// closes a closed connection by itself.
				using (IDbConnection cn = GlobalHelper._Global.GetDBHelper().GetConnection())
				{
					string sql = IxdenexWxdResource.MiddlewareDB_Column_Update;

					// 字段新增
					try
					{
						// A failure here logs and returns false before the flag scripts run, so
						// those scripts run only after the column script has succeeded.
						cn.Execute(sql);
					}
					catch (Exception ex)
					{
						LogService.Logger.WriteTOBPLog("餐厅管理系统", "中间件-数据库更新", ex.ToString());
						return false;
					}

					// Both settings scripts run on every successful call; if either fails the
					// result is false, so the next attempt repeats the whole sequence, column
					// script included.
					try
					{
						sql = IxdenexWxdResource.Set_New_EShop_DownTag_1;//设置干扰标志  表明有电商数据要拉取
						cn.Execute(sql);

						sql = IxdenexWxdResource.Set_Login_Info;//设置登录界面
						cn.Execute(sql);
					}
					catch (Exception ex)
					{
						WriteErrorLog(IxdenexWxdResource.Log_UpdateDbSettingsTitle, ex);
						return false;
					}
				}

				return true;
			}
		}

		/// <summary>
		/// 更新数据库基础
		/// </summary>
		/// <returns>返回true表示成功,返回false表示失败</returns>
		private static bool UpdateBaseDb()
		{
			// Runs only the table script under the shared lock; Start calls it before any retry of
			// UpdateDb on each pass.
			lock (lockobj)
			{
				using (IDbConnection cn = GlobalHelper._Global.GetDBHelper().GetConnection())
				{
					string sql = IxdenexWxdResource.MiddlewareDB_Table_Update;

					// 表新增
					try
					{
						cn.Execute(sql);
					}
					catch (Exception ex)
					{
						LogService.Logger.WriteTOBPLog("餐厅管理系统", "中间件-数据库更新", ex.ToString());
						return false;
					}
				}

				return true;
			}
		}

        /// <summary>
        /// 处理完线上退货单之后，需要将全部已完成的订单执行核销操作
        /// </summary>
        /// <returns>返回true表示成功,返回false表示失败</returns>
		private static bool WriteOffOrder()
		{
			string deployType = "";
			string orderDateStr = "";
			// Declared outside the try so the outer catch can roll back the most recently begun
			// transaction.
			SqlTransaction sqlTran = null;
			DateTime lastGetOrderTime = DateTime.MinValue;
            string branchno = "";//分店编号
			try
			{
				using (var cn = GlobalHelper._Global.GetDBHelper().GetConnection() as SqlConnection)
				{
					//获取分店最后核销订单时间
                    string sql = IxdenexWxdResource.WriteOff_QueryLastGetOrderInfo;
                    // The query returns three result sets that must be read in this order: last
                    // write-off date, deployment type, branch number; FirstOrDefault yields null
                    // for an empty set.
                    using (var dr = cn.QueryMultiple(sql, null, commandType: CommandType.Text))
					{
						DateTime? orderDate = dr.Read<DateTime?>().FirstOrDefault();
						if (orderDate != null)
						{
							lastGetOrderTime = orderDate.Value;
						}
						else
						{
							// With no recorded date the request window starts twelve months back;
							// the date is then sent as yyyy-MM-dd, which drops the time of day.
							lastGetOrderTime = DateTime.Now.AddMonths(-12);
						}
						orderDateStr = lastGetOrderTime.ToString("yyyy-MM-dd");

						//部署方式
						deployType = dr.Read<string>().FirstOrDefault();

                        //订单合计单取得分店数据
                        branchno = dr.Read<string>().FirstOrDefault();
					}

                    // A failed serial lookup or missing e-commerce authorization ends the run with
                    // false before any remote order request.
                    var res = GetSyncHeadquarterSerialNo(branchno);
					if (!res.Succed)
					{
						LogService.Logger.WriteTOBPLog("餐厅管理系统", "中间件-数据核销", res.ErrMsg);
						return false;
					}
					if (!CheckEshopAuthority(res.Result))
					{
						return false;
					}

					Dictionary<string, string> tenantStates = null;
					// In the sync deployment, headquarters is asked for the orders since
					// orderDateStr and they are inserted locally; other deployment types check
					// tenant states in the local database instead.
					if (deployType == IxdenexWxdResource.DeployType_Sync)
					{
						string sHeadquarterSerialNo = res.Result;
						// GetSyncHeadquarterSerialNo can report success with an empty value, for
						// example when the branch "1" lookup finds nothing, so emptiness is
						// checked separately.
						if (string.IsNullOrEmpty(sHeadquarterSerialNo))
						{
							LogService.Logger.WriteTOBPLog("餐厅管理系统", "中间件-数据核销", IxdenexWxdResource.WriteOff_NoHeadquarterSerialNo);
							return false;
						}
						LogService.Logger.WriteTOBPLog("餐厅管理系统", "中间件-数据核销", string.Format(IxdenexWxdResource.WriteOff_RequestLogFormat, sHeadquarterSerialNo, orderDateStr, branchno));

						//获取总部订单核销信息，并更新
						string url = string.Format("https://shopservice.example/ShopConsole/EshopToEdc/QueryOrderListForDate2?serialNo={0}&date={1}&branchNo={2}", sHeadquarterSerialNo, orderDateStr, branchno);
						// The second argument tells HttpHelper whether the URL begins with the
						// HTTPS scheme; an empty reply counts as failure.
						string responseText = HttpHelper.GetHttp(url, url.StartsWith(IxdenexWxdResource.HttpsScheme), 180000);
						if (string.IsNullOrEmpty(responseText))
						{
							LogService.Logger.WriteTOBPLog("餐厅管理系统", "中间件-数据核销", string.Format(IxdenexWxdResource.WriteOff_EmptyResponseFormat, sHeadquarterSerialNo, orderDateStr, branchno));
							return false;
						}

						SyncOrderResponseResult syncOrderResponseResult = JsonTools.JavaJsonToObject<SyncOrderResponseResult>(responseText);
						// A null parse result, a non-success code or missing data ends the run
						// with false, and so does an empty order list at the next check.
						if (syncOrderResponseResult == null || syncOrderResponseResult.Code != ShopCoreResponseType.SUCCESS || syncOrderResponseResult.data == null)
						{
							LogService.Logger.WriteTOBPLog("餐厅管理系统", "中间件-数据核销", string.Format("返回null数据(4)", sHeadquarterSerialNo, orderDateStr, branchno));
							return false;
						}
						if (syncOrderResponseResult.data.Count == 0)
						{
							LogService.Logger.WriteTOBPLog("餐厅管理系统", "中间件-数据核销", string.Format("返回0订单数据(5)", sHeadquarterSerialNo, orderDateStr, branchno));
							return false;
						}

						LogService.Logger.WriteTOBPLog("餐厅管理系统", "中间件-数据核销", string.Format("总部核销订单数量(0):", JsonTools.JavaObjectToJson(syncOrderResponseResult.data)));
						// Dapper binds each model's properties to the named parameters. These
						// inserts have no transaction, so a failure partway keeps the earlier
						// orders and jumps to the outer catch.
						foreach (VerificationOrderResult verificationOrderResult in syncOrderResponseResult.data)
						{
							cn.Execute(IxdenexWxdResource.NewOrder_InsertOrder, verificationOrderResult.Order);
							foreach (OrderOfflineDetail orderOfflineDetail in verificationOrderResult.OrderOfflineDetail)
							{
								cn.Execute(IxdenexWxdResource.NewOrder_InsertOrderOfflineDetail, orderOfflineDetail);
							}
							foreach (OrderPaymentRecord orderPaymentRecord in verificationOrderResult.OrderPaymentRecord)
							{
								cn.Execute(IxdenexWxdResource.NewOrder_InsertOrderPayment, orderPaymentRecord);
							}
						}
					}
					else
					{
						// The serial is spliced into the SQL text four times: twice whole and
						// twice without its first three characters, with quotes doubled by
						// EscapeSqlText. A serial shorter than three characters makes Substring
						// throw, and the outer catch turns that into false.
						string tenantSql = string.Format(IxdenexWxdResource.WriteOff_QueryTenantStateFormat, EscapeSqlText(res.Result), EscapeSqlText(res.Result.Substring(3)), EscapeSqlText(res.Result), EscapeSqlText(res.Result.Substring(3)));
						// ToDictionary throws on a repeated tenant key, which also ends in the
						// outer catch.
						tenantStates = cn.Query<KeyValuePair<string, string>>(tenantSql, null).ToDictionary(kv => kv.Key, kv => kv.Value);
						// Nothing is written off when no tenant rows return or every tenant has
						// the skip state; for example, three tenants all in that state give Count
						// 3, equal to the matching count 3.
						if (tenantStates.Count == 0 || tenantStates.Count == tenantStates.Values.Count(v => v == IxdenexWxdResource.WriteOff_SkipTenantState))
						{
							LogService.Logger.WriteTOBPLog("餐厅管理系统", "中间件-数据核销", IxdenexWxdResource.WriteOff_NoTenantToWriteOff);
							return false;
						}
					}

					string queryBranchNo = "";
					// Only the branch deployment filters by branch number; the condition text is
					// added only when a branch number is set, though the BranchNo parameter is
					// always passed.
					if (deployType == IxdenexWxdResource.DeployType_Branch)
					{
						queryBranchNo = branchno;
					}

					string orderSql = string.Format(IxdenexWxdResource.WriteOff_QueryTenantOrdersFormat, string.IsNullOrEmpty(queryBranchNo) ? "" : IxdenexWxdResource.WriteOff_BranchNoCondition);
					IEnumerable<WriteOffTenantOrder> tenantOrders = cn.Query<WriteOffTenantOrder>(orderSql, new { BranchNo = queryBranchNo });
					if (tenantOrders != null && tenantOrders.Count() > 0)
					{
						// BeginTransaction needs an open connection, and Dapper leaves an already
						// open connection open for the calls that follow.
						cn.Open();
						foreach (WriteOffTenantOrder tenantOrder in tenantOrders)
						{
							// In sync mode tenantStates stays null, and the first test
							// short-circuits so it is never read; otherwise an order is skipped
							// only when its tenant is listed with the skip state.
							if (deployType == IxdenexWxdResource.DeployType_Sync || !tenantStates.ContainsKey(tenantOrder.TenantId) || tenantStates[tenantOrder.TenantId] != IxdenexWxdResource.WriteOff_SkipTenantState)
							{
								try
								{
									// Each order gets its own transaction covering one tag update;
									// the two-second pause after each means 30 orders take about a
									// minute.
									sqlTran = cn.BeginTransaction();
									cn.Execute(IxdenexWxdResource.Set_EShopOrder_DownLoadTag_1, new { OrderNo = tenantOrder.OrderNo, TenantId = tenantOrder.TenantId }, sqlTran);
									sqlTran.Commit();
									Thread.Sleep(2000);
								}
								catch (Exception ex)
								{
									WriteErrorLog(string.Format(IxdenexWxdResource.WriteOff_OrderUpdateFailedFormat, tenantOrder.OrderNo, tenantOrder.TenantId), ex);
									// The exception is logged with its order and tenant and passed
									// on to the outer catch, which ends the whole run with false.
									throw ex;
								}
							}
						}
					}
					return true;
				}
			}
			catch (Exception ex)
			{
				WriteErrorLog(IxdenexWxdResource.WriteOff_ErrorTitle, ex);
                try
                {
                    // sqlTran still refers to the last transaction begun; if that one was already
                    // committed, Rollback throws and the inner catch only logs it.
                    if (sqlTran != null) 
                        sqlTran.Rollback();
                }
                catch (Exception exRollback)
                {
                    WriteErrorLog(IxdenexWxdResource.WriteOff_RollbackErrorTitle, exRollback);
                }
				return false;
			}
		}

        /// <summary>
        /// 导入更新记录
        /// </summary>
        /// <param name="cn">数据库连接</param>
        /// <param name="dt">数据源表</param>
        /// <param name="dataTableType">插入表支持类型</param>
        private static void Insert(object cn, object dt, DataTableType dataTableType)
		{
			DataTable table = (DataTable)dt;
			foreach (DataRow dr in table.Rows)
			{
				Dictionary<string, object> parameters = new Dictionary<string, object>();

				foreach (DataColumn column in table.Columns)
				{
					// Every column becomes a parameter named @ColumnName, with DBNull mapped to
					// null, which Dapper sends as a database NULL.
					parameters.Add("@" + column.ColumnName, dr[column.ColumnName] == DBNull.Value ? null : dr[column.ColumnName]);
				}
				if (!diOrderNos[dataTableType].Contains(dr[diDataTableKeys[dataTableType]].ToString()))
				{
					((IDbConnection)cn).Execute(diSqls[dataTableType], parameters);
				}
				else
				{
                    diOrderNos[dataTableType].Add(dr[diDataTableKeys[dataTableType]].ToString());
                }
			}
		}

        /// <summary>
        /// 记录错误日志
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="ex">异常信息</param>
        private static void WriteErrorLog(string title, Exception ex)
		{
			// Exception.ToString includes the stack trace, so the full error text is logged under
			// the given title.
			LogService.Logger.WriteTOBPLog("餐厅管理系统", title, ex.ToString());
		}

        /// <summary>
        /// 转义拼入SQL文本的值中的单引号
        /// </summary>
        /// <param name="value">值</param>
        /// <returns></returns>
        private static string EscapeSqlText(object value)
        {
            // Doubling each single quote keeps a value inside a quoted SQL literal, e.g. a'b
            // becomes a''b; null stays null, which string.Format prints as an empty string.
            return value == null ? null : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 请求总部订单详细
        /// </summary>
        /// <param name="orderNo">订单号</param>
        /// <param name="branchNo">分店号</param>
        /// <returns></returns>
        public static string GetOrder(string orderNo, string branchNo)
		{
			// Both empty-argument checks return the same account-switch message as a JSON object
			// with success false.
			if (string.IsNullOrEmpty(orderNo))
			{
				return JsonTools.JavaObjectToJson(new
				{
					success = false,
					message = "切换账号,请关闭当前掌迅点系统重新进入"
				});
			}
			if (string.IsNullOrEmpty(branchNo))
			{
				return JsonTools.JavaObjectToJson(new
				{
					success = false,
					message = "切换账号,请关闭当前掌迅点系统重新进入"
				});
			}
			try
			{
				LogService.Logger.WriteTOBPLog("餐厅管理系统", "中间件-请求总部订单详细", "branchNo:" + branchNo);
				//订单合计单取得发布单位KEY
				var res = GetSyncHeadquarterSerialNo(branchNo);
				if (!res.Succed)
				{
					return JsonTools.JavaObjectToJson(new
					{
						success = false,
						message = res.ErrMsg
					});
				}
				else
				{
					string deploySerialNo = res.Result;
					LogService.Logger.WriteTOBPLog("餐厅管理系统", "中间件-请求总部订单详细", "dpsno:" + deploySerialNo);

					string url = string.Format("https://shopservice.example/ShopConsole/EshopToEdc/GetVerificationOrder?serialNo={0}&orderNo={1}&branchno={2}", deploySerialNo, orderNo, branchNo);
					// An empty serial is rejected here, because GetSyncHeadquarterSerialNo can
					// report success with no value.
					if (string.IsNullOrEmpty(deploySerialNo))
					{
						return JsonTools.JavaObjectToJson(new
						{
							success = false,
							message = "未找到总部连接"
						});
					}
					else
					{
						string responseText = HttpHelper.GetHttp(url, url.StartsWith(IxdenexWxdResource.HttpsScheme), 180000);
						if (string.IsNullOrEmpty(responseText))
						{
							return JsonTools.JavaObjectToJson(new
							{
								success = false,
								message = "未找到有效数据"
							});
						}
						else
						{
							VerificationGetOrderResponseResult result = JsonTools.JavaJsonToObject<VerificationGetOrderResponseResult>(responseText);
							if (result == null || result.Code != ShopCoreResponseType.SUCCESS || result.data == null)
							{
								return JsonTools.JavaObjectToJson(new
								{
									success = false,
									message = "未找到有效数据"
								});
							}
							else
							{
								// Data with no Order means the order number is unknown; an order
								// belonging to another branch is refused with a branch-number
								// message.
								if (result.data.Order == null)
								{
									return JsonTools.JavaObjectToJson(new
									{
										success = false,
										message = "订单号不存在"
									});
								}
								else
								{
									//分店只能获取自己分店的订单
									if (result.data.Order.branch_no != branchNo)
									{
										return JsonTools.JavaObjectToJson(new
										{
											success = false,
											message = "分店号不正确"
										});
									}
									else
									{
										// 获取商品名称
										var itemNos = result.data.OrderDet.Select(a => a.item_no).ToArray();
										// Each item number becomes its own parameter, so items A
										// and B give @item0 and @item1 and the query reads in
										// (@item0,@item1); a null item number is sent as DBNull.
										var parameters = itemNos.Select((no, i) => (IDbDataParameter)new SqlParameter("@item" + i, (object)no ?? DBNull.Value)).ToArray();
										var sql = string.Join(",", parameters.Select(p => p.ParameterName).ToArray());
										var itemDt = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(string.Format("Select item_no,item_name From dishes Where item_no in ({0})", sql), parameters);
										if (itemDt != null && itemDt.Tables.Count > 0 && itemDt.Tables[0].Rows.Count > 0)
										{
											foreach (DataRow dr in itemDt.Tables[0].Rows)
											{
												// For each dish row, only the first detail line with
												// that item number gets the name, written into
												// item_subno; later lines with the same item number
												// keep their value.
												if (result.data.OrderDet.Any(a => a.item_no == dr["item_no"].ToString()))
												{
													var g = result.data.OrderDet.First(a => a.item_no == dr["item_no"].ToString());
													g.item_subno = dr["item_name"].ToString();
												}
											}
										}
										// The success object carries errorMessage, while the
										// failure objects above carry message.
										return JsonTools.JavaObjectToJson(new
										{
											success = true,
											errorMessage = "",
											Order = result.data.Order,
											OrderDet = result.data.OrderDet
										});
									}
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				return JsonTools.JavaObjectToJson(new
				{
					success = false,
					message = "请求超时：" + ex.ToString()
				});
			}
		}

        /// <summary>
        /// 请求POS点击单个订单核销
        /// </summary>
        /// <param name="orderNo">订单号</param>
        /// <param name="branchNo">分店号</param>
        /// <returns></returns>
        public static string PosWriteOffOrder(string orderNo, string branchNo)
		{
			if (string.IsNullOrEmpty(orderNo))
			{
				return JsonTools.JavaObjectToJson(new
				{
					success = false,
					message = "订单与分店不能为空"
				});
			}
			if (string.IsNullOrEmpty(branchNo))
			{
				return JsonTools.JavaObjectToJson(new
				{
					success = false,
					message = "订单与分店不能为空"
				});
			}
			// The column and settings scripts must have succeeded before local inserts, so an
			// earlier failure is retried here and reported as JSON if it fails again.
			if (!dbUpdatedFlag)
			{
				// 初始化分店数据库信息
				try
				{
					dbUpdatedFlag = UpdateDb();
				}
				catch (Exception ex)
				{
					WriteErrorLog("InitUpdateDb", ex);
					return JsonTools.JavaObjectToJson(new
					{
						success = false,
						message = "数据库更新异常：" + ex.ToString()
					});
				}
			}
			if (!dbUpdatedFlag)
			{
				return JsonTools.JavaObjectToJson(new
				{
					success = false,
					message = "数据库更新异常：未能更新成功"
				});
			}
			try
			{
				var res = GetSyncHeadquarterSerialNo(branchNo);
				if (!res.Succed)
				{
					return JsonTools.JavaObjectToJson(new
					{
						success = false,
						message = res.ErrMsg
					});
				}
				else
				{
					string deploySerialNo = res.Result;
					string statusText = "";
					string responseText = "";
					//总部地址
					string url = string.Format("https://shopservice.example/ShopConsole/EshopToEdc/QueryOrderListForDate?serialNo={0}&orderNo={1}&branchNo={2}", deploySerialNo, orderNo, branchNo);
					if (string.IsNullOrEmpty(deploySerialNo))
					{
						return JsonTools.JavaObjectToJson(new
						{
							success = false,
							message = "未找到总部连接"
						});
					}
                    else
					{
                        // The request is a POST with an empty body, and the response text is
                        // parsed even when empty.
                        HttpHelper.PostWebRequests(url, "", Encoding.UTF8, ref statusText, ref responseText, true);
						WxdhxRet wxdhxRet = JsonTools.JavaJsonToObject<WxdhxRet>(responseText);
                        SqlTransaction sqlTran = null;
						using (SqlConnection cn = GlobalHelper._Global.GetDBHelper().GetConnection() as SqlConnection)
						{
							// All inserts and the download-tag update share one transaction, so
							// any failure rolls back the whole order and returns a JSON failure.
							cn.Open();
							sqlTran = cn.BeginTransaction();
							try
							{
								// With no data from headquarters nothing is written, an empty
								// transaction is committed, and the result still reports success
								// if the code was 200.
								if (wxdhxRet.data != null)
								{
									cn.Execute(IxdenexWxdResource.NewOrder_InsertOrder, wxdhxRet.data.Order, sqlTran);
									foreach (OrderOfflineDetail orderOfflineDetail in wxdhxRet.data.OrderOfflineDetail)
									{
										cn.Execute(IxdenexWxdResource.NewOrder_InsertOrderOfflineDetail, orderOfflineDetail, sqlTran);
									}
									foreach (OrderPaymentRecord orderPaymentRecord in wxdhxRet.data.OrderPaymentRecord)
									{
										cn.Execute(IxdenexWxdResource.NewOrder_InsertOrderPayment, orderPaymentRecord, sqlTran);
									}
									cn.Execute(IxdenexWxdResource.Set_EShopOrder_DownLoadTag_1, new
									{
										TenantId = wxdhxRet.data.Order.TenantId,
										OrderNo = wxdhxRet.data.Order.OrderNo
									}, sqlTran);
								}
								sqlTran.Commit();
							}
							catch (Exception ex)
							{
								WriteErrorLog(string.Format("分店[{0}兑换订单,订单号[{1}],订单数据库更新失败", orderNo, branchNo), ex);
								sqlTran.Rollback();
								return JsonTools.JavaObjectToJson(new
								{
									success = false,
									message = "更新分店数据库异常" + ex.ToString()
								});
							}
						}
						// Success depends only on the headquarters code being 200; reaching this
						// line means the local transaction committed.
						return JsonTools.JavaObjectToJson(new
						{
							success = wxdhxRet.code == 200,
							message = wxdhxRet.msg
						});
					}
				}
			}
			catch (Exception ex)
			{
				return JsonTools.JavaObjectToJson(new
				{
					success = false,
					message = "分店请求总部订单核销请求异常" + ex.ToString()
				});
			}
		}

        /// <summary>
        /// 获取总部流水号(总部流水号会被缓存一段时间)
        /// </summary>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        private static ActionResult<string> GetSyncHeadquarterSerialNo(string branchNo)
        {
            // While no refresh has succeeded and no serial is held, the stored value is read from
            // HeadquarterConnInfo; an empty table gives null.
            if (string.IsNullOrEmpty(headquarterSerialNo)&& lastSyncSuccessHeadSerialNoTime==null)
            {
                //从数据库获取总部流水
                using (SqlConnection cn = GlobalHelper._Global.GetDBHelper().GetConnection() as SqlConnection)
                {
                    headquarterSerialNo = cn.Query<string>("select SerialNo from HeadquarterConnInfo")?.FirstOrDefault();
                }
                LogService.Logger.WriteTOBPLog("餐厅管理系统", "中间件-请求获取总部资料", string.Format("从数据库获取总部流水成功 headquarterSerialNo:[{0}]", headquarterSerialNo??""));
            }
            // A refresh runs when none has succeeded yet, when the last one is over 24 hours old,
            // or when no serial is held; for example, a success at 09:00 is reused until 09:00 the
            // next day.
            if (!lastSyncSuccessHeadSerialNoTime.HasValue||lastSyncSuccessHeadSerialNoTime.Value.AddHours(24)<DateTime.Now||string.IsNullOrEmpty(headquarterSerialNo))
            {
                var productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                // Branch "1" takes the serial from the product registration, and this path does
                // not set lastSyncSuccessHeadSerialNoTime, so it starts no 24-hour reuse period.
                if (branchNo == "1")
                {
                    //获取总部流水号
                    headquarterSerialNo = ProductUtility.GetProductSerialNo(GlobalHelper._Global.GetDBHelper(), productType);
                }
                else
                {
                    //获取注册表获取总部压缩地址
                    Dictionary<string, string> sysOptions = new Dictionary<string, string>(GlobalHelper._Global.GetSysOptionValuesByKeys(new string[] { "001" }), StringIgnoreCaseComparer.Instance);
                    string value = "";
                    sysOptions.TryGetValue("001", out value);
                    LogService.Logger.WriteTOBPLog("餐厅管理系统", "中间件-请求获取总部资料", string.Format("从本地连接获取总部流水 headquarterUrl[{0}]", value ?? ""));
                    ActionResult<string> res= GetHeadquarterSerialNo(productType, value);
                    //如果从上次数据库拿的总部流水和现有的都无效，则返回错误
                    if (string.IsNullOrEmpty(headquarterSerialNo) && !res.Succed)
                    {
                        return res;
                    }
                    //如果获取成功,记录时间
                    if (!string.IsNullOrEmpty(res.Result))
                    {
                        lastSyncSuccessHeadSerialNoTime = DateTime.Now;
                        //新的链接替换掉旧的，并且记录到数据库中
                        if (res.Result != headquarterSerialNo)
                        {
                            headquarterSerialNo = res.Result;
                            using (SqlConnection cn = GlobalHelper._Global.GetDBHelper().GetConnection() as SqlConnection)
                            {
                                cn.Execute("Update control Set HeadquarterSerialNo=@HeadquarterSerialNo",new { HeadquarterSerialNo = headquarterSerialNo });
                            }
                        }
                    }
                }
            }
            LogService.Logger.WriteTOBPLog("餐厅管理系统", "中间件-请求获取总部资料", string.Format("总部流水号 headquarterSerialNo:[{0}]", headquarterSerialNo ?? ""));
            // From here the result is always a success, even with an empty or null serial, so
            // callers check emptiness themselves.
            return ActionResult<string>.CreateSucced(headquarterSerialNo);
        }


        /// <summary>
        /// 获取总部流水(从总部链接获取)
        /// </summary>
        /// <param name="headquarterZjjUrl"></param>
        /// <returns></returns>
        private static ActionResult<string> GetHeadquarterSerialNo(ProductType prodType, string headquarterZjjUrl)
        {
            string serialNo = "";

            // 获取压缩包的URL地址
            if (string.IsNullOrEmpty((string)headquarterZjjUrl))
            {
                try
                {
                    RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Ixdenex\TelroVo5\Connection");
                    if (key != null)
                    {
                        object value = key.GetValue(@"ConnectionString");
                        if (value != null)
                        {
                            headquarterZjjUrl = value.ToString();
                        }
                        key.Close();
                    }
                }
                catch
                {
                }

                if (string.IsNullOrEmpty(headquarterZjjUrl))
                {
                    try
                    {
                        RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Ixdenex\TelroVo5\Connection");
                        if (key != null)
                        {
                            object value = key.GetValue(@"ConnectionString");
                            if (value != null)
                            {
                                headquarterZjjUrl = value.ToString();
                            }
                            key.Close();
                        }
                    }
                    catch
                    {
                    }
                }

                if (!string.IsNullOrEmpty(headquarterZjjUrl))
                {
                    // A comma-separated connection string contributes its second part, e.g.
                    // "x,host/" becomes "host/Client/IxdenexHighCore.zip".
                    if (headquarterZjjUrl.ToString().Contains(","))
                    {
                        headquarterZjjUrl = headquarterZjjUrl.ToString().Split(',')[1] + @"Client/IxdenexHighCore.zip";
                    }
                }

                LogService.Logger.WriteTOBPLog("餐厅管理系统", "中间件-请求获取总部资料", string.Format("总部链接2 headquarterUrl[{0}]", headquarterZjjUrl ?? ""));
            }

            // 获取总部序列号
            if (!string.IsNullOrEmpty(headquarterZjjUrl))
            {
                headquarterZjjUrl = headquarterZjjUrl.ToLower();
                if (!headquarterZjjUrl.StartsWith("http://"))
                {
                    headquarterZjjUrl = "http://" + headquarterZjjUrl;
                }
                if (headquarterZjjUrl.EndsWith("client/tigerhighcore.zip"))
                {
                    headquarterZjjUrl = headquarterZjjUrl.Replace("client/tigerhighcore.zip", "client/");
                }
                else if (headquarterZjjUrl.EndsWith("client/tightercore.zip"))
                {
                    headquarterZjjUrl = headquarterZjjUrl.Replace("client/tightercore.zip", "client/");
                }

                if (!headquarterZjjUrl.EndsWith("/"))
                {
                    headquarterZjjUrl = headquarterZjjUrl + "/";
                }
                if (!headquarterZjjUrl.EndsWith("client/"))
                {
                    headquarterZjjUrl = headquarterZjjUrl + "client/";
                }

                headquarterZjjUrl = headquarterZjjUrl + "IxdenexWxdOrder/EshopToEdc/GetHeadquarterSerialNo";

                // Only Chain maps to the chain description; every other product type is sent as
                // Single.
                string productType = ((int)prodType == (int)ProductType.Chain) ? ProductType.Chain.ToDescription() : ProductType.Single.ToDescription();
                // Any request or parsing exception is swallowed, leaving serialNo empty and
                // producing the error result below.
                try
                {
                    LogService.Logger.WriteTOBPLog("餐厅管理系统", "中间件-请求获取总部资料", string.Format("请求总部获取流水地址 HeadquarterUrl[{0}]", headquarterZjjUrl ?? ""));

                    string responseText = "";
                    HttpHelper.PostWebRequest(headquarterZjjUrl, "productType=" + HttpUtility.UrlEncode(productType), Encoding.UTF8, ref responseText, false);
                    if (!string.IsNullOrEmpty(responseText) && responseText != "[]")
                    {
                        // The reply is a JSON byte array holding a serialized DataSet, and the
                        // serial is the first cell of its first row; an empty reply or "[]" leaves
                        // it empty.
                        DataSet ds = JsonTools.ByteToObject<DataSet>(JsonTools.JavaJsonToObject<byte[]>(responseText), false);
                        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                        {
                            serialNo = ds.Tables[0].Rows[0][0].ToString();
                        }
                    }

                    LogService.Logger.WriteTOBPLog("餐厅管理系统", "中间件-请求获取总部资料", string.Format("请求总部获取流水地址后返回 HeadquarterUrl[{0}],serialNo[{1}]", headquarterZjjUrl ?? "", serialNo ?? ""));
                }
                catch
                {
                }
            }

            // An empty serial, whatever the cause, becomes the single error about a missing
            // headquarters connection or license.
            if (string.IsNullOrEmpty(serialNo))
            {
                return ActionResult<string>.CreateError("没有连接总部(有可能没有授权)");
            }
            else
            {
                return ActionResult<string>.CreateSucced(serialNo);
            }
        }

        /// <summary>
        /// 修订各分店是否需要处理电商订单及线上退货单
        /// </summary>
        /// <returns></returns>
        public static string NewEshopReturnOrderToPos()
		{
            StringBuilder sqlDet = null;
            string deployType = "";
            string branchNo = "";
            string deployBranchNo = "";
            DateTime lastGetTime = DateTime.MinValue;
            SqlTransaction sqlTran = null;

            using (SqlConnection cn = GlobalHelper._Global.GetDBHelper().GetConnection() as SqlConnection)
            {
                // Three result sets are read in order: last fetch time as text, deployment type,
                // branch number; an unparsable time leaves lastGetTime at MinValue.
                using (var dr = cn.QueryMultiple(IxdenexWxdResource.ReturnOrder_QueryLocalInfo, null, commandType: CommandType.Text))
                {
                    string lastGetTimeStr = dr.Read<string>().FirstOrDefault();
                    if (!string.IsNullOrEmpty(lastGetTimeStr))
                    {
                        DateTime.TryParse(lastGetTimeStr, out lastGetTime);
                    }
                    deployType = dr.Read<string>().FirstOrDefault();
                    branchNo = dr.Read<string>().FirstOrDefault();
                }
            }

            // Only branch and sync deployments send their branch number; other types query with an
            // empty branch.
            if (deployType == IxdenexWxdResource.DeployType_Branch || deployType == IxdenexWxdResource.DeployType_Sync)
            {
                deployBranchNo = branchNo;
            }

            var res = GetSyncHeadquarterSerialNo(branchNo);
            if (!res.Succed)
            {
                NewEshopReturnOrderToPosRes childResult = new NewEshopReturnOrderToPosRes();
                childResult.state = false;
                childResult.messsage = res.ErrMsg;
                return JsonTools.JavaObjectToJson(childResult);
            }

            string deploySerialNo = res.Result;
            if (!CheckEshopAuthority(res.Result))
            {
                NewEshopReturnOrderToPosRes childResult = new NewEshopReturnOrderToPosRes();
                childResult.state = false;
                childResult.messsage = "";
                return JsonTools.JavaObjectToJson(childResult);
            }

            string url = string.Format(IxdenexWxdResource.ReturnOrder_QueryUrlFormat, deploySerialNo, deployBranchNo);
            // The last fetch time is added to the URL only when one was parsed, so the first run
            // requests without it.
            if (lastGetTime != DateTime.MinValue)
            {
                url = url + string.Format(IxdenexWxdResource.ReturnOrder_LastGetTimeParamFormat, lastGetTime);
            }
            if (string.IsNullOrEmpty(deploySerialNo))
            {
                NewEshopReturnOrderToPosRes childResult = new NewEshopReturnOrderToPosRes();
                childResult.state = false;
                childResult.messsage = "未找到总部连接";
                return JsonTools.JavaObjectToJson(childResult);
            }

            // If parsing yields null, the member access below throws and the exception reaches the
            // caller; Start and StartReturnOrderToPos catch and log it.
            WxdQueryOrderReturnRes queryResult = JsonTools.JavaJsonToObject<WxdQueryOrderReturnRes>(HttpHelper.GetHttp(url, url.Contains(IxdenexWxdResource.HttpsScheme), 5000));
            if (queryResult.code != ShopCoreResponseType.SUCCESS)
            {
                WriteErrorLog(IxdenexWxdResource.ReturnOrder_ErrorTitle, new Exception(queryResult.msg ?? ""));
                NewEshopReturnOrderToPosRes childResult = new NewEshopReturnOrderToPosRes();
                childResult.state = false;
                childResult.messsage = queryResult.msg ?? "";
                return JsonTools.JavaObjectToJson(childResult);
            }
            // With no returns the result is state false with an empty message, and the stored
            // fetch time is left unchanged.
            if (queryResult.data == null || queryResult.data.OrderReturns == null || queryResult.data.OrderReturns.Count == 0)
            {
                NewEshopReturnOrderToPosRes childResult = new NewEshopReturnOrderToPosRes();
                childResult.state = false;
                childResult.messsage = "";
                return JsonTools.JavaObjectToJson(childResult);
            }

            LogService.Logger.WriteTOBPLog("餐厅管理系统", IxdenexWxdResource.ReturnOrder_LogTitle, string.Format(IxdenexWxdResource.ReturnOrder_ReceivedLogFormat, JsonTools.JavaObjectToJson(queryResult.data)));
            string sql = "";
            int successCount = 0;
            using (SqlConnection cn = GlobalHelper._Global.GetDBHelper().GetConnection() as SqlConnection)
            {
                cn.Open();
                foreach (BackEndOrderReturn orderReturn in queryResult.data.OrderReturns)
                {
                    try
                    {
                        // Each return gets its own transaction. Detail and payment INSERT text is
                        // built from templates, with quotes doubled by EscapeSqlText, and placed
                        // into the header statement, so one Execute writes all of the return or
                        // none of it.
                        sqlTran = cn.BeginTransaction();
                        sqlDet = new StringBuilder();
                        orderReturn.OrderReturnOfflineDetail.ForEach(det => sqlDet.Append(string.Format(IxdenexWxdResource.ReturnOrder_InsertDetailFormat, EscapeSqlText(det.TenantId), EscapeSqlText(det.ReturnNo), det.LineNo, EscapeSqlText(det.OfflineItemId), det.Price, det.Quantity, det.Amount)));
                        orderReturn.OrderPaymentRecord.ForEach(pay => sqlDet.Append(string.Format(IxdenexWxdResource.ReturnOrder_InsertPaymentFormat, EscapeSqlText(pay.TenantId), EscapeSqlText(pay.ReturnNo), EscapeSqlText(pay.OrderNo), (int)pay.Direction, (int)pay.PayType, pay.PayAmount)));
                        sql = string.Format(IxdenexWxdResource.ReturnOrder_InsertFormat, sqlDet.ToString());
                        // Header values go as named parameters; a missing return date is replaced
                        // with the current time.
                        cn.Execute(sql, new
                        {
                            TenantId = orderReturn.TenantId,
                            ReturnNo = orderReturn.ReturnNo,
                            OrderNo = orderReturn.OrderNo,
                            ShopNo = orderReturn.ShopNo,
                            ReturnDate = orderReturn.ReturnDate ?? DateTime.Now,
                            VipCardId = orderReturn.VipCardId,
                            Tel = orderReturn.Tel,
                            Address = orderReturn.Address,
                            ReturnAmount = orderReturn.ReturnAmount,
                            ActualReturnAmount = orderReturn.ActualReturnAmount
                        }, sqlTran);
                        sqlTran.Commit();
                        successCount++;
                    }
                    catch (Exception ex)
                    {
                        // A failed return is rolled back and logged, and the loop continues with
                        // the next; a rollback error gets its own log entry.
                        try
                        {
                            if (sqlTran != null)
                                sqlTran.Rollback();
                        }
                        catch (Exception exRollback)
                        {
                            LogService.Logger.WriteTOBPLog("餐厅管理系统", IxdenexWxdResource.ReturnOrder_RollbackErrorTitle, string.Format(IxdenexWxdResource.ReturnOrder_ErrorFormat, orderReturn.OrderNo, orderReturn.ReturnNo, exRollback.ToString()));
                        }
                        LogService.Logger.WriteTOBPLog("餐厅管理系统", IxdenexWxdResource.ReturnOrder_ImportErrorTitle, string.Format(IxdenexWxdResource.ReturnOrder_ErrorFormat, orderReturn.OrderNo, orderReturn.ReturnNo, ex.ToString()));
                    }
                }

                // The fetch time advances only when every return was imported; if two of three
                // succeed it stays unchanged, so the next pass asks from the same time again.
                if (successCount > 0 && successCount == queryResult.data.OrderReturns.Count)
                {
                    cn.Execute(IxdenexWxdResource.ReturnOrder_UpdateLastGetTime, new { LastGetTime = queryResult.data.LastGetTime.ToString("yyyy-MM-dd") });
                }

                // State true means the import loop ran, even if some returns failed.
                NewEshopReturnOrderToPosRes successResult = new NewEshopReturnOrderToPosRes();
                successResult.state = true;
                successResult.messsage = "";
                return JsonTools.JavaObjectToJson(successResult);
            }
		}

        /// <summary>
        /// 检查电商授权
        /// </summary>
        /// <param name="serialNo">总部流水号</param>
        /// <returns></returns>
        public static bool CheckEshopAuthority(string serialNo)
        {
            try
            {
                // A result of 0 means the query succeeded; the serial then needs at least one
                // entry with EndTime after now, so one expired entry plus one current entry still
                // passes.
                string url = string.Format(IxdenexWxdResource.EshopAuthority_QueryUrlFormat, serialNo);
                OcsExecuteResult result = JsonTools.JavaJsonToObject<OcsExecuteResult>(HttpHelper.GetHttp(url, url.Contains(IxdenexWxdResource.HttpsScheme), 5000));
                if (result.result != 0)
                {
                    LogService.Logger.WriteTOBPLog("餐厅管理系统", IxdenexWxdResource.EshopAuthority_LogTitle, string.Concat(IxdenexWxdResource.EshopAuthority_QueryFailed, serialNo, result.message));
                    return false;
                }
                if (result.value == null || !result.value.Any())
                {
                    LogService.Logger.WriteTOBPLog("餐厅管理系统", IxdenexWxdResource.EshopAuthority_LogTitle, string.Format(IxdenexWxdResource.EshopAuthority_NotRegisteredFormat, serialNo));
                    return false;
                }
                if (!result.value.Any(v => v.EndTime > DateTime.Now))
                {
                    LogService.Logger.WriteTOBPLog("餐厅管理系统", IxdenexWxdResource.EshopAuthority_LogTitle, string.Format(IxdenexWxdResource.EshopAuthority_ExpiredFormat, serialNo));
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                // Any exception, including one from a null parse result, is logged with the serial
                // and counted as not authorized.
                LogService.Logger.WriteTOBPLog("餐厅管理系统", IxdenexWxdResource.EshopAuthority_LogTitle, string.Concat(IxdenexWxdResource.EshopAuthority_Exception, serialNo, e.ToString()));
                return false;
            }
        }
    }
}
