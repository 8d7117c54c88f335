using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;

// Stand-in: the middleware's automatic business tasks, as their callers use them
// (GlobalHelper.ReCreateGlobalHelper, MiddleWareController.Open, GlobalConsoleHandler).
// The downloads (upgrade package, companion consoles, monitor file) and the cloud-dongle login reach
// the maker's upgrade and licence clouds, which these machines lack and which are not rebuilt: a
// download fetches nothing and answers false (the callers then use what is already on disk), and
// the cloud-dongle login always refuses, so no licence or right passes through it.
namespace Ixdenex.MiddleWare.Service
{
    public class AutoBusinessHelper
    {
        /// <summary>The business services stand on the global helper; without it the service cannot start.</summary>
        public bool LoadServiceBusiness(ref Message msg)
        {
            if (GlobalHelper._Global == null)
            {
                msg.Append("全局初始化错误");
                return false;
            }
            return true;
        }

        /// <summary>Cloud-dongle login: the licence cloud is not reachable here, so it always refuses.</summary>
        public bool LoginYunDog()
        {
            Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("LoginYunDog", "licence cloud not available: refused");
            return false;
        }

        public bool DownLoadUpgrade()
        {
            return false;
        }

        public bool DownGlobalConsole()
        {
            return false;
        }

        public bool DownScanCodeBuyConsole()
        {
            return false;
        }

        public bool DownMonitoerFile()
        {
            return false;
        }
    }
}
