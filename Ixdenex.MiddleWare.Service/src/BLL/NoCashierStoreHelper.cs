/*
 * Keeps an in-memory list of branch/POS/token registrations, loaded once from TB_NoCaseRegister
 * and kept in step with that table by login and logout. Later calls present the token, and it is
 * checked against this list, not the database, before products are bound to EPC tags or an order
 * is built from scanned EPCs. Building an order fills a caller-owned pay record with the total,
 * item text and new order numbers. Payment state is read back by pay flow number, and a finished
 * payment is written as basket rows plus a flow update in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using System.Data.SqlClient;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json.Linq;
using Tiger.NewHandler;
using Tiger.Utility.DbAccess;
using System.Data;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// Every member is static, so the registration list and the cap are shared by all callers in
    /// the process.
    /// </summary>
    public class NoCashierStoreHelper
    {
        /// <summary>
        /// Cache of registrations with IsClien=1, one entry per branch and POS pair with its
        /// current token. After the static constructor, token checks read only this list.
        /// </summary>
        private static List<UserInfo> Users;
        /// <summary>
        /// Runs once before the first use of the class. If the query throws, the error is logged
        /// and the list keeps whatever rows were added before the failure, possibly none.
        /// </summary>
        static NoCashierStoreHelper()
        {
            Users = new List<UserInfo>();
            try
            {
                // Set before the query so the cap has a value even when loading fails.
                RegeditNumber = 9999;

                // Values are trimmed, so padded column values compare equal to unpadded branch and
                // POS arguments in the lookups below.
                foreach (DataRow row in (((DbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteDataSet(@"SELECT * FROM [dbo].[TB_NoCaseRegister] where IsClien=1") as System.Data.DataSet).Tables[0].Rows)
                {
                    Users.Add
                        (
                            new UserInfo()
                            {
                                BranchNo = row["BranchNo"].ToString().Trim(),
                                Guid = row["Guid"].ToString().Trim(),
                                PosID = row["PosID"].ToString().Trim()
                            }
                        );
                }


            }
            catch (Exception ex_)
            {
                // The exception is not rethrown, so the class stays usable with a partial or empty
                // cache.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("qudaoruHelper1", "静态操作 -- " + ex_.Message);
            }
        }

        /// <summary>
        /// Cap on cached registrations, checked only when a new pair logs in. The public setter
        /// lets it change at run time.
        /// </summary>
        public static int RegeditNumber { get; set; }


        /// <summary>
        /// 无人便利店 -- 门厅机登陆
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="posID"></param>
        /// <returns></returns>
        public static NoCashierStoreLoginOutResultInfo LoginUser(string branchNo, string posID)
        {
            try
            {
                // A new token on every login replaces the pair's old one, so a client still
                // holding the old token fails CheckUser afterwards.
                string guid = Guid.NewGuid().ToString();

                // Known pair: the cached token is set before the UPDATE runs, so if the UPDATE
                // throws, the cache already holds the new token while the caller gets State false.
                if (Users.Exists(b => b.BranchNo == branchNo && b.PosID == posID))
                {
                    ((UserInfo)Users.Where(p => p.BranchNo == branchNo && p.PosID == posID).First()).Guid=guid;
                    ((DbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteNonQuery(@"UPDATE [TB_NoCaseRegister] SET [Guid]=@Guid WHERE [BranchNo]=@BranchNo and [PosID]=@PosID",
           new SqlParameter("@BranchNo", branchNo),
           new SqlParameter("PosID", posID),
           new SqlParameter("Guid", guid)
           );
                }
                else
                {
                    // Only new pairs reach this test, so re-login of a known pair is never
                    // refused. With the cap at 9999, the 10000th distinct pair is rejected.
                    if (Users.Count == RegeditNumber)
                    {
                        return new NoCashierStoreLoginOutResultInfo() { State = false, Message = "门厅机登陆个数超上限!" };
                    }
                    ((DbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteNonQuery(@"INSERT INTO [TB_NoCaseRegister]
           ([BranchNo]
           ,[PosID]
           ,[Guid]
           ,[IsClien])
     VALUES
           (@BranchNo
           ,@PosID
           ,@Guid
           ,1)",
           new SqlParameter("@BranchNo", branchNo),
           new SqlParameter("PosID", posID),
           new SqlParameter("Guid", guid)
           );
                    // Added to the cache only after the INSERT returns without throwing.
                    Users.Add(new UserInfo() { BranchNo = branchNo, PosID = posID, Guid=guid });
                }

                // The caller must pass this token to the token-checked methods below.
                return new NoCashierStoreLoginOutResultInfo() { State = true, Message="登陆成功", Guid=guid };
            }
            catch (Exception ex_)
            {
                return new NoCashierStoreLoginOutResultInfo() { State = false, Message = "登陆服务器异常:"+ex_.Message };
            }
        }

        /// <summary>
        /// 无人便利店 -- 门厅机注销
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="posID"></param>
        /// <returns></returns>
        public static NoCashierStoreLoginOutResultInfo LogoutUser(string branchNo, string posID)
        {
            try
            {
                // This token is returned in the result but is not stored in the cache or the
                // table.
                string guid = Guid.NewGuid().ToString();
                // An unknown pair deletes nothing and still returns State true.
                if (Users.Exists(b => b.BranchNo == branchNo && b.PosID == posID))
                {
                    ((DbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteNonQuery(@"delete from [dbo].[TB_NoCaseRegister] where [BranchNo]=@BranchNo and [PosID]=@PosID",
           new SqlParameter("@BranchNo", branchNo),
           new SqlParameter("PosID", posID)
           );
                    // Removes every cached entry for the pair, matching the DELETE, which has no
                    // token condition.
                    Users.RemoveAll(p => p.BranchNo == branchNo && p.PosID == posID);
                }
                return new NoCashierStoreLoginOutResultInfo() { State = true, Message="登出成功!", Guid=guid };
            }
            catch (Exception ex_)
            {
                return new NoCashierStoreLoginOutResultInfo() { State = false, Message = "登陆服务器异常:"+ex_.Message };
            }
        }


        /// <summary>
        /// 无人便利店 检查用户是否存在
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static bool CheckUser(string guid)
        {
            try
            {
                // Matches on the token alone; branch and POS are not compared.
                if (Users.Exists(p => p.Guid == guid))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }



        /// <summary>
        /// 无人便利店 判断是否登陆
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="branchNo"></param>
        /// <param name="posID"></param>
        /// <returns></returns>
        public static bool CheckUser(string guid, ref string branchNo, ref string posID)
        {
            try
            {
                // On a match, the first entry's branch and POS are written back through the ref
                // arguments. On a miss or an exception, they keep the caller's values.
                if (Users.Exists(p => p.Guid == guid))
                {
                    UserInfo users = Users.Where(p => p.Guid == guid).First();

                    branchNo = users.BranchNo;
                    posID = users.PosID;

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// 无人便利店捆绑货柜和商品
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="epc"></param>
        /// <param name="itemNo"></param>
        /// <param name="itemType"></param>
        /// <param name="parameters">扩展字段 暂无</param>
        /// <returns></returns>
        public static NoCashierStoreBindItemNoResultInfo NoCashierStoreEpcBindItemSubNo(string guid, string epc, string itemNo, int itemType, string[] parameters)
        {
            string spName;
            try
            {
                // The stored procedure name is set only when the token is known, so an invalid
                // token returns before any database call.
                if (CheckUser(guid))
                {
                    spName = @"UP_Noc_BindEPCNoAndItemNo";
                }
                else
                {
                    return new NoCashierStoreBindItemNoResultInfo() { State = false, Message = "用户登陆信息失效!" };
                }

                ((DbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteNonQuery(spName,
                                                         new SqlParameter("@EPCNo", epc),
                                                         new SqlParameter("@itemNo", itemNo),
                                                         new SqlParameter("@itemType", itemType)
                                                         );
                return new NoCashierStoreBindItemNoResultInfo() { State = true, Message = "操作成功!" };
            }
            catch (Exception ex_)
            {
                // The same text is logged and returned to the caller.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("NoCashierStore", "无人便利店 -- 货柜绑定商品 -- " + ex_.Message);
                return new NoCashierStoreBindItemNoResultInfo() { State = false, Message = "无人便利店 -- 货柜绑定商品 -- "+ex_.Message };
            }
        }

        /// <summary>
        /// 新建提货单  -- 无人便利店
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="epcs"></param>
        /// <param name="parameters"></param>
        /// <param name="payType"></param>
        /// <param name="payInfo"></param>
        /// <param name="branchNo"></param>
        /// <param name="posID"></param>
        /// <returns></returns>
        public static NoCashierStoreResultInfo NoCashierStoreGetItemOrPay(string guid, string epcs, string[] parameters, int payType, ref NoCashierStorePayFlowInfo payInfo, ref string branchNo, ref string posID)
        {
            try
            {
                // The caller's record is replaced before the token check, so even a failed call
                // hands back a fresh, empty pay record.
                payInfo = new NoCashierStorePayFlowInfo();
                if (!CheckUser(guid, ref branchNo, ref posID))
                {
                    return new NoCashierStoreResultInfo() { State = false, Message = "用户登陆信息失效!" };
                }

                StringBuilder csvData = new StringBuilder();
                // One connection is opened and shared by the EPC query, each price lookup and the
                // order-number queries below.
                MSSqlDbExecutor db = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();

                using (IDbConnection conn = db.GetConnection())
                {
                    conn.Open();
                    List<SqlParameter> epcParameters = new List<SqlParameter>();
                    List<string> epcNames = new List<string>();
                    // Each comma-separated EPC gets its own parameter. For example, "A,B" becomes
                    // IN (@EPC0,@EPC1). An empty string gives one parameter with an empty value.
                    foreach (string epc in epcs.Split(','))
                    {
                        string name = "@EPC" + epcParameters.Count;
                        epcNames.Add(name);
                        epcParameters.Add(new SqlParameter(name, epc));
                    }
                    string sql = String.Format(@"SELECT * FROM TB_NoCaseGoodsStore WHERE EPCNo in ({0})", String.Join(",", epcNames));

                    // One pass per stored row whose EPCNo matched; EPCs with no row add nothing to
                    // the total or the text.
                    foreach (DataRow row in (db.ExecuteDataSet(conn, sql, epcParameters.ToArray()) as System.Data.DataSet).Tables[0].Rows)
                    {
                        sql = @"SELECT NetPrice, Price FROM TB_BasePluExa WHERE BranchNo=@BranchNo and PLU=@itemNo and State=@State";

                        // Looks up the branch's active price (State 1) for the row's PLU, on the
                        // shared connection.
                        using (IDataReader reader = db.ExecuteReader(conn, sql, new SqlParameter("@BranchNo", branchNo), new SqlParameter("@itemNo", row["PLU"].ToString().Trim()), new SqlParameter("@State", 1)))
                        {
                            // Both values start at the row's Qty and are replaced only when the
                            // price query returns a row. If it returns several rows, the last one
                            // read wins.
                            decimal amount = decimal.Parse(row["Qty"].ToString());//基数
                            decimal net = decimal.Parse(row["Qty"].ToString());
                            while (reader.Read())
                            {
                                amount = decimal.Parse(reader["Price"].ToString());
                                net = decimal.Parse(reader["NetPrice"].ToString());
                            }
                            // Each matched EPC adds one unit price to the total. For example, two
                            // rows priced 3.5 and 2 give Amount 5.5.
                            payInfo.Amount = payInfo.Amount + amount;

                            // One tab-separated line per EPC: EPCNo, PLU, ItemNo, ItemName, net
                            // price, price.
                            csvData.Append(String.Concat(new object[] { row["EPCNo"].ToString().Trim(), "\t", row["PLU"].ToString().Trim(), "\t", row["ItemNo"].ToString().Trim(), "\t", row["ItemName"].ToString().Trim(), "\t", net, "\t", amount, Environment.NewLine }));

                            // A comma goes between objects, so two rows give {...},{...} with no
                            // enclosing brackets. Quantity is fixed at 1, and price is the net
                            // value.
                            if (!String.IsNullOrEmpty(payInfo.ItemInfo))
                            {
                                payInfo.ItemInfo = payInfo.ItemInfo + ",";
                            }
                            payInfo.ItemInfo = String.Concat(new object[] { payInfo.ItemInfo, "{\"goods_id\":\"", row["ItemNo"].ToString().Trim(), "\",\"goods_name\":\"", row["ItemName"].ToString().Trim(), "\",\"quantity\":1,\"price\":", net, "}" });
                        }

                    }

                    // Order numbers and the subject are produced only when payType is positive.
                    // Otherwise, only the total and the item text are filled.
                    if (payType>0)
                    {
                        //产生订单号
                        sql = String.Format(@"SELECT  replace(convert(nvarchar(36),newid()),'-','')");
                        // The query removes the dashes from a new GUID, giving 32 hex characters.
                        // The two parameters do not appear in the query text.
                        object objFlowNo = db.ExecuteScalar(conn, sql, new SqlParameter("@PosID", posID), new SqlParameter("@BranchNo", branchNo));
                        payInfo.FlowNo = objFlowNo.ToString();
                        // Appending the yyMMddHHmmss stamp adds 12 digits, giving a 44-character
                        // pay flow number.
                        payInfo.PayFlowNo = payInfo.FlowNo + DateTime.Now.ToString("yyMMddHHmmss");

                        payInfo.CashierNo = "1";

                        //执行的方式
                        sql = "select PayWay from [TB_NoCaseLsPayFlow] where BranchNo=@BranchNo";
                        // Takes PayWay from the branch's flow rows. When no row exists,
                        // Convert.ToString turns the null into an empty subject.
                        object payWay = db.ExecuteScalar(conn, sql, new SqlParameter("@BranchNo", branchNo));
                        payInfo.Subject = Convert.ToString(payWay);
                    }
                }

                // Items carries the tab-separated text; the total and JSON item list travel in
                // payInfo.
                return new NoCashierStoreResultInfo() { State = true, Message = "操作成功!", Items = csvData.ToString() };
            }
            catch (Exception ex_)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("NoCashierStore", "交易流水保存失败!" + ex_.Message);
                return new NoCashierStoreResultInfo() { State = false, Message = "交易流水保存失败!" + ex_.Message };
            }
        }


        /// <summary>
        /// 无人便利店  --- 登陆 or 退出
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="posID"></param>
        /// <param name="isLogin"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static NoCashierStoreLoginOutResultInfo NoCashierStoreLoginOut(string branchNo, string posID, bool isLogin, string[] parameters)
        {
            try
            {
                if (isLogin)
                {
                    // Both callees catch their own exceptions and return a result, so this handler
                    // sees only failures outside them.
                    return LoginUser(branchNo, posID);
                }
                else
                {
                    return LogoutUser(branchNo, posID);
                }
            }
            catch (Exception ex_)
            {
                return new NoCashierStoreLoginOutResultInfo() { State = false, Message = "独立操作登陆退出异常:" + ex_.Message };
            }
        }

        /// <summary>
        /// Looks up PayState by pay flow number and maps it to a code: 1 when the value is "1", and
        /// 2 for any other value or a missing row. State is true in all of these cases and false
        /// only when the query throws.
        /// </summary>
        public static NoCashierStorePayResultInfo ChectPayState(string guid, string tradeNo, string[] parameters)
        {
            try
            {
                object state = ((DbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteScalar(@"SELECT [PayState] FROM [TB_NoCaseLsPayFlow] where PayFlowNo=@TradeNo",
                                     new SqlParameter("@TradeNo", tradeNo));

                if (state != null)
                {
                    // Compares the string form, so a numeric 1 or a text "1" both count as paid.
                    if ((state.ToString() == "1"))  //付款完整
                    {
                        return new NoCashierStorePayResultInfo() {
                            State = true,
                            Message = "success",
                            Code = 1,
                            CodeMessage = "success"
                        };
                    }
                    else
                    {
                        return new NoCashierStorePayResultInfo()
                        {
                            State = true,
                            Message = "订单未付款",
                            Code = 2,
                            CodeMessage = "未付款"
                        };
                    }
                }
                else //单号不存在
                {
                    return new NoCashierStorePayResultInfo()
                    {
                        State = true,
                        Message = "订单未付款",
                        Code = 2,
                        CodeMessage = "未付款"
                    };
                }

            }
            catch (Exception ex_)
            {
                return new NoCashierStorePayResultInfo() { State = false, Message = "检查付款状态异常!" + ex_.Message };
            }
        }



        /// <summary>
        /// Builds one SQL batch (basket inserts, the flow update and a purge of stale unpaid flows)
        /// and runs it in one transaction. Errors are logged, not thrown, so the caller gets no
        /// signal of failure.
        /// </summary>
        public static void WritePaySaleFlow(NoCashierStorePayFlowInfo payInfo)
        {
            MSSqlDbExecutor db = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            IDbTransaction tran = null;
            IDbConnection conn = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                List<SqlParameter> parameters = new List<SqlParameter>();
                int i = 1;

                // ItemInfo is read as newline-separated lines of tab-separated fields. Lines with
                // fewer than five fields are skipped; field 0 is the PLU, field 3 the note and
                // field 4 the extension value.
                foreach (string item in payInfo.ItemInfo.Split('\n'))
                {
                    string[] pay = item.Split('\t');
                    if (pay.Length < 5)
                    {
                        continue;
                    }
                    string pluNo = pay[0];
                    string note = pay[3];
                    string extField = pay[4];
                    // The numeric suffix keeps parameter names unique within the batch, and the
                    // same number, starting at 1, is written as Rec.
                    sb.Append(String.Format(@"insert into [dbo].[TB_POSShoppingBasket](PLUNo,Num,Note,Status,Type,Cashier,BranchNo,Rec,EXTFILED01)  values(@PLUNo{0},1,@Note{0},0,1,'XXPOS',@BranchNo,{0},@ExtFiled{0});", i));
                    parameters.Add(new SqlParameter("@PLUNo" + i, pluNo));
                    parameters.Add(new SqlParameter("@Note" + i, note));
                    parameters.Add(new SqlParameter("@ExtFiled" + i, extField));
                    i++;
                }

                // Marks the flow paid, with state "1", and records the payment details by FlowNo.
                sb.Append(@"UPDATE [dbo].[TB_NoCaseLsPayFlow] SET [PayWay]=@PayWay,[PayAmount]=@PayAmount,[PayState]=@PayState,[PayDate]=@PayDate,[Buyer]=@Buyer,[TradeNo]=@TradeNo WHERE [FlowNo]=@FlowNo;");
                // Deletes this branch's flows that are not paid and whose PayDate is at least 20
                // seconds old.
                sb.Append(@"delete from [dbo].[TB_NoCaseLsPayFlow] where [FlowNo] in (select [FlowNo] from [TB_NoCaseLsPayFlow] where [BranchNo]=@BranchNo and PayState !=1 and PayDate<=dateadd(s,-20,getdate()));");

                // The transaction is taken after the batch text is built. Its connection is kept
                // so the finally block can release both.
                tran = db.GetTransaction();
                conn = tran.Connection;
                // These shared parameters are added once, after the numbered item parameters.
                parameters.AddRange(new SqlParameter[] {
                                    (new SqlParameter("@FlowNo", payInfo.FlowNo)),
                                    (new SqlParameter("@BranchNo", payInfo.BranchNo)),
                                    (new SqlParameter("@PayWay", payInfo.PayWay)),
                                    (new SqlParameter("@PayAmount", payInfo.Amount)),
                                    (new SqlParameter("@PayState", "1")),
                                    (new SqlParameter("@PayDate", payInfo.PayDate)),
                                    (new SqlParameter("@PayDate1", payInfo.PayDate.ToString("yyyy-MM-dd HH:mm:ss"))),
                                    (new SqlParameter("@Buyer", payInfo.Buyer)),
                                    (new SqlParameter("@TradeNo", payInfo.TradeNo)),
                                    (new SqlParameter("@PayFlowNo", payInfo.PayFlowNo))
                    });
                // The whole batch goes in a single call, so the inserts, update and delete commit
                // or roll back together.
                db.ExecuteNonQuery(tran, sb.ToString(), parameters.ToArray());

                tran.Commit();
            }
            catch (Exception ex_)
            {
                // Rollback errors are swallowed so the original exception is the one logged.
                try
                {
                    if (tran != null)
                    {
                        tran.Rollback();
                    }
                }
                catch { }
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("qudaoruHelper1", "贵宾会员提交更新异常:" + ex_.Message);
            }
            finally
            {
                // Runs after commit or rollback alike. Both values can still be null if
                // GetTransaction threw.
                Ixdenex.MiddleWare.Business.GlobalHelper.DestroyTrans(conn, tran);
            }
        }


    }
}
