/*
 * Keeps one shared MoblieAppHelper instance, created by the static constructor and replaced by
 * Reload, and exposes it through a property that casts it back. Close blanks the sms_code system
 * option and reports the outcome through its ref message. GetLocalIP returns the host's first IPv4
 * address.
 */
using System;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Net;
using Ixdenex.MiddleWare.Business;
using System.Text.RegularExpressions;
using Ixdenex.Global;
using Newtonsoft.Json;
namespace Ixdenex.MiddleWare.UI.Action.MoblieApp
{
    class MoblieAppHelper
    {
        #region 实例化

        /// <summary>
        /// Typed as object, so the accessor must cast it; callers holding the old instance keep it
        /// after Reload.
        /// </summary>
        private static object _appHelper;
        public static void Reload()
        {
            _appHelper = new MoblieAppHelper();
        }

        static MoblieAppHelper()
        {
            _appHelper = new MoblieAppHelper();
        }

        public static MoblieAppHelper _MoblieAppHelper
        {
            get
            {
                return (MoblieAppHelper)_appHelper;
            }
        }
        #endregion
        /// <summary>
        /// On success the message is empty; on an exception it gets the exception's full text and
        /// the method returns false.
        /// </summary>
        public bool Close(ref string message)
        {
            try
            {
                GlobalHelper._Global.SetSysOptionValue(("sms_code"), "");
                GlobalHelper._Global.SetSysOptionValue(("sms_code"), "");
                message = ("");
                return true;
            }
            catch (Exception ex)
            {
                message = ex.ToString();
                return false;
            }
        }



        private string GetLocalIP()
        {
            try
            {
                System.Net.IPAddress[] addressList = System.Net.Dns.GetHostAddresses(Dns.GetHostName());
                for (int i = 0; i < addressList.Length; i++)
                {
                    //获取真的IP地址
                    Match m = Regex.Match(addressList[i].ToString(), @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
                    if (m.Success)
                    {
                        return m.Value;
                    }
                }
            }
            catch { }
            // Reached when nothing matches or resolution throws, so callers get an empty string
            // instead of an exception.
            return string.Empty;
        }
    }
}
