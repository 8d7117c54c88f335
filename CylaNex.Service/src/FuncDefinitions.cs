/*
 * Holds one process-wide, initially empty list of FunctionInfo entries, reached only through
 * Instance because the constructor is private; Functions returns that same list object, not a
 * copy.
 */
using System.Collections.Generic;
using Tiger.Utility.DBUpdate;
using Tiger.Utility.Product;

namespace CylaNex.Service
{
    public class FuncDefinitions
    {
        List<FunctionInfo> _funclist = new List<FunctionInfo>();

        private FuncDefinitions()
        {
        }
        #region 实例
        private static FuncDefinitions _instance = new FuncDefinitions();
        public static FuncDefinitions Instance
        {
            get
            {
                return _instance;
            }
        }
        #endregion

        public List<FunctionInfo> Functions
        {
            get { return _funclist; }
        }
    }
}
