/*
 * Builds BasicHttpBinding instances with every size and reader quota at its maximum and streamed
 * transfer, and runs a single delegate call over a fresh WCF channel. GetBasicHttpBinding returns
 * a new binding on each call with caller-chosen timeouts, while GetBinding lazily builds one
 * shared binding with fixed 20-minute timeouts and keeps it in a static field. Any binding can be
 * passed to the Execute overloads. Each overload creates a ChannelFactory and channel for the
 * address, hands the channel to the delegate, aborts it on communication-style failures, and then
 * tries to close it before the factory is disposed.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Ixdenex.MiddleWare.Business
{
    /// <summary>
    /// WCF实用类
    /// </summary>
    public static class WCFUtil
    {
        /// <summary>
        /// 获取basic绑定实例
        /// </summary>
        /// <param name="time">超时时间</param>
        public static System.ServiceModel.BasicHttpBinding GetBasicHttpBinding(int time)
        {
            // A new binding is allocated per call and not stored, so changes a caller makes to it
            // affect no one else.
            System.ServiceModel.BasicHttpBinding _ClientBindIng = new System.ServiceModel.BasicHttpBinding();
            _ClientBindIng.MaxBufferPoolSize = long.MaxValue;
            // Streamed transfer, set below, is what lets MaxReceivedMessageSize (long.MaxValue)
            // differ from MaxBufferSize (int.MaxValue); with buffered transfer WCF requires the
            // two to be equal.
            _ClientBindIng.MaxReceivedMessageSize = long.MaxValue;
            _ClientBindIng.MaxBufferSize = int.MaxValue;
            // Raising every reader quota keeps large arrays, long strings and deeply nested
            // payloads from being rejected during deserialization.
            _ClientBindIng.ReaderQuotas.MaxArrayLength = int.MaxValue;
            _ClientBindIng.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            _ClientBindIng.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            _ClientBindIng.ReaderQuotas.MaxDepth = int.MaxValue;
            _ClientBindIng.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            // time is in seconds and applies to opening, receiving and sending alike; for example
            // time = 30 gives a 30-second limit for each of the three.
            _ClientBindIng.OpenTimeout = TimeSpan.FromSeconds(time);
            _ClientBindIng.ReceiveTimeout = TimeSpan.FromSeconds(time);
            _ClientBindIng.SendTimeout = TimeSpan.FromSeconds(time);
            _ClientBindIng.TransferMode = TransferMode.Streamed;
            return _ClientBindIng;
        }

        /// <summary>
        /// Cache for GetBinding; it stays null until first use and is then handed unchanged to
        /// every later caller.
        /// </summary>
        private static System.ServiceModel.BasicHttpBinding _ClientBindIng;

        private static System.ServiceModel.BasicHttpBinding GetBinding()
        {
            try
            {
                // Only the first call builds the binding; later calls return the same shared
                // instance, including any changes a caller has made to it.
                if (_ClientBindIng == null)
                {
                    _ClientBindIng = new System.ServiceModel.BasicHttpBinding();
                    _ClientBindIng.MaxBufferPoolSize = long.MaxValue;
                    _ClientBindIng.MaxReceivedMessageSize = long.MaxValue;
                    _ClientBindIng.MaxBufferSize = int.MaxValue;
                    _ClientBindIng.ReaderQuotas.MaxArrayLength = int.MaxValue;
                    _ClientBindIng.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
                    _ClientBindIng.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                    _ClientBindIng.ReaderQuotas.MaxDepth = int.MaxValue;
                    _ClientBindIng.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
                    _ClientBindIng.OpenTimeout = TimeSpan.FromMinutes(20); //打开超时20分钟
                    _ClientBindIng.ReceiveTimeout = TimeSpan.FromMinutes(20); //接收超时20分钟
                    _ClientBindIng.SendTimeout = TimeSpan.FromMinutes(20);   //发送超时20分钟
                    _ClientBindIng.TransferMode = TransferMode.Streamed;
                }
                return _ClientBindIng;
            }
            catch (Exception)
            {
                // Any exception while building the binding is swallowed, so the caller receives
                // null rather than an exception.
                return null;
            }
        }

        /// <summary>
        /// 用新式构造的channelfactory加载的服务。默认在初次⾼高并发调⽤用时load会慢
        /// </summary>
        /// <typeparam name="T">服务类型T</typeparam>
        /// <param name="binding">绑定(任意)</param>
        /// <param name="addr">服务地址/假如本地用这个IsLocalSys.GetLocalIPURI()取ip/Tiger.TOBPService.Client/parm.xml</param>
        /// <param name="execution">执行委托string t=function(客户端对象clientProxy)</param>
        public static void Execute<T>(Binding binding, EndpointAddress addr, Action<T> execution) where T : ICommunicationObject
        {
            // The factory is created per call and disposed when the using block ends, after the
            // finally block has tried to close the channel.
            using (ChannelFactory<T> chanFactory = new ChannelFactory<T>(binding, addr))
            {
                T proxy = chanFactory.CreateChannel();
                try
                {
                    // The channel passed to the delegate is closed right after the delegate
                    // returns or throws.
                    execution(proxy);
                }
                catch (FaultException exc)
                {
                    // FaultException derives from CommunicationException, so this clause must come
                    // before the next one or the compiler rejects it as unreachable.
                    try
                    {
                        // Abort drops the channel without the close handshake; its own errors are
                        // ignored so the original exception is the one that propagates.
                        proxy.Abort();
                    }
                    catch
                    {
                    }
                    // A bare throw rethrows the caught exception with its stack trace intact.
                    throw;
                }
                catch (CommunicationException exc)
                {
                    try
                    {
                        proxy.Abort();
                    }
                    catch
                    {
                    }
                    throw;
                }
                catch (TimeoutException exc)
                {
                    try
                    {
                        proxy.Abort();
                    }
                    catch
                    {
                    }
                    throw;
                }
                finally
                {
                    try
                    {
                        // Runs on success and on failure; exceptions other than the three caught
                        // types skip Abort but still reach this Close, and any error from Close is
                        // swallowed so it cannot replace a result or the exception being rethrown.
                        proxy.Close();
                    }
                    catch
                    { }
                }
            }

        }
        /// <summary>
        /// 用新式构造的channelfactory加载的服务。默认在初次⾼高并发调⽤用时load会慢
        /// </summary>
        /// <typeparam name="T">服务类型T</typeparam>
        /// <typeparam name="TResult">返回值类型</typeparam>
        /// <param name="binding">绑定(任意)</param>
        /// <param name="addr">服务地址/假如本地用这个IsLocalSys.GetLocalIPURI()取ip/Tiger.TOBPService.Client/parm.xml</param>
        /// <param name="execution">执行委托function(客户端对象clientProxy)</param>

        public static TResult Execute<T, TResult>(System.ServiceModel.Channels.Binding binding, EndpointAddress addr, Func<T, TResult> execution) where T : ICommunicationObject
        {
            using (ChannelFactory<T> chanFactory = new ChannelFactory<T>(binding, addr))
            {
                T proxy = chanFactory.CreateChannel();
                try
                {
                    // Same flow as the Action overload; the delegate's value is returned only
                    // after the finally block has tried to close the channel.
                    return execution(proxy);
                }
                catch (FaultException exc)
                {
                    try
                    {
                        proxy.Abort();
                    }
                    catch
                    {
                    }
                    throw;
                }
                catch (CommunicationException exc)
                {
                    try
                    {
                        proxy.Abort();
                    }
                    catch
                    {
                    }
                    throw;
                }
                catch (TimeoutException exc)
                {
                    try
                    {
                        proxy.Abort();
                    }
                    catch
                    {
                    }
                    throw;
                }
                finally
                {
                    try
                    {
                        proxy.Close();
                    }
                    catch
                    { }
                }
            }
        }
    }
}
