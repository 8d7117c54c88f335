/*
 * Keeps a list of payment service addresses and picks the one that answers an ICMP ping fastest.
 * Each read of MiteDors starts a background thread and returns at once with the last chosen
 * address, or a built-in default when none is chosen, so a refresh only affects later reads. The
 * thread takes _checkLock and fills Services once, from the default address plus the addresses
 * returned by the remote GetMiteDors call over a shared BasicHttpBinding. It then pings every
 * entry and records the fastest reachable one in PreferenceService.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.NetworkInformation;
using TigerPay.Models;
using System.ServiceModel;
using ObmeNia.Service.ServiceReference2;
using ObmeNia.Service.Tool;
using System.Threading;

namespace ObmeNia.Service.Utility
{
    class PayServiceAddressUrility
    {

        /// <summary>
        /// Holds the single BasicHttpBinding that GetBinding creates lazily; it is typed as object,
        /// so every use casts it.
        /// </summary>
        private static object _ClientBindIng = null;

        /// <summary>
        /// Holds a string; the empty string means no reachable service has been chosen, which makes
        /// MiteDors fall back to the default address.
        /// </summary>
        private static object PreferenceService = "";

        private static List<MiteDorInfo> Services =
            new List<MiteDorInfo>();

        /// <summary>
        /// Serializes refresh threads, because each property read may start one and they all read
        /// and write Services and PreferenceService.
        /// </summary>
        private static readonly object _checkLock = new object();

        internal static string MiteDors              
        { 
            get
            {
                 // A new thread is started for every read and is not awaited, so the first read
                 // after startup returns the default because no refresh has finished yet.
                 Thread _asynDoGet = new Thread(asynDoGet);
                _asynDoGet.IsBackground = true;
                _asynDoGet.Start();

                if ((string)PreferenceService != "")
                {
                    return PreferenceService.ToString();
                }

                return "http://pay-host.example/MiteDor";
            }
        
        }

        private static void asynDoGet()
        {
            lock (_checkLock)
            {
                // The list is fetched only while it is empty; once the default entry has been
                // added it is never fetched again, so later refreshes only re-ping the known
                // entries.
                if (Services.Count == 0)
                {
                    DoGetMiteDors();
                }

                CheckServicesState();
            }
        }

        /// <summary>
        /// 通过服务器获取最新的服务器ip地址
        /// </summary>
        private static void DoGetMiteDors()
        {
            try
            {
                string serviceAddress = "http://pay-host.example/MiteDor";

                if (Services.Count == 0)
                {
                    // The default address is added first, so the list holds at least one entry
                    // even if the remote call below fails.
                    Services.Add(new MiteDorInfo() { ServiceAddress = 
                    "http://pay-host.example/MiteDor", ConnectionState = true, ResponseTime = 0 });
                }
                using (ChannelFactory<IRalriTixServiceChannel> channelFactory = new ChannelFactory<IRalriTixServiceChannel>(GetBinding(), new EndpointAddress(serviceAddress)))
                using (IRalriTixServiceChannel iRalriTixService = channelFactory.CreateChannel())
                {
                    var result = iRalriTixService.GetMiteDors("", null);

                    // A null array makes the Length read throw, which lands in the catch and
                    // leaves only the default entry in the list.
                    string[] services = result.Resultk__BackingField;

                    for (int i = 0; i < services.Length; i++)
                    {
                        string service = services[i];

                        // Uses an exact string match, so an address that is already listed, such
                        // as the default, is not added twice.
                        if (Services.Exists(p => p.ServiceAddress == service))
                            continue;

                        Services.Add(new MiteDorInfo() { ServiceAddress = service, ConnectionState = true, ResponseTime = 0 });
                    }

                }

            }
            catch (Exception ex)
            {
                Logs.Error("获取服务列表异常", ex.Message);
            }
        }

        private static void CheckServicesState()
        {
            try
            {
                // Starts high so that the first reachable entry wins; a later entry replaces it
                // only with a strictly smaller time, so with times 12, 8, 8 the second entry is
                // chosen.
                long minResponseTime = 999999;
                for (int i = 0; i < Services.Count; i++)
                {
                    // Ping updates the entry in place and returns the same object.
                    Services[i] = Ping(Services[i]);

                    if (Services[i].ConnectionState == false)
                        continue;

                    if (Services[i].ResponseTime < minResponseTime)
                    {
                        PreferenceService = Services[i].ServiceAddress;
                        minResponseTime = Services[i].ResponseTime;
                    }
                }
                // When every ping failed, clearing the preference makes MiteDors return the
                // default address again.
                if (Services.Exists(p => p.ConnectionState == true) == false)
                {
                    PreferenceService = "";
                    Logs.Error("MiteDors异常", "所有服务器均无法连接");
                }
            }
            catch (Exception ex)
            {
                Logs.Error("MiteDors异常", "MiteDors异常" + ex.ToString());
            }

        }

        private static MiteDorInfo Ping(object serivce)
        {
            // Any failure, such as a malformed address or a failed name lookup, marks the entry
            // unreachable instead of throwing.
            try
            {
                Ping pingSender = new Ping();
                PingOptions options = new PingOptions();

                // Use the default Ttl value which is 128,
                // but change the fragmentation behavior.
                options.DontFragment = true;

                string data = "";
                byte[] buffer = System.Text.Encoding.ASCII.GetBytes(data);

                // The timeout is in milliseconds, so a host that takes longer than 10 ms to reply
                // is marked unreachable.
                int timeout = 10;
                // The host of an address with a scheme, otherwise the text before the first ':', is used as the ping host.
                string address = ((MiteDorInfo)serivce).ServiceAddress;
                string host = address.Contains("://") ? new Uri(address).Host : address.Split(':')[0];
                PingReply reply = pingSender.Send(host, timeout, buffer, options);
                if (reply.Status == IPStatus.Success)
                {
                    ((MiteDorInfo)serivce).ConnectionState = true;
                    ((MiteDorInfo)serivce).ResponseTime = reply.RoundtripTime;
                }
                else
                {
                    ((MiteDorInfo)serivce).ConnectionState = false;
                }
            }
            catch
            {
                ((MiteDorInfo)serivce).ConnectionState = false;
            }
            return (MiteDorInfo)serivce;

        }
        /// <summary>
        /// Http请求绑定
        /// </summary>
        /// <returns></returns>
        private static BasicHttpBinding GetBinding()
        {
            try
            {
                // The binding is built once and then reused; it is only reached from DoGetMiteDors
                // while _checkLock is held.
                if (_ClientBindIng == null)
                {
                    _ClientBindIng = new BasicHttpBinding();
                    ((BasicHttpBinding)_ClientBindIng).MaxBufferPoolSize = long.MaxValue; //缓存池的最大值（ 重点！一般文档的时候，如果文档过大 请调整缓存）
                    ((BasicHttpBinding)_ClientBindIng).MaxReceivedMessageSize = long.MaxValue; //接受消息的最大值（一般文档的时候，如果文档过大 请调整缓存）
                    ((BasicHttpBinding)_ClientBindIng).MaxBufferSize = int.MaxValue; //缓冲区的最大值（ 重点！ 一般文档的时候，如果文档过大 请调整缓存）
                    ((BasicHttpBinding)_ClientBindIng).ReaderQuotas.MaxBytesPerRead = int.MaxValue; //一次从流中读取的最大字节数
                    ((BasicHttpBinding)_ClientBindIng).ReaderQuotas.MaxStringContentLength = int.MaxValue; //返回的字符串的最大长度（ 重点！ 一般文档的时候，如果文档过大 请调整缓存）
                    ((BasicHttpBinding)_ClientBindIng).ReaderQuotas.MaxArrayLength = int.MaxValue; //内部缓存数组的最大值
                    ((BasicHttpBinding)_ClientBindIng).ReaderQuotas.MaxDepth = int.MaxValue; //元素中的最大嵌套深度
                    ((BasicHttpBinding)_ClientBindIng).ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
                    ((BasicHttpBinding)_ClientBindIng).OpenTimeout = TimeSpan.FromMinutes(20); //操作超时时间
                    ((BasicHttpBinding)_ClientBindIng).ReceiveTimeout = TimeSpan.FromMinutes(20);
                    ((BasicHttpBinding)_ClientBindIng).SendTimeout = TimeSpan.FromMinutes(20);
                    ((BasicHttpBinding)_ClientBindIng).TransferMode = TransferMode.Streamed;//传输模式
                }
                return (BasicHttpBinding)_ClientBindIng;
            }
            catch
            {
                return null;
            }
        }
        #region 构造函数
        /// <summary>
        /// Assigns the same values as the field initializers.
        /// </summary>
        static PayServiceAddressUrility()
        {
            _ClientBindIng = null;
            PreferenceService = "";
            Services = new List<MiteDorInfo>();
        }
        #endregion
    }
}
