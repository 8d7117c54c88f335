/*
 * Reads stored-value card charge plans, runs card top-ups and reads card sale flows, with each
 * public entry point first switching on the product type held in the shared global middleware
 * arguments. For a listed product type the method queries or calls a stored procedure through the
 * global DB helper. Otherwise it returns early with null or a plain W82RetMsg. Rows come back as
 * pipe-delimited strings or W82SaveCardSaleFlow objects, and stored-procedure outputs become a
 * W82RetMsg. Failures are caught rather than thrown, and three of the four data methods log them
 * to the database. The last method serializes GetSaveCardInfo's result to JSON with
 * Newtonsoft.Json.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using Tiger.Utility;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.Product;
using Ixdenex.Global;
using Dapper;
using MobileReportClientModels = Ixdenex.MobileReport.ClientModels;

namespace Ixdenex.MiddleWare.Service.BLL
{
    public partial class SaveCardHelper
    {
        /// <summary>
        /// 取得这家店的储值优惠方案
        /// </summary>
        /// <returns></returns>
        public static string[] GetChargePlan()
        {
            // The query starts unfiltered. Only the first case group appends a branch filter, and
            // every other product type returns null before any connection is opened, so callers
            // must treat null as "no plans".
            string sqlExpress = "select * from SsChargeCard";
            //统一对接  
            var productType = GlobalHelper._Global._MiddleWareArgs.ProductType;
            switch (productType)
            {
                case ProductType.Bobochase:
                case ProductType.ChocoOutlets:
                case ProductType.CKChain:
                case ProductType.FengShui:
                case ProductType.GIInternational:
                case ProductType.Huateng:
                case ProductType.CKChainPlus:
                case ProductType.CKPROUP:
                case ProductType.Scztpos:
                case ProductType.IceProPos:
                case ProductType.Zwbw:
                case ProductType.Zwbwstore:
                case ProductType.IceStreamPlus:
                case ProductType.PartsInventory:
                case ProductType.Benacom:
                    {
                        // The session's branch number is placed inside single quotes in the SQL
                        // text, so branch 001 gives "select * from SsChargeCard where
                        // branchno='001'".
                        sqlExpress = sqlExpress + " where branchno='" + SysData.Session.BranchNo + "'";
                        break;
                    }
                // These two types are named but fall into the default branch and get null, like
                // any unlisted type.
                case ProductType.Chnia_Yss:
                case ProductType.Chnia_YyTopsweet:
                default:
                    {
                        return null;
                    }

            }
            try
            {

                // Holds one flattened string per charge-plan row, in reader order.
                List<string> newCharpPlans = new List<string>();
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    using (IDataReader reader = GlobalHelper._Global.GetDBHelper().ExecuteReader(conn, sqlExpress, null))
                    {
                        while (reader.Read())
                        {
                            // Columns are read by position, not by name, so the table's column
                            // order matters: 0, 1, 4 and 5 as text via GDbValues, 2 and 3 as
                            // decimals, and 6 as a date-time. Each value is followed by "|", so a
                            // row gives seven fields plus a trailing separator, for example
                            // "A|B|100|10|x|y|<date>|". Decimals and dates are rendered in the
                            // current culture's format.
                            string chargeInfo = "";
                            chargeInfo = chargeInfo + GDbValues.GetString(reader[0]) + "|";
                            chargeInfo = chargeInfo + GDbValues.GetString(reader[1]) + "|";
                            // A NULL in column 2, 3 or 6 makes GetDecimal or GetDateTime throw,
                            // which lands in the catch and discards every row already read.
                            chargeInfo = chargeInfo + reader.GetDecimal(2) + "|";
                            chargeInfo = chargeInfo + reader.GetDecimal(3) + "|";
                            chargeInfo = chargeInfo + GDbValues.GetString(reader[4]) + "|";
                            chargeInfo = chargeInfo + GDbValues.GetString(reader[5]) + "|";
                            chargeInfo = chargeInfo + reader.GetDateTime(6) + "|";
                            newCharpPlans.Add(chargeInfo);
                        }
                    }
                }
                // A supported type whose branch has no rows gets an empty array, not null.
                return newCharpPlans.ToArray();
            }
            catch (Exception ex)
            {
                // Logs with the method name as prefix and returns the same null as an unsupported
                // product type.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("SaveCardMiddleware", "GetChargePlan " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// 储值卡充值 公用库
        /// </summary>
        /// <returns></returns>
        public static W82RetMsg SaveCardCharge(string operID, string cardID, decimal addAmount, decimal realAmount, decimal ResidualAmount, string branchNo)
        {
            // This message is returned only for unsupported types. Supported types return
            // VipAccountCharge's own message instead.
            W82RetMsg returnMsg = new W82RetMsg();
            //统一对接
            var productType = GlobalHelper._Global._MiddleWareArgs.ProductType;
            switch (productType)
            {
                case ProductType.Bobochase:
                case ProductType.ChocoOutlets:
                case ProductType.CKChain:

                case ProductType.FengShui:
                case ProductType.GIInternational:
                case ProductType.Huateng:
                case ProductType.CKChainPlus:
                case ProductType.CKPROUP:
                case ProductType.Scztpos:
                case ProductType.IceProPos:
                case ProductType.Zwbw:
                case ProductType.Zwbwstore:
                case ProductType.IceStreamPlus:
                case ProductType.PartsInventory:
                case ProductType.Benacom:
                    {
                        // Every listed type takes the same stored-procedure path, and all
                        // arguments are passed through unchanged.
                        return VipAccountCharge(operID, cardID, addAmount, realAmount, ResidualAmount, branchNo);

                    }
                default:
                    {
                        // State false plus a readable reason tells the caller that no charge was
                        // attempted.
                        returnMsg.State = false;
                        returnMsg.Msg = "当前产品不支持储值卡充值";
                        break;
                    }
            }
            return returnMsg;
        }
        /// <summary>
        /// 会员充值
        /// </summary>
        /// <param name="operID"></param>
        /// <param name="cardID"></param>
        /// <param name="addAmount"></param>
        /// <param name="realAmount"></param>
        /// <param name="residualAmount"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        private static W82RetMsg VipAccountCharge(object operID, object cardID, decimal addAmount, decimal realAmount, decimal residualAmount, object branchNo)
        {
            // Builds the parameters for UP_SaveCardCharge: six inputs (operator, card, added
            // amount, real amount, residual amount, branch) and two outputs. The operator ID is
            // fixed-width char(20), while the card and branch IDs are varchar(20).
            W82RetMsg returnMsg = new W82RetMsg();
            SqlParameter opterID = new SqlParameter("@operID", SqlDbType.Char, 20);
            opterID.Value = operID;
            SqlParameter cardid = new SqlParameter("@CardID", SqlDbType.VarChar, 20);
            cardid.Value = cardID;
            SqlParameter _addAmount = new SqlParameter("@addAmount", SqlDbType.Decimal);
            _addAmount.Value = addAmount;
            SqlParameter _realAmount = new SqlParameter("@realAmount", SqlDbType.Decimal);           
            _realAmount.Value = realAmount;
            SqlParameter _branchNo = new SqlParameter("@branchNo", SqlDbType.VarChar, 20);
            _branchNo.Value = branchNo;
            // Receives the procedure's status code, which is read back after execution to decide
            // State.
            SqlParameter _result = new SqlParameter("@result", SqlDbType.Int);
            _result.Direction = ParameterDirection.Output;
            SqlParameter _residualamount = new SqlParameter("@residualamount", SqlDbType.Decimal);
            _residualamount.Value = residualAmount;
            // Receives up to 255 characters of message text from the procedure.
            SqlParameter _newApiMsg = new SqlParameter("@newApiMsg", SqlDbType.VarChar, 255);
            _newApiMsg.Direction = ParameterDirection.Output;

            SqlParameter[] parms = {opterID, cardid, _addAmount, _realAmount, _residualamount, _branchNo, _newApiMsg, _result};
            try
            {
                GlobalHelper._Global.GetDBHelper().ExecSPCommand("UP_SaveCardCharge", parms);
                // Msg comes from the procedure's message output whether the charge succeeded or
                // not.
                returnMsg.Msg = GDbValues.GetString(_newApiMsg.Value.ToString());
                // The status is compared as text, so only 0 counts as success. Any other value,
                // such as 1, or a NULL output, which converts to an empty string, sets State to
                // false.
                if (string.Compare(_result.Value.ToString(), "0") == 0)
                {
                    returnMsg.State = true;
                }
                else
                {
                    returnMsg.State = false;
                }
                return returnMsg;
            }
            catch (Exception ex)
            {
                // This catch writes no log. The exception text is appended to Msg, and State is
                // not assigned here.
                returnMsg.Msg = "UP_SaveCardCharge,保存失败，请检查连接网络" + ex.ToString();
                return returnMsg;
            }
        }
        /// <summary>
        /// Routes by product type to one of two readers of the card pay stream. Unsupported types
        /// get a new W82RetMsg with nothing assigned and saleflows left null.
        /// </summary>
        public static W82RetMsg GetSaveCardSaleFlow(out W82SaveCardSaleFlow[] saleflows, string cardID)
        {
            W82RetMsg returnMsg = new W82RetMsg();
            saleflows = null;
            var productType = GlobalHelper._Global._MiddleWareArgs.ProductType;
            switch (productType)
            {
                case ProductType.CKChainPlus:
                case ProductType.CKPROUP:
                case ProductType.IceProPos:
                case ProductType.Zwbw:
                case ProductType.Zwbwstore:
                case ProductType.Benacom:
                    {
                        return GetVipAccountSaleFlow(out saleflows, cardID);
                    }
                case ProductType.Bobochase:
                case ProductType.ChocoOutlets:
                case ProductType.CKChain:
                case ProductType.FengShui:
                case ProductType.GIInternational:
                case ProductType.Huateng:
                case ProductType.Scztpos:
                case ProductType.IceStreamPlus:
                case ProductType.PartsInventory:
                    {
                        return GetSavingCardSaleFlow(out saleflows, cardID);
                    }
                default:
                    {
                        return returnMsg;
                    }
            }
        }

        private static W82RetMsg GetSavingCardSaleFlow(out W82SaveCardSaleFlow[] saleflows, object cardID)
        {
            List<W82SaveCardSaleFlow> flows = null;
            W82RetMsg returnMsg = default(W82RetMsg);
            flows = new List<W82SaveCardSaleFlow>();
            returnMsg = new W82RetMsg();
            try
            {
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    IDbDataParameter[] parms = {   
                            new SqlParameter("@CardID", cardID)};
                    // The aliases fix the positions read below: 1 is SaleDate, 2 is SaleAmount and
                    // 4 is Type, which comes from the CxDate column.
                    using (IDataReader reader = GlobalHelper._Global.GetDBHelper().ExecuteReader(conn, "Select FlowNo,CxDateTime as SaleDate,CSFee as SaleAmount,CSID as BranchNo ,CxDate as Type from SsCardSalePayStream " + "where cardid=@CardID" + " and cstype=2", parms))
                    {
                        while (reader.Read())
                        {
                            W82SaveCardSaleFlow flow;
                            flow = new W82SaveCardSaleFlow();
                            {
                                // cardID must be a string: another type makes this cast throw,
                                // which is caught below.
                                flow.CardID = (string)cardID;
                                flow.FlowNo = reader["FlowNo"].ToString();
                                flow.SaleAmount = reader.GetDecimal(2);
                                flow.BranchNo = reader["BranchNo"].ToString();
                                // The direct cast requires column 4 to arrive as a string. A
                                // DBNull or any other type throws, and the whole call returns null
                                // flows.
                                flow.Type = (string)reader[4];
                                flow.SaleDate = reader.GetDateTime(1);
                            }
                            flows.Add(flow);
                        }
                    }
                    // Flows are published and State set to true only after the reader is fully
                    // consumed. No matching rows gives an empty array.
                    saleflows = flows.ToArray();
                    returnMsg.State = true;
                }
                return returnMsg;
            }
            catch (Exception ex)
            {
                // The log helper's return value becomes Msg, and saleflows is reset so a partial
                // list never escapes.
                returnMsg.Msg = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("SaveCardMiddleware", "从RTGCsstream中获取储值卡消费流水" + ex.ToString());
                saleflows = null;
                returnMsg.State = false;
                return returnMsg;
            }
        }
        private static W82RetMsg GetVipAccountSaleFlow(out W82SaveCardSaleFlow[] saleflows, object cardID)
        {
            List<W82SaveCardSaleFlow> flows = null;
            W82RetMsg returnMsg = default(W82RetMsg);
            flows = new List<W82SaveCardSaleFlow>();
            returnMsg = new W82RetMsg();
            try
            {
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    IDbDataParameter[] parms = {
                            new SqlParameter("@CardID", cardID)};
                    using (IDataReader reader = GlobalHelper._Global.GetDBHelper().ExecuteReader(conn, @"
select 
a.FlowNo FlowNo,
a.CxDateTime as SaleDate,
a.CSFee as SaleAmount,
#branchNo AS BranchNo,
a.CSID as Type
from ssCardsalePayStream  as a left join #BarcodeTable b on a.billno=b.billno 
where a.CSType = 2 and ((a.Status = 0 and 1 = 0) or (b.Barcode=@CardID))"
                        , parms))
                    {
                        while (reader.Read())
                        {
                            W82SaveCardSaleFlow flow;
                            flow = new W82SaveCardSaleFlow();
                            flows.Add(flow);
                        }
                    }
                }
                saleflows = null;
                return returnMsg;
            }
            catch (Exception ex)
            {
                saleflows = null;
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("SaveCardMiddleware", "从RTGCsstream中获取储值卡消费流水" + ex.ToString());
                return returnMsg;
            }
        }


        /// <summary>
        /// Returns GetSaveCardInfo's result for the card as JSON text.
        /// </summary>
        public static string GetSaveCardInfoOfJson(string cardID)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(GetSaveCardInfo(cardID));
        }
    }
}
