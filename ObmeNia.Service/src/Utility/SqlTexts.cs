using System.Configuration;

namespace ObmeNia.Service.Utility
{
    /// <summary>
    /// SQL texts and names that the code names but this source does not hold: each is a setting of
    /// the program (appSettings, key "Class.Member"); one that is not set reads as empty.
    /// </summary>
    public static class SqlTexts
    {
        public static string Get(string key)
        {
            return ConfigurationManager.AppSettings[key] ?? string.Empty;
        }
    }

    /// <summary>Supplier certificate statements (ba_suppliert_request).</summary>
    public static class SUPPLIERINFO
    {
        public static string INSERT_SUPPLICERT_SQL => SqlTexts.Get("SUPPLIERINFO.INSERT_SUPPLICERT_SQL");
        public static string UPDATE_SUPPLICERT_SQL => SqlTexts.Get("SUPPLIERINFO.UPDATE_SUPPLICERT_SQL");
    }

    /// <summary>The system's own accounts, which see every branch's applications.</summary>
    public static class SystemController
    {
        public static string EmployeeAccount => SqlTexts.Get("SystemController.EmployeeAccount");
        public static string AdminAccount => SqlTexts.Get("SystemController.AdminAccount");
    }

    /// <summary>Settings of the trade-log database (payments, check-in).</summary>
    public class TradeLog
    {
        public static TradeLog Default { get; } = new TradeLog();

        public string DataBaseName => SqlTexts.Get("TradeLog.DataBaseName");
    }

    /// <summary>Account settings of the web client.</summary>
    public static class AccountConfig
    {
        public static class WebConfig
        {
            public static string LinkCode => SqlTexts.Get("AccountConfig.WebConfig.LinkCode");
        }
    }

    /// <summary>The program's settings (appSettings).</summary>
    public static class TigerConfigurationManager
    {
        public static System.Collections.Specialized.NameValueCollection AppSettings => ConfigurationManager.AppSettings;
    }
}
