using Newtonsoft.Json;

namespace ObmeNia.Service.Utility
{
    /// <summary>Error keys and texts of the requests.</summary>
    public static class Constant
    {
        public const string MSG_DB_CONN_FAILED = "MSG_DB_CONN_FAILED";
        public const string KEY_NO_DATA_FOUND = "KEY_NO_DATA_FOUND";

        public static class Kind
        {
            public const string SERVICE_AGENT_NODATA = "SERVICE_AGENT_NODATA";
            public const string UNKNOW_EXCPTION = "UNKNOW_EXCPTION: {0}";
            public const string SERVICE_AGENT_UNKNOW = " SERVICE_AGENT_UNKNOW";
        }
    }

    /// <summary>Request kinds and names of the supplier certificate request.</summary>
    public static class IxdenexService
    {
        public const string REQUEST_TYPE_ADD = "add";
        public const string REQUEST_TYPE_UPDATE = "update";
        public const string SERVICE_NAME_SUPPLICERTINFO = "ba_suppliert";
    }

    /// <summary>The default price tag template.</summary>
    public class DefaultReport
    {
        public static DefaultReport defreport { get; } = new DefaultReport();

        public string Template => "default";
    }

    /// <summary>JSON answers of a failed request.</summary>
    public static class ResultHelper
    {
        public static string ResponseError(string message)
        {
            return JsonConvert.SerializeObject(new Globals.Result.TigerResult<string>(false, message));
        }
    }
}
