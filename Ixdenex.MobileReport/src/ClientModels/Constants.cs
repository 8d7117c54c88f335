/*
 * Shared ports and socket token; the supplier query port is 9991 + 1 = 9992.
 */
namespace Ixdenex.MobileReport.ClientModels
{
    public static class Constants
    {
        public const int MobileReportServerListenPort = 9991;
        public const int SuplierQueryServerListenPort = MobileReportServerListenPort + 1;

        public const string Socket_TOKEN = "tigermobilereport";
    }
}
