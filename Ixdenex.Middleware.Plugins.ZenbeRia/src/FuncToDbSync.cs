using System.Data.Common;

namespace Ixdenex.Middleware.Plugins.ZenbeRia
{
    /// <summary>
    /// Called by ZenbeRiaClientService.RunAsync once the database update has run ("数据库升级通知").
    /// This source holds no body for it and no file tells what it writes or where, so this
    /// placeholder writes nothing; what it stands for is open (see the README).
    /// </summary>
    static class FuncToDbSync
    {
        public static void RunSync(DbConnection conn)
        {
        }
    }
}
