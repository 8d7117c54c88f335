/*
 * Loads the UMPay settings once, in Config's static constructor, into the shared static
 * _UMPaySettingInfo. It reads every option row whose code starts with OpenTool10 and maps each
 * code's suffix to one setting field. Any exception stops the load and is logged: fields set from
 * earlier rows are kept, and later rows are skipped.
 */
using System;
using System.Data;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models.OpenToolInfo;

namespace Ixdenex.MiddleWare.Service.BLL.UMPay
{
    /// <summary>
    /// Settings of the UMPay gateway as UMPayHelper, NormalUMPayHelper and OtherUMPayHelper read
    /// them. They are the OpenTool10xxx rows that the window's UMPay page (Ixdenex.MiddleWare.UI
    /// UMpayHelper) saves; read once, on first use. A failed read is logged and leaves the defaults
    /// (empty Type selects OtherUMPayHelper, as the callers say).
    /// </summary>
    public class Config
    {
        public static UMPaySettingInfo _UMPaySettingInfo;

        static Config()
        {
            _UMPaySettingInfo = new UMPaySettingInfo();
            // UTF8 stays the encoding unless a 10004 row replaces it.
            _UMPaySettingInfo.Encoding = System.Text.Encoding.UTF8;
            try
            {
                DataTable dt = GlobalHelper._Global.GetDBHelper().ExecuteDataSet("select Code,Code_Value from TB_OptionCode_Location where Code like 'OpenTool10%' ", null).Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    string value = dr["Code_Value"].ToString().Trim();
                    // Stripping the prefix turns "OpenTool10003" into "10003". Codes not listed
                    // are ignored, and if a code appears twice, the last row read wins.
                    switch (dr["Code"].ToString().Trim().Replace("OpenTool", ""))
                    {
                        case "10001": _UMPaySettingInfo.Type = value; break;
                        case "10002": _UMPaySettingInfo.MerchantId = value; break;
                        case "10003": _UMPaySettingInfo.DataKey = value; break;
                        // An encoding name the framework does not know throws here and ends the
                        // load.
                        case "10004": _UMPaySettingInfo.Encoding = System.Text.Encoding.GetEncoding(value); break;
                        // A WaitTime that is not an integer throws in the same way.
                        case "10005": _UMPaySettingInfo.WaitTime = int.Parse(value); break;
                        case "10006": _UMPaySettingInfo.PrivateKeyPath = value; break;
                        case "10007": _UMPaySettingInfo.PublicKeyPath = value; break;
                        case "10008": _UMPaySettingInfo.MainUrl = value; break;
                        case "10009": _UMPaySettingInfo.GetDetailUrl = value; break;
                        case "10010": _UMPaySettingInfo.SubmitOrderPayCode = value; break;
                        case "10011": _UMPaySettingInfo.QueryOrderCode = value; break;
                        case "10012": _UMPaySettingInfo.RefundOrderCode = value; break;
                        case "10013": _UMPaySettingInfo.ReverseOrderCode = value; break;
                        case "10014": _UMPaySettingInfo.Channel = value; break;
                    }
                }
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("联动配置", "读取联动支付配置异常：" + ex.Message);
            }
        }
    }
}
