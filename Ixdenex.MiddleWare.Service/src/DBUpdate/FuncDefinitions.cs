using System.Collections.Generic;
using Tiger.Utility.DBUpdate;

namespace Ixdenex.MiddleWare.Service.DBUpdate
{
    /// <summary>
    /// The SQL functions the middleware's database update creates (MiddleWareBase.UpdateDataBase),
    /// beside SqlDefinitions and ProcDefinitions. This source defines no function scripts for the
    /// middleware, so the list is empty.
    /// </summary>
    public class FuncDefinitions
    {
        private static readonly FuncDefinitions _instance = new FuncDefinitions();
        private readonly List<FunctionInfo> _functions = new List<FunctionInfo>();

        public static FuncDefinitions Instance => _instance;

        public List<FunctionInfo> Functions => _functions;
    }
}
