/*
 * Rotates through a fixed array of hosts. Callers read the current host and its index with
 * GetHost. After a failure, they pass the exception and that index to SwitchHost, which moves the
 * shared position to the next host, wrapping to zero, but only for certain network errors.
 */
using System;
using System.Net.Sockets;

namespace Ixdenex.MiddleWare.Shared.NetUtils
{
    public class HostSwitcher
    {
        /// <summary>
        /// 可用主机列表
        /// </summary>
        private string[] hosts;

        /// <summary>
        /// Guards the check-and-advance in SwitchHost, so concurrent failures on the same host move
        /// the position only once.
        /// </summary>
        private object locker;

        /// <summary>
        /// 主机切册位置
        /// </summary>
        private volatile int currentPos;

        public HostSwitcher(string[] hosts)
        {
            // Null and empty arrays are both rejected, so index 0, where currentPos starts, is
            // valid.
            if (hosts == null)
                throw new ArgumentOutOfRangeException("省份列表为空");

            if (hosts.Length <= 0)
                throw new ArgumentOutOfRangeException("省份列表为空");

            this.hosts = hosts;
            this.locker = new object();
        }

        /// <summary>
        /// 可用主机数量
        /// </summary>
        public int Count { get { return hosts.Length; } }

        /// <summary>
        /// 尝试切换未被占用的主机，如果没有将返回false
        /// </summary>
        /// <param name="ex">当前异常，用以判断是否需要切换</param>
        /// <param name="failureHostIndex">出现异常的主机</param>
        /// <returns></returns>
        public bool SwitchHost(Exception ex, int failureHostIndex)
        {
            // With a single host there is nowhere to switch, so callers get false.
            if (hosts.Length == 1)
                return false;

            if (!IsNetworkError(ex))
                return false;

            lock (locker)
            {
                // Another caller already moved off the failed host, so true is returned without
                // advancing again.
                if (currentPos != failureHostIndex)
                    return true;

                var pos = failureHostIndex + 1;  // 从下一个主机开始尝试链接
                while (true)
                {
                    // Example: with 3 hosts and a failure on index 2, pos becomes 3 and wraps to
                    // 0.
                    if (pos >= hosts.Length)
                    {
                        // 已到达最后一个节点
                        pos = 0;
                    }

                    currentPos = pos;
                    return true;
                }
            }
        }

        private bool IsNetworkError(Exception ex)
        {
            // Cancellations and timeouts count, as do inner socket errors AccessDenied or
            // ConnectionRefused; anything else returns false, so SwitchHost keeps the host.
            if (ex is OperationCanceledException)
                return true;

            SocketException socketException = ex.InnerException as SocketException;
            if (socketException != null)
            {
                if (socketException.SocketErrorCode == SocketError.AccessDenied)
                    return true;

                if (socketException.SocketErrorCode == SocketError.ConnectionRefused)
                    return true;
            }

            if (ex is TimeoutException)
                return true;

            return false;
        }

        /// <summary>
        /// 获取当前主机地址和相对应的下标
        /// </summary>
        /// <param name="hostIndex">当前主机相对应的下标</param>
        /// <returns></returns>
        public string GetHost(out int hostIndex)
        {
            // currentPos is read once, so the returned index matches the returned host even if
            // another thread switches meanwhile.
            hostIndex = currentPos;
            return hosts[hostIndex];
        }
    }
}
