/*
 * Holds settings for CCB payments in static members that a static constructor fills once, before
 * any of them is first used. It reads three system options, lowercases each and stores them in
 * MchID, PosID and BranchNo, then loads MchKey through SettingHelper from a .pfx path. Errors are
 * written to the database log and never thrown.
 */
using System;
using System.Web;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.Service.BLL.CCB
{
    public class Config
    {
        public static bool ConfigState = false;
        public static string PayUrl = "";
        public static string MchID = "";
        public static string MchKey = "";
        public static string PosID {get; set;}
        public static string BranchNo {get; set;}
        static Config()
        {
            try
            {
                //获取证书密码
                MchID = GlobalHelper._Global.GetSysOptionValue("CCBPayPassWord", "").ToLower();
                //获取商户号
                PosID = GlobalHelper._Global.GetSysOptionValue("CCBPayCustomerNo", "").ToLower();
                //获取柜台号
                BranchNo = GlobalHelper._Global.GetSysOptionValue("CCBPayBranchNo", "").ToLower();
                // A failed read is only logged; MchKey keeps whatever the helper put in it, and
                // setup carries on.
                if (!SettingHelper.GetAlipayKey("/CCBCRT.pfx", out MchKey))
                {
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("建行配置", "读取密钥文件失败！");
                }
                // Reached whenever nothing threw, so this flag is true even after the key read
                // failed.
                ConfigState = true;
                
            }
            catch (Exception ex)
            {
                // On any exception ConfigState stays false and later fields may stay unset.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("建行配置", "初始化建行密钥失败:" + ex.Message);
            }
        }
    }
}
