using System;
using System.ComponentModel.DataAnnotations;
using Ixdenex.eShopCore.CommModels.Enums;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 订单配送实体
    /// </summary>
    public class OrderDelivery : ISyncEntity<string>
    {
        /// <summary>
        /// 租户Id
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 配送编号
        /// </summary>
        public string DeliveryNo { get; set; } = string.Empty;

        /// <summary>
        /// 订单号
        /// </summary>
        [Display(Name = "订单号")]
        public string OrderNo { get; set; } = string.Empty;

        /// <summary>
        /// 门店码
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;

        /// <summary>
        /// 客户名称
        /// </summary>
        public string CusName { get; set; }

        /// <summary>
        /// vip卡号
        /// </summary>
        public string VipCardId { get; set; }

        /// <summary>
        /// 地址Id
        /// </summary>
        public string AddressId { get; set; }

        /// <summary>
        /// 配送方式
        /// </summary>
        public ShipMethod ShipMethod { get; set; }

        /// <summary>
        /// 应收金额
        /// </summary>
        [Display(Name = "应收金额")]
        public decimal ReceivableAmount { get; set; }

        /// <summary>
        /// 实收金额
        /// </summary>
        public decimal ReceivedAmount { get; set; }

        /// <summary>
        /// 作业开始时间
        /// </summary>
        public DateTime BeginTime { get; set; }

        /// <summary>
        /// 作业完成时间
        /// </summary>
        public DateTime? ConfirmTime { get; set; }

        /// <summary>
        /// 作业状态
        /// </summary>
        public OrderDeliveryState Status { get; set; }

        /// <summary>
        /// 拒绝原因
        /// </summary>
        public string RejectReason { get; set; }

        /// <summary>
        /// 送货人
        /// </summary>
        [Display(Name = "送货人")]
        public string DeliveryMan { get; set; }

        /// <summary>
        /// 送货人电话
        /// </summary>
        [Display(Name = "送货人电话")]
        public string DistributorPhoneNo { get; set; }

        /// <summary>
        /// 快递公司类型
        /// </summary>
        public ExpressCompanyType? ExpressCompany { get; set; }

        /// <summary>
        /// 物流信息
        /// </summary>
        public string ExpressNo { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 修改時間
        /// </summary>
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string CreatorId { get; set; } = string.Empty;

        /// <summary>
        /// 修改人
        /// </summary>
        public string ModifierId { get; set; } = string.Empty;


        /// <summary>
        /// 订单配送状态
        /// </summary>
        public OrderThirdState? OrderThirdState { get; set; }


        /// <summary>
        /// 司机工号
        /// </summary>
        public string DriverJobnum { get; set; }

        /// <summary>
        /// 司机照片
        /// </summary>
        public string DriverPhoto { get; set; }

        /// <summary>
        /// 司机最后一次的坐标
        /// </summary>
        public string DriverLastCoordinate { get; set; }


        /// <summary>
        /// The sync key is DeliveryNo, so it must be unique within a tenant.
        /// </summary>
        public string GetKey()
        {
            return DeliveryNo;
        }

        public string GetTenantId()
        {
            return TenantId;
        }

        public DateTime GetUpdateTime()
        {
            // Status or driver changes propagate through sync only if ModifyTime is updated with
            // them.
            return ModifyTime;
        }

        public string GetVersion()
        {
            // Schema version "2", distinct from the version "1" delivery detail rows.
            return "2";
        }
    }
}
