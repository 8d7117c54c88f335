/*
 * Reads card transaction and top-up records as JSON for a caller that passes a card id and an
 * optional date range. Each query method starts from a base SQL text held in a system option and
 * appends filters on card_id and oper_date. It reads rows by column position into model objects
 * and returns a W82NewRetMsg envelope serialized with Json.NET. The public entry point picks the
 * query from the configured product type. ToSqlLiteral doubles single quotes in every value before
 * it is spliced into the SQL text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Models;
using Ixdenex.Global;
using Ixdenex.TOBPService.Client;

namespace Ixdenex.MiddleWare.Service.BLL
{
    public partial class SaveCardHelper
    {
        #region 储值卡交易总流水（新方法）

        /// <summary>
        /// 储值卡交易总流水
        /// </summary>
        /// <param name="cardID"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        private static string GetSaveCardSaleFlow(object cardID, object startDate, object endDate)
        {
            W82NewRetMsg retMsg = new W82NewRetMsg();

            try
            {
                // The connection is opened here and passed to ExecuteReader below, so the reader
                // runs on it and both are disposed when this block ends.
                using (var dbcon = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    dbcon.Open();

                    // The appended fragments all begin with " and", so the configured text must
                    // end where one more condition can follow, for example after a WHERE clause.
                    // If the option is missing, the default empty string leaves SQL that starts
                    // with " and". Executing that throws and ends in the catch block.
                    string sql = GlobalHelper._Global.GetSysOptionValue("Mobilepay_GetSaveCardSaleFlow", "");

                    // With a null card id no card filter is added, so the query covers every card
                    // the configured SQL returns.
                    if (cardID != null)
                        sql += string.Format(" and card_id ='{0}'", ToSqlLiteral(cardID));
                    // Both bounds are inclusive. A start date alone gives an open-ended range, and
                    // with neither date no date filter is added.
                    if (startDate != null && endDate != null)
                    {
                        sql += string.Format(" and oper_date >='{0}' and oper_date <='{1}'", ToSqlLiteral(startDate), ToSqlLiteral(endDate));
                    }
                    else if (startDate != null && endDate == null)
                    {
                        sql += string.Format(" and oper_date >='{0}'", ToSqlLiteral(startDate));
                    }
                    else if (endDate != null)
                    {
                       
                        sql += string.Format(" and oper_date <='{0}'", ToSqlLiteral(endDate));
                    }

                    List<W82NewSaveCardSaleFlow> lst = new List<W82NewSaveCardSaleFlow>();
                    // Columns are read by position, not by name. The configured query must
                    // therefore return exactly this order: card id, card name, branch, date, flow
                    // number, operator, paid amount, old balance and new balance.
                    using (var dr = GlobalHelper._Global.GetDBHelper().ExecuteReader(dbcon, sql, null))
                    {
                        while (dr.Read())
                        {

                            W82NewSaveCardSaleFlow item = new W82NewSaveCardSaleFlow();
                            
                            // Any NULL column is skipped and leaves that property at its default.
                            // A row full of NULLs is still added to the list.
                            if(!(dr.IsDBNull(0)))
                                item.card_id = (string)dr.GetString(0);
                         
                            if (!(dr.IsDBNull(1)))
                                item.card_name = (string)dr.GetString(1);

                            if (!(dr.IsDBNull(2)))
                                item.branch_no = (string)dr.GetString(2);

                            // Only the calendar date is kept. Any time of day in oper_date is
                            // dropped from the output.
                            if (!(dr.IsDBNull(3)))
                                item.oper_date = dr.GetDateTime(3).ToString("yyyy-MM-dd");

                            if (!(dr.IsDBNull(4)))
                                item.flow_no = (string)dr.GetString(4);

                            if (!(dr.IsDBNull(5)))
                                item.oper_id = dr.GetString(5);

                            if (!(dr.IsDBNull(6))) 
                                item.pay_amt = dr.GetDecimal(6);

                            if (!(dr.IsDBNull(7)))
                                item.old_card_amt = dr.GetDecimal(7);

                            if (!(dr.IsDBNull(8))) 
                                item.new_card_amt = dr.GetDecimal(8);

                            // Every row read is added, so an empty result gives an empty list.
                            lst.Add(item);
                        }
                    }

                    retMsg.State = true;
                    // RetValue gets the list already as a JSON string, and then the whole envelope
                    // is serialized again. Callers must parse the outer object and then parse
                    // RetValue a second time. With no rows, RetValue is "[]".
                    retMsg.RetValue = JsonConvert.SerializeObject(lst);
                    return JsonConvert.SerializeObject(retMsg);
                }

            }
            catch (Exception ert)
            {
                // Any failure, such as opening the connection, bad SQL or a column type that does
                // not match its Get call, is logged with the full exception text. The caller only
                // gets State false and a general message, with no partial list.
                Tiger.Utility.FileLogHelper.Queue.WriteErrorLog("获取储值卡总交易流水记录时出错。", @"" + ert.ToString() + "");
                retMsg.State = false;
                retMsg.Message = "数据请求错误";
                return JsonConvert.SerializeObject(retMsg);
            }
        }

        #endregion 储值卡交易总流水（新方法）

        #region 个人账户交易总流水（新方法）

        /// <summary>
        /// 个人账户交易总流水
        /// </summary>
        /// <param name="cardID"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        private static string GetVipAccountSaleFlow(object cardID, object startDate, object endDate)
        {
            // Runs the same filter and read steps as the card sale flow. The only difference is
            // the system option key. Results use the same W82NewSaveCardSaleFlow model, so the
            // nine-column order must match here too.
            W82NewRetMsg retMsg = new W82NewRetMsg();

            try
            {
                using (var dbcon = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    dbcon.Open();

                    // Base query for personal-account flow. It has the same rule: the text must
                    // accept an appended " and" condition.
                    string sql = GlobalHelper._Global.GetSysOptionValue("Mobilepay_GetVipAccountSaleFlow", "");

                    if (cardID != null)
                        sql += string.Format(" and card_id='{0}'", ToSqlLiteral(cardID));
                    // Both bounds are inclusive. A start date alone gives an open-ended range, and
                    // with neither date no date filter is added.
                    if (startDate != null && endDate != null)
                    {
                        sql += string.Format(" and oper_date>='{0}' and oper_date<='{1}'", ToSqlLiteral(startDate), ToSqlLiteral(endDate));
                    }
                    else if (startDate != null && endDate == null)
                    {
                        sql += string.Format(" and oper_date>='{0}'", ToSqlLiteral(startDate));
                    }
                    else if (endDate != null)
                    {

                        sql += string.Format(" and oper_date <='{0}'", ToSqlLiteral(endDate));
                    }

                    List<W82NewSaveCardSaleFlow> lst = new List<W82NewSaveCardSaleFlow>();
                    // Uses the same positional layout as the card sale flow: card id, name,
                    // branch, date, flow number, operator, paid amount, old balance and new
                    // balance.
                    using (var dr = GlobalHelper._Global.GetDBHelper().ExecuteReader(dbcon, sql, null))
                    {
                        while (dr.Read())
                        {
                            W82NewSaveCardSaleFlow item = new W82NewSaveCardSaleFlow();
                            if (!(dr.IsDBNull(0)))
                                item.card_id = (string)dr.GetString(0);

                            if (!(dr.IsDBNull(1)))
                                item.card_name = (string)dr.GetString(1);

                            if (!(dr.IsDBNull(2)))
                                item.branch_no = (string)dr.GetString(2);

                            if (!(dr.IsDBNull(3)))
                                item.oper_date = dr.GetDateTime(3).ToString("yyyy-MM-dd");

                            if (!(dr.IsDBNull(4)))
                                item.flow_no = dr.GetString(4);

                            if (!(dr.IsDBNull(5)))
                                item.oper_id = dr.GetString(5);

                            if (!(dr.IsDBNull(6)))
                                item.pay_amt = dr.GetDecimal(6);

                            if (!(dr.IsDBNull(7)))
                                item.old_card_amt = dr.GetDecimal(7);

                            if (!(dr.IsDBNull(8)))
                                item.new_card_amt = dr.GetDecimal(8);

                            lst.Add(item);
                        }
                    }

                    retMsg.State = true;
                    retMsg.RetValue = JsonConvert.SerializeObject(lst);
                    return JsonConvert.SerializeObject(retMsg);
                }

            }
            catch (Exception ert)
            {
                // The log text here is the same as in the card sale flow, so the log alone does
                // not show which of the two queries failed.
                Tiger.Utility.FileLogHelper.Queue.WriteErrorLog("获取储值卡总交易流水记录时出错。", @"" + ert.ToString() + "");
                retMsg.State = false;
                retMsg.Message = "数据请求错误";
                return JsonConvert.SerializeObject(retMsg);
            }
        }

        #endregion 个人账户交易总流水（新方法）

        #region 储值卡充值总流水（新方法）

        /// <summary>
        /// 储值卡充值总流水
        /// </summary>
        /// <param name="cardID"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public static string GetSaveCardAddMoneyFlowOf20150410(string cardID, string startDate, string endDate)
        {
            // The product type is read from the middleware arguments on every call, and it alone
            // decides which query runs.
            var type = GlobalHelper._Global._MiddleWareArgs.ProductType;

            switch (type)
            {
                    //储值卡
                case Tiger.Utility.Product.ProductType.SelbeTix:
                case Tiger.Utility.Product.ProductType.NortaVex:
                case Tiger.Utility.Product.ProductType.ChaoShiHuiYuanKa:
                case Tiger.Utility.Product.ProductType.ValroFenChaoShi:
                case Tiger.Utility.Product.ProductType.ZenneNixChaoShi:
                case Tiger.Utility.Product.ProductType.BriviDor:
                case Tiger.Utility.Product.ProductType.GarviNorItaly98:
                case Tiger.Utility.Product.ProductType.CTM:
                case Tiger.Utility.Product.ProductType.FenneLor:
                case Tiger.Utility.Product.ProductType.ZenroRen:
                case Tiger.Utility.Product.ProductType.GalviNo:
                case Tiger.Utility.Product.ProductType.CalveNia:
                case Tiger.Utility.Product.ProductType.BelveVikChaoShi:
                case Tiger.Utility.Product.ProductType.TorriRen:
                case Tiger.Utility.Product.ProductType.PeldaVel:
                case Tiger.Utility.Product.ProductType.Tiger://190基地版，和储值卡一样处理
                case Tiger.Utility.Product.ProductType.TelleNex:
                    // Card-type products return top-up records in the W82SaveCardAddMoneyFlow
                    // layout.
                    return GetSavingCardAddMoneyFlow(cardID, startDate, endDate);
                    //个人账户
                case Tiger.Utility.Product.ProductType.SydaTroJieKou:
                case Tiger.Utility.Product.ProductType.VelnoZoCai:
                case Tiger.Utility.Product.ProductType.RenraNix:
                    // These account products are sent to the personal-account transaction flow
                    // query, not to a top-up query. Their rows come back in the sale-flow layout
                    // with flow_no and pay_amt.
                    return GetVipAccountSaleFlow(cardID, startDate, endDate);
            }

            // Any product type not listed above gets this plain text back instead of a JSON
            // envelope. A caller that parses the result as W82NewRetMsg will fail on it.
            return "不存在的类型";
        }

        /// <summary>
        /// 储值卡充值总流水
        /// </summary>
        /// <param name="cardID"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        private static string GetSavingCardAddMoneyFlow(object cardID, object startDate, object endDate)
        {
            // Takes the same filter steps as the other two queries, but reads eight columns into
            // the top-up model instead of nine.
            W82NewRetMsg retMsg = new W82NewRetMsg();

            try
            {
                using (var dbcon = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    dbcon.Open();

                    // Base query for top-ups. The appended " and" conditions need it to end inside
                    // a WHERE clause.
                    string sql = GlobalHelper._Global.GetSysOptionValue("Mobilepay_GetSavingCardAddMoneyFlow", "");

                    if (cardID != null)
                        sql += string.Format(" and card_id ='{0}'", ToSqlLiteral(cardID));
                    // Both bounds are inclusive. A start date alone gives an open-ended range, and
                    // with neither date no date filter is added.
                    if (startDate != null && endDate != null)
                    {
                        sql += string.Format(" and oper_date >='{0}' and oper_date <='{1}'", ToSqlLiteral(startDate), ToSqlLiteral(endDate));
                    }
                    else if (startDate != null && endDate == null)
                    {
                        sql += string.Format(" and oper_date >='{0}'", ToSqlLiteral(startDate));
                    }
                    else if (endDate != null)
                    {

                        sql += string.Format(" and oper_date <='{0}'", ToSqlLiteral(endDate));
                    }

                    List<W82SaveCardAddMoneyFlow> lst = new List<W82SaveCardAddMoneyFlow>();
                    using (var dr = GlobalHelper._Global.GetDBHelper().ExecuteReader(dbcon, sql, null))
                    {
                        while (dr.Read())
                        {

                            // The column order differs from the sale flows: there is no flow
                            // number, and position 5 holds the top-up amount, followed by the old
                            // and new balances.
                            W82SaveCardAddMoneyFlow item = new W82SaveCardAddMoneyFlow();

                            if (!(dr.IsDBNull(0)))
                                item.card_id = (string)dr.GetString(0);

                            if (!(dr.IsDBNull(1)))
                                item.card_name = (string)dr.GetString(1);

                            if (!(dr.IsDBNull(2)))
                                item.branch_no = (string)dr.GetString(2);

                            if (!(dr.IsDBNull(3)))
                                item.oper_date = dr.GetDateTime(3).ToString("yyyy-MM-dd");

                            if (!(dr.IsDBNull(4)))
                                item.oper_id = dr.GetString(4);

                            if (!(dr.IsDBNull(5)))
                                item.topUp_money = dr.GetDecimal(5);

                            if (!(dr.IsDBNull(6)))
                                item.old_card_amt = dr.GetDecimal(6);

                            if (!(dr.IsDBNull(7)))
                                item.new_card_amt = dr.GetDecimal(7);

                            lst.Add(item);
                        }
                    }

                    // Like the other queries, the list is serialized into RetValue and then the
                    // envelope is serialized again.
                    retMsg.State = true;
                    retMsg.RetValue = JsonConvert.SerializeObject(lst);
                    return JsonConvert.SerializeObject(retMsg);
                }

            }
            catch (Exception ert)
            {
                // Failures are logged with the same message used by the sale flow query.
                Tiger.Utility.FileLogHelper.Queue.WriteErrorLog("获取储值卡总交易流水记录时出错。", @"" + ert.ToString() + "");
                retMsg.State = false;
                retMsg.Message = "数据请求错误";
                return JsonConvert.SerializeObject(retMsg);
            }
        }

        #endregion 储值卡充值总流水（新方法）

        /// <summary>
        /// 转义 SQL 字符串字面量中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string ToSqlLiteral(object value)
        {
            // Every caller in this file checks for null before calling, so the empty-string result
            // for null is not reached from here.
            if (value == null)
                return string.Empty;

            // Doubling each quote keeps the value inside its quoted literal. For example, ab'c
            // becomes ab''c and is spliced as 'ab''c'. Only single quotes are changed, and the
            // value's ToString form is used as is.
            return value.ToString().Replace("'", "''");
        }
    }
}
