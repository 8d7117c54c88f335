/*
 * Starts and stops a background agent held by the AgenHelper singleton, using connection addresses
 * stored as system options. Start first builds an app_address from the "app_address" and
 * "notice_server_address" options, then reads the product serial number from the database. It
 * initializes and starts the agent only when both are available. GetAppAddressInfo turns each
 * option string into a host and port through LinkAddressHelper, and Stop passes the call on to the
 * same singleton.
 */
using System;
using System.Linq;
using ObmeNia.Service;
using System.ServiceModel;
using Ixdenex.MiddleWare.Business;
using Ixdenex.Global;
using Tiger.Utility.Product;
using Ixdenex.MiddleWare.Service.BLL.Communication;

namespace Ixdenex.MiddleWare.Service.BLL
{
    public class CommunicationProxy
    {
        /// <summary>
        /// The address is read before the serial number, so any default addresses written back by
        /// GetAppAddressInfo are stored even when the serial turns out to be missing and Start
        /// returns without doing anything.
        /// </summary>
        public static void Start()
        {
            app_address app_address = GetAppAddressInfo();

            string serialNo = ProductUtility.GetProductSerialNo(GlobalHelper._Global.GetDBHelper(), GlobalHelper._Global._MiddleWareArgs.Product.ProductType);

            if (String.IsNullOrEmpty(serialNo))
            {
                return;
            }

            if (app_address == null)
            {
                return;
            }

            // Initialize returns the helper itself, so Start is called on the instance that now
            // holds the address and serial number.
            AgenHelper.Instance.Initialize(app_address, serialNo).Start();
        }

        /// <summary>
        /// Any exception thrown by the agent's Stop is discarded, so callers never see a failure
        /// from here.
        /// </summary>
        public static void Stop()
        {
            try
            {
                AgenHelper.Instance.Stop();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns null when either option is empty, when either string fails to parse, or when any
        /// exception is thrown along the way.
        /// </summary>
        private static app_address GetAppAddressInfo()
        {
            app_address app_address = null;
            try
            {
                // 获取连接串协助地址
                string network_address = Convert.ToString(GlobalHelper._Global.GetSysOptionValue("app_address", ""));

                // 获取通告服务地址
                string notice_address = Convert.ToString(GlobalHelper._Global.GetSysOptionValue("notice_server_address", ""));

                if (string.IsNullOrEmpty(network_address))
                {
                    return null;
                }

                if (string.IsNullOrEmpty(notice_address))
                {
                    return null;
                }

                if (!network_address.Contains(@"tcp://"))
                {
                    network_address = @"Torlevik@127.0.0.1:18080";
                    notice_address = @"127.0.0.1:8099";
                    GlobalHelper._Global.SetSysOptionValue("app_address", network_address);
                    GlobalHelper._Global.SetSysOptionValue("notice_server_address", notice_address);
                }

                LinkAddrss linkAddrss;
                if (!LinkAddressHelper.ParseLinkAddress(network_address, out linkAddrss))
                {
                    return null;
                }

                LinkAddrss notice_linkAddrss;
                if (!LinkAddressHelper.ParseLinkAddress(notice_address, out notice_linkAddrss))
                {
                    return null;
                }

                // Only the agent and notice fields are filled. serial_no, server_host, server_port
                // and oper_date keep their default values.
                app_address = new app_address();

                app_address.agent_host = linkAddrss.Url;
                app_address.agent_port = linkAddrss.Port;

                app_address.notice_host = notice_linkAddrss.Url;
                app_address.notice_port = notice_linkAddrss.Port;
            }
            catch
            {
                app_address = null;
            }

            return app_address;
        }
    }
}
