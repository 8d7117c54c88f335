using System;
using System.Data;
using System.Threading.Tasks;
using System.Runtime.InteropServices;

namespace Ixdenex.eShop.Abstracts.Rpc
{
    /// <summary>
    /// 事务代理对象
    /// </summary>
    public class DbTransProxy : IDbTransProxy, IDisposable
    {
        private bool disposed;
        private bool inDispose;

        /// <summary>
        /// 创建一个新的事务代理对象
        /// </summary>
        /// <param name="isolationLevel">事务隔离级别，不设置时直接读取Box中当前连接的事务隔离级</param>
        /// <returns>返回一个事务快照</returns>
        public static DbTransProxy Create(IsolationLevel? isolationLevel)
        {
            // Each call gets a fresh Guid as the transaction Id.
            return new DbTransProxy(Guid.NewGuid(), isolationLevel);
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public DbTransProxy()
        {
            // -1 is the "never referenced" state; the first Increase brings it to 0, which Commit
            // and Rollback treat as live.
            this.Ref = -1;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isolationLevel"></param>
        internal DbTransProxy(Guid id, IsolationLevel? isolationLevel)
        {
            this.Id = id;
            this.IsolationLevel = isolationLevel;
            this.Ref = -1;
        }

        /// <summary>
        /// 事务Id
        /// </summary>
        public Guid Id
        {
            get;
            set;
        }

        /// <summary>
        /// 引用计数
        /// </summary>
        public int Ref
        {
            get;
            set;
        }

        /// <summary>
        /// 事务隔离级别
        /// </summary>
        public IsolationLevel? IsolationLevel
        {
            get;
            set;
        }
        /// <summary>
        /// 开启一个新的引用
        /// </summary>
        /// <returns></returns>
        public DbTransProxy Increase()
        {
            CheckDisposed();

            // The first call moves Ref from -1 to 0, a second to 1, and so on; nothing here
            // decrements it.
            Ref++;

            return this;
        }
        /// <summary>
        /// 检查是否已释放
        /// </summary>
        private void CheckDisposed()
        {
            // inDispose also blocks callers while a commit or rollback is still running.
            if (inDispose || disposed)
            {
                throw new ObjectDisposedException("DbTransProxy");
            }
        }
        #region Commit
        /// <summary>
        /// 提交
        /// </summary>
        public void Commit()
        {
            //检查是否已经释放
            CheckDisposed();

            // Marked before the remote call, so any use during the call, or after it throws, is
            // refused even though disposed is still false; only Dispose then sends the rollback.
            inDispose = true;
            // Ref of -1 means Increase was never called, so no remote transaction is referenced
            // and nothing is sent to DbProxy.
            if (Ref != -1)
            {
                DbProxy.DoCommitTrans(this);
            }
            // Only reached if the remote commit returned, so a failed commit leaves just inDispose
            // set.
            disposed = true;
        }
        /// <summary>
        /// 提交
        /// </summary>
        public async Task CommitAsync()
        {
            //检查是否已经释放
            CheckDisposed();

            inDispose = true;
            if (Ref != -1)
            {
                await DbProxy.DoCommitTransAsync(this);
            }
            disposed = true;
        }
        #endregion
        #region Roolback
        /// <summary>
        /// 回滚
        /// </summary>
        public void Rollback()
        {
            //检查是否已经释放
            CheckDisposed();

            // 一旦回滚,则直接执行回滚操作
            inDispose = true;
            if (Ref != -1)
            {
                DbProxy.DoRoolbackTrans(this);
            }
            disposed = true;
        }
        /// <summary>
        /// 回滚
        /// </summary>
        public async Task RollbackAsync()
        {
            //检查是否已经释放
            CheckDisposed();

            // 一旦回滚,则直接执行回滚操作
            inDispose = true;
            if (Ref != -1)
            {
                await DbProxy.DoRoolbackTransAsync(this);
            }
            disposed = true;
        }
        #endregion

        #region IDisposable接口实现
        /// <summary>
        /// 销毁对象
        /// </summary>
        public void Dispose()
        {
            //判断是否已经释放
            if (disposed)
            {
                // A handle already committed or rolled back is left alone; any other handle is
                // rolled back.
                return;
            }

            //处于未提交状态，则全部回滚
            inDispose = false;
            Rollback();
        }
        #endregion
    }
}
