/*
 * Loads Alipay gateway settings into an AlipaySettingInfo and marks the Alipay interface closed
 * for the current product. GetDatabaseAlipayInfo picks a parameter query by the global product
 * type, seeds the partner ID and sign key from system options, then copies matching parameter rows
 * into the settings object. CloseAlipay writes a per-product flag to the settings table, then
 * reloads the cached Alipay settings through the global helper so later reads see the change. Both
 * report failure by returning false with the exception text in message.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Ixdenex.MiddleWare.UI;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    partial class AlipayHelper
    {
        /// <summary>
        /// 读取数据库连接参数
        /// </summary>
        public bool GetDatabaseAlipayInfo(out AlipaySettingInfo alipay, ref string message)
        {
            try
            {
                alipay = new AlipaySettingInfo();
 
                string sql = "";
                // DBHotel products read the HOTEL_ALIPAY parameter group under relcode 013; every
                // other product type reads the ALIPAY group under relcode 010.
                if (GlobalHelper._Global._MiddleWareArgs.ProductType == ProductType.DBHotel)
                {
                    sql = @"SELECT vc_paramname, vc_paramvalue FROM T_OP_PARAMSSET where VC_PARAMCODE ='HOTEL_ALIPAY' and vc_relcode = '013'"; 
                }
                else
                {
                    sql = @"SELECT vc_paramname, vc_paramvalue FROM T_OP_PARAMSSET where VC_PARAMCODE ='ALIPAY' and vc_relcode = '010'"; 
                }
                // These system options are only defaults: the rows are applied after these
                // assignments, so a PARTNER_ID or SIGN_KEY row overwrites them.
                alipay.PartnerId = GlobalHelper._Global.GetSysOptionValue("128", "");
                alipay.SignKey = GlobalHelper._Global.GetSysOptionValue("129", "");
                //支付宝参数
                foreach (DataRow dr in GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql, null).Tables[0].Rows)
                {
                    // Names are matched exactly and case-sensitively. Unknown names are ignored,
                    // and a name found in several rows keeps the value of the last row read.
                    // Fields with no matching row keep whatever the AlipaySettingInfo constructor
                    // set.
                    switch (dr["VC_PARAMNAME"].ToString())
                    {
                        case "ALIPAY_USERNAME":
                            alipay.AlipayUserName = dr["VC_PARAMVALUE"].ToString();
                            break;
                        case "ACTIVE_FLAG":
                            alipay.ActiveFlag = dr["VC_PARAMVALUE"].ToString();
                            break;
                        case "WEBXML_MODEFLAG":
                            alipay.WebXmlModeFlag = dr["VC_PARAMVALUE"].ToString();
                            break;
                        case "SERVER_URL":
                            alipay.ServerUrl = dr["VC_PARAMVALUE"].ToString();
                            break;
                        case "NOTIFY_URL":
                            alipay.NotifyUrl = dr["VC_PARAMVALUE"].ToString();
                            break;
                        case "BACK_URL":
                            alipay.BackUrl = dr["VC_PARAMVALUE"].ToString();
                            break;
                        case "PARTNER_ID":
                            alipay.PartnerId = dr["VC_PARAMVALUE"].ToString();
                            break;
                        case "SIGN_KEY":
                            alipay.SignKey = dr["VC_PARAMVALUE"].ToString();
                            break;
                        case "TRANSACTION_ID":
                            alipay.TransactionId = dr["VC_PARAMVALUE"].ToString();
                            break;
                        case "TRANDETAIL_ID":
                            alipay.TrandetailId = dr["VC_PARAMVALUE"].ToString();
                            break;
                        case "CHARSET":
                            alipay.Charset = dr["VC_PARAMVALUE"].ToString();
                            break;
                        case "SERVICE":
                            alipay.Service = dr["VC_PARAMVALUE"].ToString();
                            break;
                        case "PAYMENT_TYPE":
                            alipay.PaymentType = dr["VC_PARAMVALUE"].ToString();
                            break;
                        case "INPUT_CHARSET":
                            alipay.InputCharset = dr["VC_PARAMVALUE"].ToString();
                            break;
                        case "SHOW_TYPE":
                            alipay.ShowType = dr["VC_PARAMVALUE"].ToString();
                            break;
                        case "SHOW_URL":
                            alipay.ShowUrl = dr["VC_PARAMVALUE"].ToString();
                            break;
                        case "FORCE_DIRECTPAY":
                            alipay.ForceDirectPay = dr["VC_PARAMVALUE"].ToString();
                            break;
                        case "PAY_METHOD":
                            alipay.PayMethod = dr["VC_PARAMVALUE"].ToString();
                            break;
                        case "DEFAULT_BANK":
                            alipay.DefaultBank = dr["VC_PARAMVALUE"].ToString();
                            break;
                        case "PARTNER_LOGIN":
                            alipay.PartArnerLogin = dr["VC_PARAMVALUE"].ToString();
                            break; 
                    }
                }
                // Also returns true when the query yields no rows, leaving only the option-derived
                // partner ID and sign key filled in.
                return true;
            }
            catch (Exception error)
            {
                // The out value is replaced with a fresh, empty settings object, so callers get a
                // non-null object even on failure. The message carries a fixed prefix plus the
                // full exception text.
                message = "读取数据库支付宝参数发生异常，" + error.ToString();
                alipay = new AlipaySettingInfo();
                return false;
            }
        }

        /// <summary>
        /// 关闭支付宝
        /// </summary>
        /// <param name="message">结果信息</param>
        /// <returns>true:成功;false:失败</returns>
        public bool CloseAlipay(ref string message)
        {
            try
            {
                //修改接口为关闭
                StringBuilder sql = new StringBuilder();
                // DBTop19 and SKIPTBOOK keep their flag in separate columns; each branch sets its
                // own column to '01'.
                if (GlobalHelper._Global._MiddleWareArgs.ProductType == ProductType.DBTop19)
                {
                    sql.Append(" UPDATE T_OP_SETALIPAY SET VC_USESKIP19 = '01' ");
                }
                else if (GlobalHelper._Global._MiddleWareArgs.ProductType == ProductType.SKIPTBOOK)
                {
                    sql.Append("UPDATE T_OP_SETALIPAY SET VC_USERSKIPTBOOK= '01' ");
                }
                // The update touches only rows whose VC_TRANSACTION is '2'.
                sql.AppendFormat("  WHERE VC_TRANSACTION='2'");
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sql.ToString(), null);
                //更新缓存
                GlobalHelper._Global.LoadAlipaySetting();
                return true;
            }
            catch (Exception ex)
            {
                // Unlike GetDatabaseAlipayInfo, no prefix is added; the message is just the full
                // exception text.
                message = ex.ToString();
                return false;
            }
        }
    }
}
