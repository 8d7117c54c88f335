using System;
using System.Configuration;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// The window's local settings (appSettings of the program); the Alipay token request reads
    /// the address of its platform here.
    /// </summary>
    internal class LocalSetting
    {
        public static readonly LocalSetting settingInstance = new LocalSetting();

        /// <summary>The setting of that name, or defaultValue when it is not set.</summary>
        public object GetSettingValue(string name, string defaultValue)
        {
            return (string.IsNullOrEmpty(name) ? null : ConfigurationManager.AppSettings[name]) ?? defaultValue;
        }
    }

    /// <summary>Requests of the Alipay screens to an address of the local settings.</summary>
    internal static class LocalSettingHelper
    {
        /// <summary>
        /// The body the address answers to a GET (HttpHelper.GetHttp), waiting at most timeout
        /// milliseconds; an address that cannot be reached answers an empty text.
        /// </summary>
        public static string getUrl(MiddleWareArgs args, string url, int timeout)
        {
            try
            {
                return Ixdenex.Global.HttpHelper.GetHttp(url, args.HttpsTls, timeout);
            }
            catch (Exception ex)
            {
                Tiger.Utility.LogHelper.WriteErrorLog("LocalSettingHelper.getUrl", ex.Message);
                return string.Empty;
            }
        }
    }
}
