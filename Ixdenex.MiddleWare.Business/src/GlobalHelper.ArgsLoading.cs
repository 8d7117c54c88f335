using System;
using System.Configuration;
using System.Drawing.Imaging;
using System.Globalization;
using System.Reflection;
using System.Linq;
using System.Threading;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Business
{
    /// <summary>
    /// The loading of the served product and of the settings, the connection monitor, and the small
    /// helpers the other GlobalHelper files call.
    /// </summary>
    public partial class GlobalHelper
    {
        /// <summary>
        /// The product (store system) this middleware serves, found by LoadProductModelFile and
        /// put on the arguments that ReLoadServiceArgs builds.
        /// </summary>
        private ProductInfo _productModel;

        /// <summary>
        /// 错误文本带上结果码
        /// </summary>
        private static string GetErrorResultCode(string code, string text)
        {
            return "[" + code + "]" + text;
        }

        /// <summary>
        /// Finds the served product: the "productType" setting (written by SaveServiceOtherArgs)
        /// when it names one, otherwise the product registered under regeditName.
        /// </summary>
        private void LoadProductModelFile(string regeditName)
        {
            ProductInfo[] products = ProductUtility.GetAllProducts();
            ProductType type;
            string setting = ConfigurationManager.AppSettings["productType"];
            if (!string.IsNullOrEmpty(setting) && Enum.TryParse(setting, out type))
            {
                _productModel = products.FirstOrDefault(p => p.ProductType == type);
            }
            if (_productModel == null)
            {
                _productModel = products.FirstOrDefault(p => string.Equals(p.RegistryAppName, regeditName, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// Runs on its own background thread once the database is set: checks the connection
        /// every minute and logs when it is lost and when it is back.
        /// </summary>
        private void MonitorSqlConnection(string cnstr)
        {
            Thread.CurrentThread.IsBackground = true;
            bool connected = true;
            while (true)
            {
                Thread.Sleep(60000);
                bool now;
                try
                {
                    now = new MSSqlDbExecutor(cnstr).TestConnection();
                }
                catch
                {
                    now = false;
                }
                if (now != connected)
                {
                    GlobalMessageQueue.WriteLoggerInfo("MonitorSqlConnection", now ? "数据库连接已恢复" : "数据库连接已断开");
                    connected = now;
                }
            }
        }

        /// <summary>
        /// The platform clients' settings, from appSettings under their own names; a missing one
        /// stays null.
        /// </summary>
        private static void LoadPlatformArgs(MiddleWareArgs args)
        {
            args.WebApiUrl = ConfigurationManager.AppSettings["WebApiUrl"];
            args.DouyinCouponServiceUrl = ConfigurationManager.AppSettings["DouyinCouponServiceUrl"];
            args.ApiToken = ConfigurationManager.AppSettings["ApiToken"];
            args.DataCenterCode = ConfigurationManager.AppSettings["DataCenterCode"];
            args.ServiceId = ConfigurationManager.AppSettings["ServiceId"];
            args.OrgId = ConfigurationManager.AppSettings["OrgId"];
            args.user_prefer_appPort = ConfigurationManager.AppSettings["user_prefer_appPort"];
        }

        /// <summary>
        /// The settings form's other page (service checks, restarts, tasks, the plug-in host, the
        /// scale price service, ports), kept in appSettings under their MiddleWareArgs names.
        /// </summary>
        private static readonly string[] OtherPageArgs =
        {
            "CheckServiceState", "CheckServiceTime", "CheckServiceNumber", "CheckServiceRunState", "CheckServiceRunTime",
            "SyncDateTime", "MinRun", "AutoReStartSystem", "AutoReStartSystemTime", "WritePayLog", "HttpsTls", "netwok_speed",
            "item_image_edit", "check_database_ip_black", "check_database_ip_time", "check_database_ip_number",
            "fake_database_ports", "fake_desk_ports", "run_eshop_plugin", "balance_edit_price_service", "balance_edit_price_service_port",
        };

        /// <summary>The other page's settings that the file holds; a missing one keeps its default.</summary>
        private static void LoadOtherPageArgs(MiddleWareArgs args)
        {
            foreach (string name in OtherPageArgs)
            {
                string value = ConfigurationManager.AppSettings[name];
                PropertyInfo property = typeof(MiddleWareArgs).GetProperty(name);
                if (!string.IsNullOrEmpty(value))
                    property.SetValue(args, Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture), null);
            }
        }

        /// <summary>Writes the other page's settings; stops at the first failure, as SaveServiceArgs does.</summary>
        private static bool SaveOtherPageArgs(MiddleWareArgs args)
        {
            return OtherPageArgs.All(name => StringConfigFileHandler.SetConfigItem(name,
                Convert.ToString(typeof(MiddleWareArgs).GetProperty(name).GetValue(args, null), CultureInfo.InvariantCulture) ?? ""));
        }

        /// <summary>
        /// 图片处理后的保存格式
        /// </summary>
        private static ImageFormat GetImageFormat()
        {
            return ImageFormat.Jpeg;
        }
    }
}
