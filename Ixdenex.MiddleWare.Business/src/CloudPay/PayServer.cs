using System;

namespace Ixdenex.MiddleWare.Business.CloudPay
{
    /// <summary>
    /// 服务器信息
    /// </summary>
    public class PayServerData
    {
        /// <summary>
        /// 服务器版本
        /// </summary>
        public int server_version { get; set; }
        /// <summary>
        /// 服务器调度版本
        /// </summary>
        public int maintenance_plan_version { get; set; }
        /// <summary>
        /// 服务器列表
        /// </summary>
        public PayServer[] pay_servers { get; set; }
        /// <summary>
        /// Overseas servers are held apart from the home list in pay_servers, so a caller picks one
        /// list or the other rather than merging them.
        /// </summary>
        public PayServer[] overseas_pay_servers { get; set; }
        /// <summary>
        /// 服务器调度信息
        /// </summary>
        public MaintaincePlan[] maintenance_plans { get; set; }
        /// <summary>
        /// Maintenance windows for the overseas servers, kept apart from maintenance_plans in the
        /// same way as the two server lists.
        /// </summary>
        public MaintaincePlan[] overseas_maintenance_plans { get; set; }
        /// <summary>
        /// Region entries that the area_id strings on each PayServer refer to.
        /// </summary>
        public ServerAreaInfo[] server_areas { get; set; }
    }
    /// <summary>
    /// 服务器测试最终结果
    /// </summary>
    public class SpeedTestResult
    {
        /// <summary>
        /// 服务器Id
        /// </summary>
        public int serverId { get; set; }
        /// <summary>
        /// 所有测试服务器平均速度（单位：bit/s）
        /// </summary>
        public int avgSpeed { get; set; }
        /// <summary>
        /// 错误次数
        /// </summary>
        public int errTimes { get; set; }
    }
    /// <summary>
    /// 支付服务器信息
    /// </summary>
    public class PayServer
    {
        /// <summary>
        /// 服务器Id
        /// </summary>
        public int server_id { get; set; }
        /// <summary>
        /// 服务器IP地址
        /// </summary>
        public string ip_address { get; set; }
        /// <summary>
        /// 服务器编号
        /// </summary>
        public string server_code { get; set; }
        /// <summary>
        /// 域名地址
        /// </summary>
        public string domain_address { get; set; }
        /// <summary>
        /// 服务器所在大区地域Id
        /// </summary>
        public string area_id { get; set; }
        /// <summary>
        /// 是否处于维护状态
        /// </summary>
        public bool MaintainceFlag { get; set; }
        /// <summary>
        /// 此服务器测试速度
        /// </summary>
        public SpeedTestResult SpeedTest { get; set; }
        /// <summary>
        /// 是否走HTTP
        /// </summary>
        public bool UseHttp { get; set; }
        /// <summary>
        /// 域名 (从Domain_Address分割得到)
        /// </summary>
        public string Domain { get; set; }
        /// <summary>
        /// 端口 (从Domain_Address分割得到)
        /// </summary>
        public int Port { get; set; }
    }
    /// <summary>
    /// 服务器调度信息
    /// </summary>
    public class MaintaincePlan
    {
        /// <summary>
        /// Matches PayServer.server_id, so one server may have several windows here; a window
        /// carries no list of its own and is found only by this id.
        /// </summary>
        public int server_id { get; set; }
        /// <summary>
        /// DateTime values carry no zone rule here, so start and end must be compared against a
        /// clock read the same way the server writes them.
        /// </summary>
        public DateTime start_time { get; set; }
        /// <summary>
        /// End of the window; nothing in this type checks that it falls after start_time.
        /// </summary>
        public DateTime end_time { get; set; }
    }
    /// <summary>
    /// 交易号解析结果
    /// </summary>
    public struct TradeNoParseResult
    {
        /// <summary>
        /// 是否解析成功
        /// </summary>
        public bool Succed { get; set; }
        /// <summary>
        /// 原始渠道短ID
        /// </summary>
        public string ChannelShortId { get; set; }
        /// <summary>
        /// 条码短ID
        /// </summary>
        public string BarcodeShortId { get; set; }
        /// <summary>
        /// 联动交易号
        /// </summary>
        public string PlatformTradeNo { get; set; }
        /// <summary>
        /// 商户编号
        /// </summary>
        public string MerId { get; set; }
        /// <summary>
        /// 支付服务器ID
        /// </summary>
        public int ServerId { get; set; }
    }
}
