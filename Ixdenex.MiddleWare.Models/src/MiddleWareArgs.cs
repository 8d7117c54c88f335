/*
 * Mutable settings bag, marked [Serializable], covering listen addresses and port, the licensed
 * product, database connection values, service-watchdog, date-sync, restart, logging and
 * port-permission options, and then a long run of business switches and counters. Every member
 * except ProductType is an auto-property with no validation, so anything left unassigned keeps its
 * default: null strings, false flags, zero numbers and a null ColudPayOpenTime. ProductType is
 * computed from Product on each read and returns default(ProductType) when Product is null instead
 * of throwing.
 */
using System;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Models
{
    [Serializable]
    public partial class MiddleWareArgs
    {
        /// <summary>
        /// 云平台实时受理端口
        /// </summary>
        public int Port { get; set; }
        /// <summary>
        /// 本地监听地址
        /// </summary>
        public string LocalAddress { get; set; }
        /// <summary>
        /// 外网地址
        /// </summary>
        public string InternetAddress { get; set; }
        /// <summary>
        /// 本地授权产品
        /// </summary>
        public ProductInfo Product { get; set; }
        //--------------------------------------系统相关的配置段
        /// <summary>
        /// 数据库服务器地址
        /// </summary>
        public string DatabaseServer { get; set; }
        /// <summary>
        /// 是否启用云平台功能
        /// </summary>
        public bool UseCloudPay { get; set; }
        /// <summary>
        /// 云平台在线开通标志
        /// </summary>
        public DateTime? ColudPayOpenTime { get; set; }
        /// <summary>
        /// 数据库用户名
        /// </summary>
        public string DatabaseUID { get; set; }
        /// <summary>
        /// 数据库密码
        /// </summary>
        public string DatabasePWD { get; set; }
        //--------------------------------------COM守护线程配置段
        /// <summary>
        /// 是否自动监听心跳服务
        /// </summary>
        public bool CheckServiceState { get; set; }
        /// <summary>
        /// 检查时间间隔(控制监听周期)
        /// </summary>
        public int CheckServiceTime { get; set; }
        /// <summary>
        /// 检查次数
        /// </summary>
        public int CheckServiceNumber { get; set; }
        /// <summary>
        /// 是否守护心跳服务运行状态
        /// </summary>
        public bool CheckServiceRunState { get; set; }
        /// <summary>
        /// 间隔时间（X时间1Y次检查不周期，是否自动重启）
        /// </summary>
        public int CheckServiceRunTime { get; set; }
        //--------------------------------------日期同步监听模块
        /// <summary>
        /// 是否启用评估日期快照同步
        /// </summary>
        public bool SyncDateTime { get; set; }
        /// <summary>
        /// 正常启动不评估日期，当次启动使用备用日期（保证数据是本公司的最近数据）
        /// 默认是正常启动，不启用使用备用方案
        /// </summary>
        public bool MinRun { get; set; }
        /// <summary>
        /// 防止切换到老系统数据的校验码
        /// </summary>
        public string LockCode { get; set; }
        /// <summary>
        /// 开启自动重启CPU
        /// </summary>
        public bool AutoReStartSystem { get; set; }
        /// <summary>
        /// CPU重启时间
        /// </summary>
        public int AutoReStartSystemTime { get; set; }
        //--------------------------------------通讯日志
        /// <summary>
        /// 携程小盒子日志开关
        /// </summary>
        public bool WritePayLog { get; set; }
        /// <summary>
        /// 数据库通讯TLS1.2协议
        /// </summary>
        public bool HttpsTls { get; set; }
        /// <summary>
        /// 网络环境
        /// 0基础优化
        /// 1速度最好
        /// 2谨慎优化
        /// -1禁用优化
        /// </summary>
        public int netwok_speed { get; set; }
        /// <summary>
        /// 停用价格取价服务
        /// </summary>
        public bool item_image_edit { get; set; }
        /// <summary>
        /// 停用ip黑罚
        /// </summary>
        public bool check_database_ip_black { get; set; }
        /// <summary>
        /// 单台间隔时间，单位小时
        /// </summary>
        public int check_database_ip_time { get; set; }
        /// <summary>
        /// 当前设备最大通讯次数
        /// </summary>
        public int check_database_ip_number { get; set; }
        /// <summary>
        /// 数据库报文端口
        /// </summary>
        public string fake_database_ports { get; set; }
        /// <summary>
        /// 外设端口访问许可
        /// </summary>
        public string fake_desk_ports { get; set; }
        /// <summary>
        /// 线上线下评估过程是否启用
        /// </summary>
        public bool run_eshop_plugin { get; set; }
        /// <summary>
        /// 款台改价使用美图网络服务
        /// </summary>
        public bool balance_edit_price_service { get; set; }
        /// <summary>
        /// 款台改价端口
        /// </summary>
        public int balance_edit_price_service_port { get; set; }
        //--------------------------------------业务层(GlobalHelper)读写的配置项
        public string SqlDbName { get; set; }
        /// <summary>
        /// 本地授权产品的类型
        /// </summary>
        public ProductType ProductType { get { return Product == null ? default(ProductType) : Product.ProductType; } }
        /// <summary>
        /// Same type as Product but unrelated to it here: ProductType reads only Product, so
        /// setting PaySystem alone leaves ProductType at default(ProductType).
        /// </summary>
        public ProductInfo PaySystem { get; set; }
        public bool SliOpen { get; set; }
        /// <summary>
        /// No unit or minimum is enforced, so an unset value is 0 and a negative number is stored
        /// as given.
        /// </summary>
        public int LoadDataFrequency { get; set; }
        public int RetryTimes { get; set; }
        public bool PanclubOpen { get; set; }
        /// <summary>
        /// Stored as given with no bounds, so 0 or a negative count is accepted.
        /// </summary>
        public int ThreadCount { get; set; }
        public bool RecoveryCash { get; set; }
        public string MarketingSyncSystem { get; set; }
        public bool InnerTestCaseOpen { get; set; }
        public bool IpMacAuditOpen { get; set; }
        public bool SundryAccountOpenCharg { get; set; }
        public int CentralCacheSupplyingTime { get; set; }
        public bool MemberValidate { get; set; }
        /// <summary>
        /// A separate counter from RetryTimes; nothing here ties the two, so each must be set on
        /// its own.
        /// </summary>
        public int QueueRetryTimes { get; set; }
        /// <summary>
        /// MemberValidate, DealerValidate, PartnerValidate and CornerValidate are four independent
        /// switches, each false until assigned.
        /// </summary>
        public bool DealerValidate { get; set; }
        public bool PartnerValidate { get; set; }
        public bool CornerValidate { get; set; }
        public bool ForbidDishNegativeSales { get; set; }
        public int ArrearDay { get; set; }
        public int HeartbeatInterval { get; set; }
        public string WeChatPublicID { get; set; }
        public int AssetParValue { get; set; }
        /// <summary>
        /// Distinct from MarketingSyncSystem; both are free-form strings with no check that they
        /// name the same value or any known one.
        /// </summary>
        public string MarketingSystem { get; set; }
        /// <summary>
        /// Shares a prefix with RalriTix_IsOpen, but the two are independent and no rule links
        /// them.
        /// </summary>
        public string RalriTix_AssyNumber { get; set; }
        public bool RalriTix_IsOpen { get; set; }
        /// <summary>
        /// HospitalID is a string while HospSysID is an int; they are separate values with no
        /// conversion between them.
        /// </summary>
        public string HospitalID { get; set; }
        public int HospSysID { get; set; }
        /// <summary>
        /// Held as a plain string property like the others, so it is part of the object's state
        /// whenever the object is serialized.
        /// </summary>
        public string SuperPassword { get; set; }
        public int ThreadIntervalMillSecond { get; set; }
        /// <summary>
        /// This path and SubDirectoryPath are stored verbatim, with no trimming, normalization or
        /// existence check.
        /// </summary>
        public string ProductAssemblyPath { get; set; }
        public string SubDirectoryPath { get; set; }
        public string UserUnitID { get; set; }
        public string UserID { get; set; }
        public string TermID { get; set; }
        public string DatabaseVersion { get; set; }
        public bool TestMode { get; set; }
        /// <summary>
        /// There is no range check against any product list; any int, negatives included, is
        /// stored.
        /// </summary>
        public int ProductIndex { get; set; }
        public bool VIP { get; set; }
        /// <summary>
        /// A plain int with no documented set of values, unlike netwok_speed; any number is
        /// accepted and an unset value is 0.
        /// </summary>
        public int SignatureMode { get; set; }
        public bool IsAutoPrintDetailListRpt { get; set; }
        public bool IsAutoPrintPatchbill { get; set; }
        public bool IsAutoPrintExpress { get; set; }
        public bool IsAutoPrintGreenExpress { get; set; }
        public bool IsPreviewFormEnable { get; set; }
        public bool IsDisturbedModeEnabled { get; set; }
        /// <summary>
        /// IsTigerEpidemicCode and IsTigerEpidemicCode2 are separate flags, so setting one does not
        /// change the other.
        /// </summary>
        public bool IsTigerEpidemicCode { get; set; }
        public bool IsTigerEpidemicCode2 { get; set; }
        public bool IsRestrictHospitalCode { get; set; }
        public bool IsBloodBankIAutho { get; set; }
        public bool IsAutoPrintCheckReq { get; set; }
        /// <summary>
        /// IsAutoPrintCheckReq and IsAutoPrintReagLabel close a set of auto-print switches spread
        /// through this block. All of them are independent and false on a new instance.
        /// </summary>
        public bool IsAutoPrintReagLabel { get; set; }
    }
}
