/*
 * A transaction handle that can be committed, rolled back and disposed.
 */
using System;

namespace Ixdenex.eShop.Abstracts.Rpc
{
    public interface IDbTransProxy:IDisposable
    {
        void Commit();
        void Rollback();
    }
}
