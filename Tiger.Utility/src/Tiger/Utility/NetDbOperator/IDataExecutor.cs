using System;
using System.Data;

namespace Tiger.Utility.NetDbOperator
{
    /// <summary>
    /// A database handler that holds one connection for a run of commands: NewConnection opens
    /// it, Dispose closes it.
    /// </summary>
    public interface IDataExecutor : IDisposable
    {
        IDbConnection Connection { get; }

        void NewConnection();
    }
}
