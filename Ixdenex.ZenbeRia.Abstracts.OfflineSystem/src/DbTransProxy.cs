/*
 * Wraps a transaction held by a DbProxy as a reference-counted handle that can be ended once, by
 * commit, rollback or disposal. A handle built by DbProxy starts with Ref at -1, and Increase
 * raises it. Ending a handle whose Ref is still -1 only marks it disposed; otherwise the commit or
 * rollback is passed to the DbProxy along with this handle.
 */
using System;
using System.Data;
using System.Threading.Tasks;

namespace Ixdenex.ZenbeRia.Abstracts.OfflineSystem
{
	public class DbTransProxy : IDbTransProxy
	{
		private DbProxy dbProxy;
		private bool disposed = false;
		private bool inDispose = false;

		/// <summary>
		/// Leaves dbProxy unset and Ref at 0.
		/// </summary>
		public DbTransProxy()
		{
		}

		internal DbTransProxy(DbProxy dbProxy, Guid id, IsolationLevel? isolationLevel)
		{
			this.Id = id;
			this.IsolationLevel = isolationLevel;
			// -1 means Increase has not yet been called; the first Increase brings it to 0.
			this.Ref = -1;
			this.dbProxy = dbProxy;
		}

		/// <summary>
		/// 事物Id
		/// </summary>
		public Guid Id { get; set; }
		/// <summary>
		/// 事物引用计数器
		/// </summary>
		public int Ref { get; set; }

		/// <summary>
		/// 事物隔离级别
		/// </summary>
		public IsolationLevel? IsolationLevel { get; set; }

		public DbTransProxy Increase()
		{
			this.CheckDisposed();

			this.Ref++;

			return this;
		}

		private void CheckDisposed()
		{
			if (this.inDispose || this.disposed)
			{
				throw new ObjectDisposedException("DbTransProxy");
			}
		}

		public void Commit()
		{
			this.CheckDisposed();

			// Set before the DbProxy call, so a second Commit or Rollback throws even if this call
			// threw and disposed was never set.
			this.inDispose = true;

			if (Ref == -1)
			{
				this.disposed = true;

				return;
			}

			this.dbProxy.DoCommitTrans(this);

			this.disposed = true;
		}

		public async Task CommitAsync()
		{
			this.CheckDisposed();

			this.inDispose = true;

			if (Ref == -1)
			{
				this.disposed = true;

				return;
			}

			await dbProxy.DoCommitTransAsync(this);

			this.disposed = true;
		}

		public void Rollback()
		{
			this.CheckDisposed();

			this.inDispose = true;

			if (Ref == -1)
			{
				this.disposed = true;

				return;
			}

			this.dbProxy.DoRoolbackTrans(this);

			this.disposed = true;
		}

		public async Task RollbackAsync()
		{
			this.CheckDisposed();

			this.inDispose = true;

			if (Ref == -1)
			{
				this.disposed = true;

				return;
			}

			await this.dbProxy.DoRoolbackTransAsync(this);

			this.disposed = true;
		}

		/// <summary>
		/// 执行Rollback方法
		/// </summary>
		public void Dispose()
		{
			// A handle whose commit or rollback threw is not disposed but stays in dispose, so it
			// is left as is here.
			if (this.disposed || this.inDispose)
			{
				return;
			}

			// Disposing an unfinished handle rolls it back, with the same -1 shortcut that
			// Rollback takes.
			this.Rollback();
		}
	}
}
