/*
 * Keeps the payment tool's settings as rows of the SysOption table and moves them to and from a
 * Best2PaySettingInfo object through the global database helper. One shared instance is created by
 * the static constructor and replaced by Reload, and callers reach it through _Best2PayHelper.
 * SaveSetting calls BranchOpen first when branch mode is on, then writes every setting through a
 * temporary table in its own transaction. GetDatabaseSettingInfo reads rows back by matching K3,
 * Close resets branch rows according to the product type, and GetVersion reads a version from a
 * table chosen by product type. Most failures come back as a false result with text in the message
 * ref parameter.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using Tiger.Utility.DbAccess;
using Ixdenex.MiddleWare.Business;
using Tiger.Utility.Product;
using Ixdenex.MiddleWare.Models.OpenToolInfo;

namespace Ixdenex.MiddleWare.UI.Action.BestPay
{
	class Best2PayHelper
	{
		/// <summary>
		/// Written into K1 of the rows this class creates, and used in the K1 filters of BranchOpen
		/// and Close.
		/// </summary>
		private const int BestPayToolType = 4;

		/// <summary>
		/// Held as object and cast back in the _Best2PayHelper getter; Reload swaps in a fresh
		/// instance.
		/// </summary>
		private static object _best2PayHelper;

		[MethodImpl(MethodImplOptions.NoInlining)]
		static Best2PayHelper()
		{
			_best2PayHelper = new Best2PayHelper();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Reload()
		{
			Best2PayHelper._best2PayHelper = new Best2PayHelper();
		}


		public static Best2PayHelper _Best2PayHelper
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (Best2PayHelper)_best2PayHelper;
			}
		}

		object bestpay;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Best2PayHelper()
		{
		}

		/// <summary>
		/// A null value becomes an empty string, so an unset setting is stored as '' and the
		/// parameter still has a value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static IDbDataParameter CreateParameter(string name, object value)
		{
			return new SqlParameter(name, value ?? string.Empty);
		}

		/// <summary>
		/// Replaces the branch URL row inside a transaction: it deletes every row with
		/// K2='BranchMiddleWareUrl' and the tool's K1, then inserts one row with the url in Val.
		/// Returns true only after the commit.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool BranchOpen(string url, ref string message)
		{
			MSSqlDbExecutor dbHelper = GlobalHelper._Global.GetDBHelper() as MSSqlDbExecutor;

			IDbTransaction trans = null;
			IDbConnection conn = null;
			try
			{
				StringBuilder sbSql = new StringBuilder();
				ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;

				// Stops row-count messages from the DELETE and INSERT in this batch.
				sbSql.Append("SET NOCOUNT ON ");
				// The delete runs before the insert in the same batch, so a repeated call leaves
				// one matching row and does not add another.
				sbSql.Append(string.Format("DELETE FROM SysOption WHERE K2='BranchMiddleWareUrl' AND K1='" + BestPayToolType + "' "));
				sbSql.Append(" ");
				sbSql.Append("INSERT INTO SysOption(Header,K1,K2,K3,K4,K5,Descn,Val,OpID,OpTime) VALUES('" + ToolGlobalVariable.BestPayClientPath + "','" + BestPayToolType + "','BranchMiddleWareUrl','','','0','门店中间件URL',@BranchMiddleWareUrl,'admin',getDate()) ");

				trans = dbHelper.GetTransaction();
				conn = trans.Connection;
				dbHelper.ExecuteNonQuery(trans, sbSql.ToString(), new IDbDataParameter[] { CreateParameter("@BranchMiddleWareUrl", url) });

				trans.Commit();
				
				return true;
			}
			catch (Exception ex)
			{
				// A failed rollback is swallowed, so the message still comes from the original
				// exception.
				try
				{
					if (trans != null)
					{
						trans.Rollback();
					}
				}
				catch
				{

				}

				// The caller receives whatever text the error logger returns for this exception.
				message = Business.GlobalHelper.WriterErrorLogToDataBase("fun BranchOpen", ex.ToString());
				return false;
			}
			finally
			{
				// Runs on both success and failure. conn was taken from trans, so it can be
				// released even after the commit.
				Business.GlobalHelper.DestroyTrans(conn, trans);
			}
		}

		/// <summary>
		/// Builds one batch for the product type and runs it without an explicit transaction.
		/// FuJianPay returns true without touching the database and leaves message as it was passed
		/// in. BasketPay matches rows by Header and other products by k2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Close(ref string message)
		{
			try
			{
				StringBuilder sbSql = new StringBuilder();
				ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;

				object isOpenBranch = null;
				string strIsOpenBranch = null;

				if (productType == ProductType.BasketPay)
				{
					// The old k4 is read before the batch resets it to '0', and it is passed as
					// @IsOpenBranch. For example, k4 '1' ends as Val '1' and k4 '0'. A missing row
					// gives ''.
					isOpenBranch = (GlobalHelper._Global.GetDBHelper() as DbExecutor).ExecuteScalar("select k4 from SysOption where Header='" + ToolGlobalVariable.BestPayClientPath + "' and k3='" + ToolGlobalVariable.BestPayClientBranchKey4 + "'", new IDbDataParameter[0]);
					strIsOpenBranch = null == isOpenBranch ? "" : isOpenBranch.ToString();

					sbSql.Append("\r\n");
					sbSql.Append(string.Format("DELETE FROM SysOption WHERE k3='BranchMiddleWareUrl' AND K1='" + BestPayToolType + "' "));
					sbSql.Append("UPDATE SysOption SET Val='" + ToolGlobalVariable.BestPayMiddleWareUrl + "'");
					sbSql.Append(" WHERE k3='" + ToolGlobalVariable.BestPayClientKey4 + "'");
					sbSql.Append(" AND Header='" + ToolGlobalVariable.BestPayClientPath + "'");
					sbSql.Append("\r\n");
					sbSql.Append(string.Format("UPDATE SysOption SET k4='0' WHERE k3='" + ToolGlobalVariable.BestPayClientBranchKey4 + "' AND K1='" + BestPayToolType + "' "));
					sbSql.Append("\r\n");
					// This runs after the k4 reset, but the parameter holds the value read
					// earlier, so the earlier k4 is not lost.
					sbSql.Append("UPDATE SysOption SET Val=@IsOpenBranch WHERE k3='" + ToolGlobalVariable.BestPayClientBranchKey4 + "' AND K1='" + BestPayToolType + "' ");
				}
				else if (productType == ProductType.FuJianPay)
				{
					return true;
				}
				else
				{
					isOpenBranch = (GlobalHelper._Global.GetDBHelper() as DbExecutor).ExecuteScalar("select k4 from SysOption where k2='" + ToolGlobalVariable.BestPayClientPath + "' and k3='" + ToolGlobalVariable.BestPayClientBranchKey4 + "'", new IDbDataParameter[0]);
					strIsOpenBranch = null == isOpenBranch ? "" : isOpenBranch.ToString();

					sbSql.Append(" ");
					sbSql.Append(string.Format("DELETE FROM SysOption WHERE K2='BranchMiddleWareUrl' AND K1='" + BestPayToolType + "' "));
					sbSql.Append("UPDATE SysOption SET Val='" + ToolGlobalVariable.BestPayMiddleWareUrl + "' WHERE (k2='" + ToolGlobalVariable.BestPayClientPath + "'");
					sbSql.Append(" AND k3='" + ToolGlobalVariable.BestPayClientKey4 + "'");
					sbSql.Append(")");
					sbSql.Append(" ");
					sbSql.Append(string.Format("UPDATE SysOption SET k4='0' WHERE k3='" + ToolGlobalVariable.BestPayClientBranchKey4 + "' AND K1='" + BestPayToolType + "';"));
					sbSql.Append(" ");
					sbSql.Append("UPDATE SysOption SET Val=@IsOpenBranch WHERE k3='" + ToolGlobalVariable.BestPayClientBranchKey4 + "' AND K1='" + BestPayToolType + "' ");
				}

				(GlobalHelper._Global.GetDBHelper() as DbExecutor).ExecuteNonQuery(sbSql.ToString(), new IDbDataParameter[] { CreateParameter("@IsOpenBranch", strIsOpenBranch) });
				message = "关闭成功";
				return true;
			}
			catch (Exception ex)
			{
				// Unlike the other methods, the raw exception text is returned and not sent to the
				// database error log.
				message = ex.ToString();
                return false;
			}
		}

		/// <summary>
		/// bestPay is created before the try, so the out value exists even when the method returns
		/// false. It may then be only partly filled.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool GetDatabaseSettingInfo(out Best2PaySettingInfo bestPay, ref string message)
		{
			bestPay = new Best2PaySettingInfo();

			try
			{
				// These lookups are the starting values; matching rows from the query below
				// overwrite them.
				bestPay.MiddleWareUrl = GlobalHelper._Global.GetSysOptionValue(ToolGlobalVariable.BestPayClientPath, "");
				bestPay.BranchMiddleWareUrl = GlobalHelper._Global.GetSysOptionValue(ToolGlobalVariable.BestPayBranchClientPath, "").Replace(ToolGlobalVariable.BestPayClientBranchKey4, "");

				string sql = "";

				ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
				sql = "select k1,k2,k3,k4,k5 from SysOption where header = '{?}' and (k3 = '{?k3}' or  k3 = '{?k4}' or k3 = '{?k5}')";
				
				
				// Rows whose k3 matches no case are ignored. If several rows share a k3, the last
				// one read wins. If no rows come back, the values set above stay.
				foreach (DataRow item in (GlobalHelper._Global.GetDBHelper() as MSSqlDbExecutor).ExecuteDataSet(sql, null).Tables[0].Rows)
				{
					string key = (item["k3"].ToString()).Trim();
					switch (key)
					{
						case "MiddleWareUrl":
							{
								bestPay.MiddleWareUrl = (item["k5"].ToString()).Trim().Replace(ToolGlobalVariable.BestPayClientBranchKey4, "").Replace(ToolGlobalVariable.BestPayClientKey4, "");
								break;
							}
						case "BranchMiddleWareUrl":
							{
								bestPay.BranchMiddleWareUrl = (item["k5"].ToString()).Trim().Replace(ToolGlobalVariable.BestPayClientBranchKey4, "").Replace(ToolGlobalVariable.BestPayClientKey4, "");
								break;
							}
						case ToolGlobalVariable.BestPayClientKey3:
							{
								bestPay.MerchantId = (item["k5"].ToString()).Trim();
								break;
							}
						case ToolGlobalVariable.BestPayClientKey4:
							{
								// An encoding name that GetEncoding does not recognise throws
								// here. The method then returns false with the fields read so far
								// already set.
								bestPay.Encoding = System.Text.Encoding.GetEncoding((item["k5"].ToString()).Trim());
								break;
							}
						case ToolGlobalVariable.BestPayClientKey5:
							{
								bestPay.LedgerDetail = (item["k5"].ToString()).Trim();
								break;
							}
						case ToolGlobalVariable.BestPayClientKey6:
							{
								bestPay.SignCertPwd = (item["k5"].ToString()).Trim();
								break;
							}
						case ToolGlobalVariable.BestPayClientKey7:
							{
								bestPay.SignCertPath = (item["k5"].ToString()).Trim();
								break;
							}
						case ToolGlobalVariable.BestPayClientKey8:
							{
								bestPay.BestPayUrl = (item["k5"].ToString()).Trim();
								break;
							}
						case ToolGlobalVariable.BestPayClientBranchKey4:
							{
								// True only when the trimmed k5 equals IsTrueValue exactly; any
								// other text, including '', gives false.
								bestPay.IsOpenBranch = (item["k5"].ToString()).Trim() == ToolGlobalVariable.IsTrueValue? true : false;
								break;

							}
					}
				}

				return true;
			}
			catch (Exception ex)
			{
				message = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("fun GetDatabaseSettingInfo", ex.ToString());
				return false;
			}
		}

		/// <summary>
		/// When IsOpenBranch is set, BranchOpen commits its own transaction before this one begins,
		/// so its row stays even if the save below fails.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool SaveSetting(Best2PaySettingInfo bestPay, ref string message)
		{
			MSSqlDbExecutor dbHelper = GlobalHelper._Global.GetDBHelper() as MSSqlDbExecutor;

			IDbTransaction trans = null;
			IDbConnection conn = null;
			try
			{
				if (bestPay.IsOpenBranch && !BranchOpen(bestPay.BranchMiddleWareUrl, ref message))
				{
					return false;
				}

				StringBuilder sbSql = new StringBuilder();
				// WHERE 1=0 adds no rows of its own. SELECT INTO fills #BestPaySetting with the
				// union result, one row per setting, keyed by Header and K3.
				sbSql.Append("SELECT Header,K3,K5,Descn INTO #BestPaySetting FROM SysOption WHERE 1=0");
				
				sbSql.Append(" UNION ALL SELECT ");
				sbSql.Append("'" + ToolGlobalVariable.BestPayClientPath + "','MiddleWareUrl',@MiddleWareUrl");
				sbSql.Append(",N'中间件URL'");

				sbSql.Append(" UNION ALL SELECT ");
				sbSql.Append("'" + ToolGlobalVariable.BestPayClientPath + "','" + ToolGlobalVariable.BestPayClientKey3 + "',@MerchantId");
				sbSql.Append(",N'商户号'");

				sbSql.Append(" UNION ALL SELECT ");
				sbSql.Append("'" + ToolGlobalVariable.BestPayClientPath + "','" + ToolGlobalVariable.BestPayClientKey4 + "',@Encoding");
				sbSql.Append(",N'字符编码'");

				sbSql.Append(" UNION ALL SELECT ");
				sbSql.Append("'" + ToolGlobalVariable.BestPayClientPath + "','" + ToolGlobalVariable.BestPayClientKey6 + "',@SignCertPwd");
				sbSql.Append(",N'签名证书密码'");

				sbSql.Append(" UNION ALL SELECT ");
				sbSql.Append("'" + ToolGlobalVariable.BestPayClientPath + "','" + ToolGlobalVariable.BestPayClientKey8 + "',@BestPayUrl");
				sbSql.Append(",N'支付地址'");

				sbSql.Append(" UNION ALL SELECT ");
				sbSql.Append(string.Format("'" + ToolGlobalVariable.BestPayClientPath + "','" + ToolGlobalVariable.BestPayClientKey2 + "',N'1'"));
				sbSql.Append(",N'是否启用'");

				sbSql.Append(" UNION ALL SELECT ");
				sbSql.Append("'" + ToolGlobalVariable.BestPayClientPath + "','" + ToolGlobalVariable.BestPayClientKey7 + "',@SignCertPath");
				sbSql.Append(",N'签名证书路径'");

				sbSql.Append(" UNION ALL SELECT ");
				sbSql.Append("'" + ToolGlobalVariable.BestPayClientPath + "','" + ToolGlobalVariable.BestPayClientKey5 + "',@LedgerDetail");
				sbSql.Append(",N'台账明细'");

				sbSql.Append(" UNION ALL SELECT ");
				// The branch switch is written as the literal N'1' or N'0' and not as a parameter.
				sbSql.Append(string.Format("'" + ToolGlobalVariable.BestPayClientPath + "','" + ToolGlobalVariable.BestPayClientBranchKey4 + "',N'{0}'", bestPay.IsOpenBranch ? 1 : 0));
				sbSql.Append(",N'是否开启门店'");

				// The branch URL row is staged only when branch mode is on; otherwise any existing
				// row for it is left as it is.
				if (bestPay.IsOpenBranch)
				{
					sbSql.Append(" UNION ALL SELECT ");
					sbSql.Append("'" + ToolGlobalVariable.BestPayBranchClientPath + "','BranchMiddleWareUrl',@BranchMiddleWareUrl,N'门店中间件URL'");
				}

				// First updates K5 on SysOption rows whose Header and K3 match a staged row. The
				// insert then adds only the pairs that are still missing, with empty K1, K2, K4
				// and Val, so no duplicate pairs are created.
				sbSql.Append(" UPDATE a SET a.K5=b.K5,a.OpID='admin',a.OpTime=getDate()");
				sbSql.Append(" FROM SysOption a");
				sbSql.Append(" INNER JOIN #BestPaySetting b");
				sbSql.Append(" ON a.Header=b.Header AND a.K3=b.K3");
				sbSql.Append(";");
				sbSql.Append(" INSERT INTO SysOption(Header,K1,K2,K3,K4,K5,Descn,Val,OpID,OpTime) SELECT b.Header,'','',b.K3,'',b.K5,b.Descn,'','admin',getDate() FROM #BestPaySetting b WHERE NOT EXISTS (SELECT 1");
				sbSql.Append(" FROM SysOption a");
				sbSql.Append(" WHERE a.Header=b.Header AND a.K3=b.K3");
				sbSql.Append(")");
				sbSql.Append(";");

				// @BranchMiddleWareUrl is always supplied, even when the SQL does not use it. A
				// null Encoding throws on BodyName and ends in the catch.
				IDbDataParameter[] parameters = new IDbDataParameter[]
				{
					CreateParameter("@MiddleWareUrl", bestPay.MiddleWareUrl),
					CreateParameter("@MerchantId", bestPay.MerchantId),
					CreateParameter("@Encoding", bestPay.Encoding.BodyName),
					CreateParameter("@SignCertPwd", bestPay.SignCertPwd),
					CreateParameter("@BestPayUrl", bestPay.BestPayUrl),
					CreateParameter("@SignCertPath", bestPay.SignCertPath),
					CreateParameter("@LedgerDetail", bestPay.LedgerDetail),
					CreateParameter("@BranchMiddleWareUrl", bestPay.BranchMiddleWareUrl)
				};

				trans = dbHelper.GetTransaction();
				conn = trans.Connection;

				dbHelper.ExecuteNonQuery(trans, sbSql.ToString(), parameters);
				
				// Set before the commit; if the commit throws, the catch replaces this message.
				message = ToolGlobalVariable.SaveAndEnabledOK;

				
				trans.Commit();
				return true;
			}
			catch (Exception ex)
			{
				try
				{
					if (trans != null)
					{
						trans.Rollback();
					}
				}
				catch
				{

				}
				
				message = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("fun SaveSetting", ex.ToString());

				return false;
			}
			finally
			{
				Business.GlobalHelper.DestroyTrans(conn, trans);
			}
		}


		/// <summary>
		/// BasketPay reads dbo.BasketPay and every other product reads dbo.BestPay. A null result
		/// or any exception returns an empty string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetVersion()
		{
			try
			{
				string strSql = "";
				ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
				if (productType == ProductType.BasketPay)
				{
					strSql = " select version from dbo.BasketPay ";
				}
				else if (productType == ProductType.FuJianPay)
				{
					strSql = " select version from dbo.BestPay ";
				}
				else
				{
					strSql = " select version from dbo.BestPay ";
				}

				var ver = (GlobalHelper._Global.GetDBHelper() as DbExecutor).ExecuteScalar(strSql, null);

				if (ver == null)
				{
					return "";
				}
				else
				{
					return ver.ToString();
				}
			}
			catch (Exception ex)
			{
				return "";
			}
		}

	}
}
