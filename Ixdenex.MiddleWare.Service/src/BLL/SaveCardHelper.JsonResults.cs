/*
 * Turns card payment, card top-up and card statistics into JSON strings wrapped in W82NewRetMsg.
 * The payment and top-up methods call the overloads that return W82RetMsg, copy the message and
 * state, and add the card's details only after a successful call when the caller asks for them.
 * The two statistics methods read the product type from GlobalHelper._Global and use it to pick a
 * data source: a stored procedure read by GetSavingCardInfo, or GetVipAccountInfo. Both sources
 * fill a shared list that is serialized into RetValue. GetSavingCardInfo opens its own connection
 * from the same global object and binds its values through AddParameter.
 */
using System;
using Tiger.Utility;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Service.BLL
{
    public partial class SaveCardHelper
    {
        /// <summary>
        /// 会员卡消费
        /// </summary>
        /// <param name="accountId">操作员</param>
        /// <param name="cardId">卡</param>
        /// <param name="payDate">消费日期</param>
        /// <param name="voucherNo">小票号</param>
        /// <param name="branchNo">门店编号</param>
        /// <param name="payAmt">消费金额</param>
        /// <param name="residualAmount">消费余额</param>
        /// <param name="pwd">会员卡密码</param>
        /// <param name="isResult">是否需要返回会员卡余额</param>
        /// <returns></returns>
        public static string SaveCardPayAndResult(string accountId, string cardId, string payDate, string voucherNo, string branchNo, decimal payAmt, decimal residualAmount, string pwd, bool isResult)
        {
            W82NewRetMsg model;
            W82RetMsg msg = SaveCardPay(accountId, cardId, payDate, voucherNo, branchNo, payAmt, residualAmount, pwd);
            // The message from the pay call is always copied. Card details are fetched only when
            // the pay call reports success and isResult is true, so after a failed payment
            // RetValue is left unassigned.
            model = new W82NewRetMsg() { Message = msg.Msg };
            if (msg.State)
            {
                if (isResult)
                {
                    // This lookup runs after the pay call has returned success, using the same
                    // cardId. Its result is stored as a nested JSON string, not as an object.
                    var saveCardInfo = GetSaveCardInfo(cardId);
                    model.RetValue = saveCardInfo.ToJson();
                }
            }
            // State is set last so that it matches msg.State in every path, including the one
            // where isResult is false.
            model.State = msg.State;
            return model.ToJson();
        }



        /// <summary>
        /// 会员卡充值
        /// </summary>
        /// <param name="operID">操作员</param>
        /// <param name="cardID">卡</param>
        /// <param name="addAmount">充值金额</param>
        /// <param name="realAmount">实付金额</param>
        /// <param name="ResidualAmount">余额</param>
        /// <param name="branchNo">门店编号</param>
        /// <param name="isResult">是否需要返回会员卡余额</param>
        /// <returns></returns>
        public static string SaveCardCharge(string operID, string cardID, decimal addAmount, decimal realAmount, decimal ResidualAmount, string branchNo, bool isResult)
        {
            W82NewRetMsg model;
            // With six arguments this call resolves to the other SaveCardCharge overload, which
            // returns W82RetMsg, so the method does not call itself.
            W82RetMsg msg = SaveCardCharge(operID, cardID, addAmount, realAmount, ResidualAmount, branchNo);
            model = new W82NewRetMsg() { Message = msg.Msg };
            if (msg.State)
            {
                if (isResult)
                {
                    var saveCardInfo = GetSaveCardInfo(cardID);
                    model.RetValue = saveCardInfo.ToJson();
                }
            }
            model.State = msg.State;
            return model.ToJson();
        }


        /// <summary>
        /// 会员发送卡充值统计
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public static string GetSaveCardInfoBySend(string startDate, string endDate)
        {
            W82NewRetMsg model = new W82NewRetMsg();
            List<W82SaveCardInfo> cardList = new List<W82SaveCardInfo>();
            // The configured product type decides which store holds the card data. The first group
            // of cases reads stored-value cards, and the second reads member accounts.
            ProductType ptype = GlobalHelper._Global._MiddleWareArgs.ProductType;
            switch (ptype)
            {
                case ProductType.天网餐饮版_餐饮_单机版:
                case ProductType.天网餐饮版_餐饮_3客户端:
                case ProductType.天网餐饮版_餐饮_5客户端:
                case ProductType.天网餐饮版_餐饮_8客户端:
                case ProductType.天网餐饮版_东星收银:
                case ProductType.比飞山Server:
                case ProductType.天网服装流通版:
                    // Passing true filters the stored procedure on the card release date, which is
                    // the "send card" statistic.
                    if (!GetSavingCardInfo(ref cardList, startDate, endDate, true))
                    {
                        model.State = false;
                        break;
                    }
                    model.State = true;
                    break;
                //会员
                case ProductType.流通版_标准版:
                case ProductType.天网零售服装_标准版:
                case ProductType.天网B2B:
                case ProductType.天网服装行业_导购:
                case ProductType.天网零售_收银端:
                    // Member-account products take their rows from GetVipAccountInfo, with the
                    // same date range and the same flag.
                    if (!GetVipAccountInfo(ref cardList, startDate, endDate, true))
                    {
                        model.State = false;
                        break;
                    }
                    model.State = true;
                    break;

                // An unlisted product type only sets the upgrade message. State is not assigned
                // here and the list stays empty, so RetValue serializes an empty list.
                default:
                    model.Message = "会员卡系统升级中，为不影响您的正常使用，请及时联系星辰服务进行系统升级";
                    break;
            }
            // RetValue is filled on failure as well. If a reader failed partway, any rows added
            // before the exception remain in the list and are returned.
            model.RetValue = cardList.ToJson();
            return model.ToJson();
        }

        /// <summary>
        /// 会员发送卡充值统计对比的方法
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public static string GetSaveCardInfoByEdit(string startDate, string endDate)
        {
            // Same as GetSaveCardInfoBySend except that false is passed to the readers. This
            // filters stored-value cards by saving start date instead of release date.
            W82NewRetMsg model = new W82NewRetMsg();
            List<W82SaveCardInfo> cardList = new List<W82SaveCardInfo>();

            ProductType ptype = GlobalHelper._Global._MiddleWareArgs.ProductType;

            switch (ptype)
            {
                //储值卡
                case ProductType.天网餐饮版_餐饮_单机版:
                case ProductType.天网餐饮版_餐饮_3客户端:
                case ProductType.天网餐饮版_餐饮_5客户端:
                case ProductType.天网餐饮版_餐饮_8客户端:
                case ProductType.天网餐饮版_东星收银:
                case ProductType.比飞山Server:
                case ProductType.天网服装流通版:
                    if (!GetSavingCardInfo(ref cardList, startDate, endDate, false))
                    {
                        model.State = false;
                        break;
                    }
                    model.State = true;
                    break;
                //会员
                case ProductType.流通版_标准版:
                case ProductType.天网零售服装_标准版:
                case ProductType.天网B2B:
                case ProductType.天网服装行业_导购:
                case ProductType.天网零售_收银端:
                    if (!GetVipAccountInfo(ref cardList, startDate, endDate, false))
                    {
                        model.State = false;
                        break;
                    }
                    model.State = true;
                    break;
                default:
                    model.Message = "会员卡系统升级中，为不影响您的正常使用，请及时联系星辰服务进行系统升级";
                    break;
            }
            model.RetValue = cardList.ToJson();
            return model.ToJson();
        }



        /// <summary>
        /// 获取会员信息
        /// </summary>
        /// <param name="cards"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="isSendCard"></param>
        /// <returns></returns>
        private static bool GetSavingCardInfo(ref List<W82SaveCardInfo> cards, object startDate, object endDate, bool isSendCard)
        {
            decimal amount;
            try
            {
                using (IDbConnection conn = GlobalHelper._Global.OpenConnection())
                {
                    // Only the procedure's parameter names change with isSendCard. Both variants
                    // map them to the same @startDate and @endDate placeholders, whose values are
                    // bound separately rather than joined into the SQL text.
                    string sql = @"EXEC SP_StatisticsSaveingCardCharge_Back ";
                    //发送卡统计对比
                    if (isSendCard)
                    {
                        sql += "@releasedDate1=@startDate,@releasedDate2=@endDate ";
                    }
                    else
                    {
                        //储值卡
                        sql += "@savingStartDate1=@startDate,@savingStartDate2=@endDate ";
                    }
                    using (IDbCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sql;
                        // The dates are passed as objects. A null date becomes an empty string in
                        // AddParameter.
                        AddParameter(cmd, "@startDate", startDate);
                        AddParameter(cmd, "@endDate", endDate);
                        using (IDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                W82SaveCardInfo card = new W82SaveCardInfo();
                                // Columns are read by position, so the procedure must return card
                                // number, card type name, mobile, start date, end date and balance
                                // in that order. Null columns leave the matching property at its
                                // default.
                                if (reader[0] != DBNull.Value)   //卡号
                                    card.CardNo = reader[0].ToString();
                                if (reader[1] != DBNull.Value)   //卡种名称
                                    card.CardName = reader[1].ToString();
                                if (reader[2] != DBNull.Value)   //手机号
                                    card.Mobile = reader[2].ToString();
                                if (reader[3] != DBNull.Value)  //开始日期
                                    card.StartDate = Convert.ToDateTime(reader.GetString(3));
                                if (reader[4] != DBNull.Value)  //结束日期
                                    card.EndDate = Convert.ToDateTime(reader.GetString(4));

                                // The balance goes through ToString and TryParse. For example,
                                // "12.50" gives 12.50 with State true, while a NULL balance
                                // becomes "", fails to parse, and marks only this card with State
                                // false and a message.
                                amount = 0;
                                //余额
                                if (!decimal.TryParse(reader[5].ToString(), out amount))
                                {
                                    card.Message = "金额转换成数字失败";
                                    card.State = false;
                                }
                                else
                                {
                                    card.ResidualAmount = amount;
                                    card.State = true;
                                }
                                // Every row is added, even one whose balance failed to parse.
                                // Per-row problems show up in the card's own State rather than
                                // failing the whole call.
                                cards.Add(card);
                            }
                        }
                    }
                    // Returns true even when the procedure returns no rows, leaving the list
                    // unchanged.
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any failure in connecting, executing or reading is logged with the full
                // exception text and reported as false. Callers turn that into State false.
                LogHelper.Exception("GetCardInfoBySendCard" + "方法错误：" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Adds a named parameter to the command. A null value is replaced with an empty string, so
        /// the parameter always carries a value when the procedure runs.
        /// </summary>
        private static void AddParameter(IDbCommand cmd, string name, object value)
        {
            IDbDataParameter parameter = cmd.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value ?? string.Empty;
            cmd.Parameters.Add(parameter);
        }
    }
}
