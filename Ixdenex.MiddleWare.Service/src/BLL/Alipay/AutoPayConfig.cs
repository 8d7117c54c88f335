/*
 * Holds process-wide payment gateway settings in static fields, filled once by the static
 * constructor before any field is first read. Defaults are set first. When the "paygateway" system
 * option is non-empty, it becomes the token. If reading the option throws, the error is logged and
 * the earlier values stand.
 */
using System;




using LitJson;

using Ixdenex.MiddleWare.Business;



namespace Ixdenex.MiddleWare.Service.BLL.Alipay
{
    public class AutoPayConfig
    {

        public static string _Charset;
        public static string _Sign_type;
        public static string _AppId;
        public static string _Version;
        public static string _ServerUrl;
        public static string _Token;

        static AutoPayConfig()
        {
            _Charset = "UTF-8";
            _Sign_type = "MD5";
            _ServerUrl = "http://api52.cn/api/";
            _AppId = "";
            _Version = "1.0";
            _Token = "";
            try
            {
                string _Systemoption = (string)GlobalHelper._Global.GetSysOptionValue("paygateway", "");

                _Version = "1.0";
                _Sign_type = "MD5";
                _Charset = "UTF-8";
                if (!string.IsNullOrEmpty(_Systemoption))
                {
                    _AppId = "";
                    _Token = _Systemoption;
                }

            }
            catch (Exception ex)
            {
                // The exception is swallowed so that type initialization still succeeds.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("", "初始化立码付参数出错:" + ex.ToString());
            }
        }
    }

}
