/*
 * Reads member card records for a date range into W82SaveCardInfo objects, and picks a
 * product-specific card sale-flow string. GetVipAccountInfo asks IxdenexSaleInfo for one of two
 * command texts, depending on isSendCard. It runs that text on a new connection from the global
 * common handler and maps each row into a new card object, which it appends to the caller's list.
 * It returns true on success, or logs the error and returns false. GetCardSaleFlowOf20150410 does
 * no database work: it returns the string from one of two IxdenexSaleInfo builders, chosen by the
 * configured ProductType.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Ixdenex.MiddleWare.Models;

using Tiger.Utility.Product;
using Tiger.Utility.NetDbOperator;

namespace Ixdenex.MiddleWare.Service.BLL
{
    public partial class SaveCardHelper
    {
        /// <summary>
        /// Rows are only appended to cards, so entries already in the list are kept. If an
        /// exception occurs partway through reading, the rows added before it stay in the list and
        /// the method returns false. startDate and endDate are passed unchanged to the command
        /// builder.
        /// </summary>
        private static bool GetVipAccountInfo(ref List<W82SaveCardInfo> cards,
            object startDate,
            object endDate, bool isSendCard)
        {
            #region 执行过程

            // Any exception raised while building the command, connecting, reading or casting a
            // field is caught below and becomes a false result instead of propagating.
            try
            {
                using (IDataExecutor handler = GlobalHelper._Global.CreateCommonHandler())
                {
                    // The connection is opened here because ExecuteReader below takes
                    // handler.Connection directly. It is released when the using block disposes
                    // the handler.
                    handler.NewConnection();
                    string cmdText = "";

                    // True selects the _Sends builder and false selects the _SettingUp builder.
                    // Both receive the same date arguments.
                    if (isSendCard)
                    {
                        cmdText = IxdenexSaleInfo.GetCardSaleFlowOf20150410_Sends(startDate, endDate);
                    }
                    else
                    {
                        cmdText = IxdenexSaleInfo.GetCardSaleFlowOf20150410_SettingUp(startDate, endDate);
                    }

                    // No parameter collection is passed (null), so the date range reaches the
                    // database only through the text returned by the builder.
                    using (IDataReader reader = GlobalHelper._Global.GetDBHelper().ExecuteReader(handler.Connection, cmdText, null))
                    {
                        while (reader.Read())
                        {
                            W82SaveCardInfo info = new W82SaveCardInfo();
                            // Text fields are read by column name with a direct cast. Most numeric
                            // and date fields are read by ordinal (3, 4, 6, 8, 26 to 31 and 35 to
                            // 37), so the selected columns must stay in that exact order.
                            info.CardNo = (String)reader.GetFieldValue("OFCardNo");                                                   //会员卡号
                            info.CardName = (String)reader.GetFieldValue("OFCardName");                                    //持卡人姓名
                            info.Mobile = (String)reader.GetFieldValue("OFMobile");                                        //电话
                            info.CardType = (String)reader.GetFieldValue("OFValueCardType");

                            // StartDate and EndDate come from ordinals 3 and 4, not from column
                            // names.
                            info.StartDate = reader.GetReaderDateTimeValue(3);
                            info.EndDate = reader.GetReaderDateTimeValue(4);

                            info.BirthdayYL = (String)reader.GetFieldValue("OFBirthdayYL");

                            info.Birthday = reader.GetReaderDateTimeValue(6);                                              //会员出生日期

                            info.ResidualIntegral = reader.GetReaderIntValue(8);

                            // The residual amount comes back as text. "as string" gives null for a
                            // non-string value, and TryParse then sets the amount to 0 when the
                            // text is null or unparsable. For example, "12.50" gives 12.50, while
                            // "abc" gives 0 and does not throw. Parsing uses the current culture.
                            info.ResidualAmount = 0.00M;
                            String amt = reader.GetFieldValue("OFResidualAmt") as string;
                            decimal residualAmount;
                            decimal.TryParse(amt, out residualAmount);
                            info.ResidualAmount = residualAmount;

                            // Consumption amount and count come from ordinals 27 and 28.
                            info.VipConsAmount = reader.GetReaderDecimalValue(27);
                            info.VipConsCount = reader.GetReaderIntValue(28);

                            info.AddAmount = (String)reader.GetFieldValue("OFAddAmount");                                  //是否允许储值
                            info.VipStatus = (String)reader.GetFieldValue("OFVipStatus");                                  //卡状态
                            info.VipSex = (String)reader.GetFieldValue("OFVipSex");                                        //性别
                            // The discount rate is read from ordinal 26, which comes before the
                            // consumption columns in the result.
                            info.VipTax = reader.GetReaderDecimalValue(26);                                                       //折扣率
                            info.VipAdjustIntegral = reader.GetReaderIntValue(29);                                              //累计调整积分
                            info.InitAmount = reader.GetReaderDecimalValue(30);
                            info.PaidAmount = reader.GetReaderDecimalValue(31);
                            info.Other3 = (String)reader.GetFieldValue("OFOther3");
                            info.VipAddress = (String)reader.GetFieldValue("OFAddress");                                   //联系地址
                            info.AccountNo = (String)reader.GetFieldValue("OFAccountNo");
                            info.Vehicle = (String)reader.GetFieldValue("OFVehicle");                                      //汽车品牌
                            info.ParentVip = (String)reader.GetFieldValue("OFParentVIP");                                  //父会员

                            info.SalesManNo = (String)reader.GetFieldValue("OFSalesManNo");                                //促销员
                            info.VipEmail = (String)reader.GetFieldValue("OFEmail");                                       //E-MAIL
                            info.AcceptMessage = (String)reader.GetFieldValue("OFAcceptMessage");                          //是否接受短信
                            info.VipZip = (String)reader.GetFieldValue("OFZip");                                           //邮编

                            info.VipTelphone = (String)reader.GetFieldValue("OFTelePhone");                                //办公室电话

                            info.VipIDNo = (String)reader.GetFieldValue("OFIDNo");                                         //持卡人身份证号码                          
                            info.BirthdayType = (String)reader.GetFieldValue("OFBirthdayType");                            //会员生日类型
                            info.Income = (String)reader.GetFieldValue("OFIncome");                                        //收入

                            info.Interests = (String)reader.GetFieldValue("OFInterests");

                            info.Workspace = (String)reader.GetFieldValue("OFWorkSpace");                                  //单位名称

                            // Unlike the other dates, these are read through the name-based
                            // overload of the date helper.
                            info.CreateDate = reader.GetReaderDateTimeValue("OFCreateDate");                               //建档日期
                            info.CreateBranch = (String)reader.GetFieldValue("OFCreateBranch");                            //建档门店
                            info.CreateID = (String)reader.GetFieldValue("OFCreateID");
                            info.CreateShoptype = (String)reader.GetFieldValue("OFCreateShoptype");                        //门店类型
                            info.LastUpgrade = (String)reader.GetFieldValue("OFLastUpgrade");                              //最后一次升级时间
                            info.OperDate = reader.GetReaderDateTimeValue("OFOperDate");                                   //操作时间
                            info.LastDate = reader.GetReaderDateTimeValue("OFLastDate");                                   //最后一次消费时间
                            info.OperID = (String)reader.GetFieldValue("OFOperID");                                        //操作员工牌号
                            info.PassWord = (String)reader.GetFieldValue("OFPassWord");                                    //会员密码
                            // Num1 to Num3 map to ordinals 35, 36 and 37.
                            info.Num1 = reader.GetReaderDecimalValue(35);
                            info.Num2 = reader.GetReaderDecimalValue(36);
                            info.Num3 = reader.GetReaderDecimalValue(37);
                            info.Other1 = (String)reader.GetFieldValue("OFOther1");                                        //备用
                            info.Other2 = (String)reader.GetFieldValue("OFOther2");

                            // Every row that is read is marked State true with message "OK". A
                            // failure is reported only through the method's return value, never as
                            // a per-card entry.
                            info.State = true;
                            info.Message = "OK";

                            cards.Add(info);
                        }

                        // True is returned even when the query yields no rows, and the list is
                        // then left unchanged.
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace from ToString, is logged
                // under the method name before false is returned.
                Ixdenex.MiddleWare.Business.LogService.Logger.WriteErrorLog("GetVipAccountInfo", string.Format("\r\n 调用 GetVipAccountInfo 时出现异常: {0}",
                    ex.ToString()));
                return false;
            }


            #endregion
        }

        /// <summary>
        /// 获取营业员卡的详细流水
        /// </summary>
        /// <param name="cardID">营业员卡号码</param>
        /// <param name="startDate">起始时间</param>
        /// <param name="endDate">结束时间</param>
        public static string GetCardSaleFlowOf20150410(string cardID, string startDate, string endDate)
        {
            // The product type is read from the global middleware arguments on every call, so a
            // change there affects the very next call.
            ProductType pt =
                GlobalHelper._Global._MiddleWareArgs.ProductType;

            switch (pt)
            {
                case ProductType.IxdenexNETBoutique1:
                case ProductType.IxdenexNETBatis450:
                case ProductType.IxdenexNETBatis630:
                case ProductType.IxdenexNETBatis800:
                case ProductType.IxdenexNETBatis100:
                case ProductType.IxdenexNETBatis520:
                case ProductType.IxdenexNETImpression2:
                case ProductType.IxdenexNETCatering1:
                case ProductType.IxdenexNETCatering2:
                    // These nine product types use the base sale-flow builder.
                    return IxdenexSaleInfo.GetCardSaleFlowOf20150410(cardID, startDate, endDate);
                case ProductType.IxdenexNETBatis1200:
                case ProductType.IxdenexNETImpression1:
                case ProductType.IxdenexNETBatisCustom:
                case ProductType.IxdenexNS:
                case ProductType.IxdenexNETChain:
                case ProductType.IxdenexCloud:
                    // These six product types use the _NS variant of the builder with the same
                    // arguments.
                    return IxdenexSaleInfo.GetCardSaleFlowOf20150410_NS(cardID, startDate, endDate);
                default:
                    // Any other product type gets an empty string, so callers must handle an empty
                    // result.
                    return string.Empty;
            }
        }
    }
}
