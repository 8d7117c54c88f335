using System;
using System.Threading.Tasks;

namespace Ixdenex.ZenbeRia.Abstracts.OfflineSystem
{
    /// <summary>
    /// A transaction handed out by DbProxy.GetTrans; Dispose rolls back what was not committed.
    /// </summary>
    public interface IDbTransProxy : IDisposable
    {
        void Commit();
        Task CommitAsync();
        void Rollback();
        Task RollbackAsync();
    }
}
