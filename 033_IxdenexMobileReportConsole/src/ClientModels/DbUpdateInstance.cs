using System;
using System.Collections.Generic;

namespace Ixdenex.MobileReport.ClientModels
{
    /// <summary>
    /// The database update the server sends at sign-in: SQL batches, functions, views and
    /// procedures, each with the version it brings (LocalDbUpdator.UpgradeDB runs them).
    /// </summary>
    [Serializable]
    public class DbUpdateInstance
    {
        private List<SqlUpdateCollection> SqlUpdateCollections = new List<SqlUpdateCollection>();
        private List<SqlFunction> Funcs = new List<SqlFunction>();
        private List<SqlView> Views = new List<SqlView>();
        private List<SqlProc> Procs = new List<SqlProc>();

        public List<SqlUpdateCollection> GetSqlUpdateCollections()
        {
            return SqlUpdateCollections;
        }

        public List<SqlFunction> GetFunctions()
        {
            return Funcs;
        }

        public List<SqlView> GetViews()
        {
            return Views;
        }

        public List<SqlProc> GetProcs()
        {
            return Procs;
        }
    }
}
