using System;

namespace Ixdenex.MiddleWare.Business.CloudPay
{
    /// <summary>
    /// 查询功能描述接口应答
    /// </summary>
    public class CloudPayFeaturesDescription
    {

        /// <summary>
        /// pos机是否支持刷脸付，0：不支持；1：支持
        /// </summary>
        public bool EnableFacePay { get; set; }

        /// <summary>
        /// 是否开启分布式版本，0：关闭；1：开启 仅支持私有化
        /// </summary>
        public bool EnableDistributedVersion { get; set; }

        /// <summary>
        /// 是否支持安卓设备连接，1；支持，0；不支持  (POS机类型是1触屏的安卓收银机，2触屏的自助收银机 且打印机类型是1网络打印机) 
        /// </summary>
        public bool EnableAndroidDevices { get; set; }


        /// <summary>
        /// 首次连接中台强制使用云收银
        /// </summary>
        public bool ForceCloudPayForNewCustomer { get; set; }


        /// <summary>
        /// Read alongside ExtraCloudPayArgs.DisableFallback, which turns on the seven-day limit for
        /// local pay.
        /// </summary>
        public bool DisableFallback { get; set; }


        /// <summary>
        /// Kept as a string, so any version comparison must parse it rather than compare text.
        /// </summary>
        public string MinimumMiddlewareVer { get; set; }


        public DateTime DownloadTime { get; set; }


        /// <summary>
        /// May be empty or null when no regions are sent.
        /// </summary>
        public ServerAreaInfo[] ServerAreas { get; set; }

        // The server's answers the window's cloud pay screen (FrmCloudPayConfig) checks before a
        // transform: which calls it serves, and the lowest window version it takes.

        /// <summary>
        /// 是否支持支付查询
        /// </summary>
        public bool SupportPayQuery { get; set; }

        /// <summary>
        /// 是否支持退款
        /// </summary>
        public bool SupportRefund { get; set; }

        /// <summary>
        /// 是否支持退款查询
        /// </summary>
        public bool SupportRefundQuery { get; set; }

        /// <summary>
        /// 接口版本号; a text that does not parse as a Version skips the window's version check.
        /// </summary>
        public string apiVersion { get; set; }
    }


    public class ServerAreaInfo
    {

        /// <summary>
        /// 服务器地区编号
        /// </summary>
        public string area_id { get; set; }

        /// <summary>
        ///  服务器地区名称
        /// </summary>
        public string area_name { get; set; }

        /// <summary>
        ///  描述
        /// </summary>
        public string remark { get; set; }

        /// <summary>
        /// Renders as "id:name", e.g. area_id "01" and area_name "East" give "01:East".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}:{1}", area_id, area_name);
        }
    }

    /// <summary>
    /// Flags are strings: is_need_upgrade holds "Y" or "N", not a bool.
    /// </summary>
    public class PosVersion
    {

        /// <summary>
        /// POS机号
        /// </summary>
        public string pos_no { get; set; }

        /// <summary>
        /// POS机型 1触屏的安卓收银机  2触屏的自助收银机 3硬件收银机
        /// </summary>
        public string pos_version { get; set; }

        /// <summary>
        ///  是否需要升级 Y是 N否
        /// </summary>
        public string is_need_upgrade { get; set; }

        /// <summary>
        ///  机器类型备注
        /// </summary>
        public string memo { get; set; }
    }
}
