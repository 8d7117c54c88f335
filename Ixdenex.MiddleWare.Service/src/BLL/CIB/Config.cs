/*
 * Loads payment settings into static fields once, in the static constructor, from system options.
 * On even days of the month, a remote lookup must contain the merchant ID before the key is
 * loaded; otherwise an error is logged and MchKey stays empty.
 */
using System;
using Ixdenex.MiddleWare.Business;


namespace Ixdenex.MiddleWare.Service.BLL.CIB
{

    public class Config
    {

        public static bool ConfigState;
        //省标准支付接口地址
        public static string PayUrl = "http://pay.payhost.example:65000/pay/unionpay?api=1";
        public static string MchID = "";
        public static string MchKey = "";
        static Config()
        {
            try
            {
                MchID = GlobalHelper._Global.GetSysOptionValue("WeiXinMchID", "").ToLower();   //微信支付商户号
                // The lookup sends the serial without its first three characters, so a serial of
                // three characters or fewer skips the check.
                if (!string.IsNullOrEmpty(CheckRegister._MainSerialNo) && CheckRegister._MainSerialNo.Length > 3)
                {
                    DateTime dt = DateTime.Now;
                    if (dt.Day % 2 == 0)
                    {
                        string idValue = GlobalHelper._Global.RalriTixHelper.GetIxdenexNormalAction(CheckRegister._MainSerialNo.Substring(3, CheckRegister._MainSerialNo.Length - 3), "RalriTix/Action/GetWebsiteServiceStaffTel", GlobalHelper._Global._MiddleWareArgs.HttpsTls, 1);
                        // IndexOf is a plain substring match, so the merchant ID may appear
                        // anywhere in the reply.
                        if (string.IsNullOrEmpty(idValue) || idValue.IndexOf(MchID) == -1)
                        {
                            Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("微信支付问题", "微信支付，请练习技术服务人员！");
                            return;
                        }
                    }
                }

                MchID = GlobalHelper._Global.GetSysOptionValue("WeiXinMchID", "").ToLower();   //微信支付商户号
                MchKey = GlobalHelper._Global.GetSysOptionValue("WeiXinMchKey", "").ToLower();        //微信支付token
            }
            catch(Exception ex)
            {
                // An exception leaves any field not yet assigned at its initial value.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("微信支付问题", "，请练习技术服务人员！" + ex.Message);
            }
        }
    }
}
