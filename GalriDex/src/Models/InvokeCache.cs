/*
 * Tracks one pending remote call: a caller blocks in Wait or WaitAsync on a semaphore that starts
 * at zero, and the response side releases it through SetResult or SetError, after which Result,
 * Success or Exception can be read.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ixdenex.Abstracts;

namespace GalriDex.Models
{
    internal class InvokeCache : IDisposable
    {
        /// <summary>
        /// 初始化 <see cref="InvokeCache"/> 实例
        /// </summary>
        public InvokeCache(IBaseChannel channel, int msgId, Type returnType)
        {
            Channel = channel;
            ReturnType = returnType;
            MsgId = msgId;
        }

        /// <summary>
        /// 获取或设置 连接信道
        /// </summary>
        public IBaseChannel Channel { get; set; }

        /// <summary>
        /// 获取或设置 消息ID
        /// </summary>
        public int MsgId { get; set; }

        /// <summary>
        /// 获取 调用是否成功
        /// </summary>
        public bool Success { get; private set; }

        /// <summary>
        /// 获取 调用异常
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// 获取 调用类型。json调用时为空
        /// </summary>
        public Type ReturnType { get; private set; }

        /// <summary>
        /// 获取或设置 调用返回的结果
        /// </summary>
        public object Result { get; set; }

        /// <summary>
        /// Starts at zero with a maximum of one, so waiters block until the first release; the
        /// CurrentCount check keeps a second release from exceeding the maximum.
        /// </summary>
        private SemaphoreSlim slim = new SemaphoreSlim(0,1);
        /// <summary>
        /// 等待结果
        /// </summary>
        public void Wait()
        {
            // An error already recorded is thrown at once and the semaphore is disposed, so the
            // cache cannot be waited on again afterwards.
            if (Exception != null)
            {
                Dispose();
                throw Exception;
            }
            slim.Wait();
        }


        /// <summary>
        /// 等待结果
        /// </summary>
        public Task WaitAsync()
        {
            if (Exception != null)
            {
                Dispose();
                return Tasks.FromException(Exception);
            }
            // The blocking wait runs on a task from Task.Factory.StartNew, occupying a thread
            // until the semaphore is released.
            return Task.Factory.StartNew(() => { slim.Wait(); });
        }

        /// <summary>
        /// 设置调用结果
        /// </summary>
        public void SetResult(object result)
        {
            Success = true;
            Result = result;
            // Exceptions from Release, such as one raised after Dispose, are swallowed so setting
            // a result never throws.
            try
            {
                if (slim.CurrentCount == 0)
                {
                    slim.Release();
                }
            }
            catch { }
        }

        /// <summary>
        /// 设置调用异常
        /// </summary>
        public void SetError(RpcException ex)
        {
            Exception = ex;
            try
            {
                if (slim.CurrentCount == 0)
                {
                    slim.Release();
                }
            }
            catch { }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {
            slim.Dispose();
        }
    }
}
