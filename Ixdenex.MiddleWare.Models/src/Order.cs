using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// 线下业务订单   
    /// 对应数据库表oc_mw_wx_offline_order        
    /// </summary>
    public class Order  
    {
        /// <summary>
        /// Order and VerificationOrderResult carry no DataContract or JsonProperty attributes.
        /// Their public property names, spelling included, are therefore the wire names under both
        /// Newtonsoft.Json and DataContractSerializer when sent inside WxdhxRet. Renaming a
        /// property changes the payload that callers read.
        /// </summary>
        public string TenantId { get; set; }

        /// <summary>
        /// 单据GroupId
        /// </summary>		
        public string GroupId { get; set; }

        /// <summary>
        /// Kept as a string rather than a number, so leading zeros and non-digit characters
        /// survive. Compare it as text, and expect null when an order has not yet been given a
        /// number.
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// 下单人微信标识
        /// </summary>		
        public string OpenId { get; set; }

        /// <summary>
        /// 下单人用户ID
        /// </summary>		
        public string UserId { get; set; }

        /// <summary>
        /// 门店编号
        /// </summary>		
        public string ShopNo { get; set; }

        /// <summary>
        /// 仓库
        /// </summary>		
        public string WarehouseNo { get; set; }

        /// <summary>
        /// 支付方式（对应枚举表order_pay_type）
        /// </summary>		
        public PaymentType PaymentType { get; set; }

        /// <summary>
        /// 配送方式（对应枚举表order_ship_method）
        /// </summary>		
        public ShipMethod ShipMethod { get; set; }

        /// <summary>
        /// 商品合计金额
        /// </summary>		
        public decimal ItemAmount { get; set; }

        /// <summary>
        /// 商品促销优惠金额
        /// </summary>		
        public decimal ItemDiscount { get; set; }

        /// <summary>
        /// 运费

        /// </summary>		
        public decimal ShippingCharge { get; set; }

        /// <summary>
        /// 物流优惠金额
        /// </summary>		
        public decimal ShippingDiscount { get; set; }

        /// <summary>
        /// 单据金额
        /// </summary>		
        public decimal TotalAmount { get; set; }

        /// <summary>
        /// 是否享受会员优惠
        /// </summary>		
        public bool VipFlag { get; set; }

        /// <summary>
        /// 是否拆单
        /// </summary>		
        public bool MultipayFlag { get; set; }

        /// <summary>
        /// 付款标记
        /// </summary>		
        public bool PaidFlag { get; set; }

        /// <summary>
        /// 已付金额
        /// </summary>		
        public decimal PaidAmount { get; set; }

        /// <summary>
        /// 退货标记
        /// </summary>		
        public bool ReturnProcess { get; set; }

        /// <summary>
        /// 退货金额
        /// </summary>		
        public decimal ReturnAmount { get; set; }

        /// <summary>
        /// 退货标志


        /// </summary>		
        public bool ReturnFlag { get; set; }

        /// <summary>
        /// 单据状态：0.新建 1.处理中 2.完成（对应枚举表order_process_state）
        /// </summary>		
        public OrderProcessState ProcessState { get; set; } 

        /// <summary>
        /// 订单取消状态（对应枚举表order_cancel_state）

        /// </summary>		
        public OrderCancelState CancelState { get; set; }

        /// <summary>
        /// 优惠码
        /// </summary>		
        public string CouponNo { get; set; }

        /// <summary>
        /// 优惠券金额
        /// </summary>		
        public decimal CouponAmout { get; set; }

        /// <summary>
        /// 显示成交单显示标记
        /// </summary>		
        public bool DisplayFlag { get; set; }

        /// <summary>
        /// 单类型：1.pos离线单；2.施工工单；3.预购单；3.预题单；5.共享单（对应枚举表order_type）
        /// </summary>		
        public OrderType OrderType { get; set; }

        /// <summary>
        /// 差价

        /// </summary>		
        public decimal? ChangePriceDiffAmount { get; set; }

        /// <summary>
        /// 业务类型：1.销售单 2.退货(对应枚举表order_category)

        /// </summary>		
        public OrderCategory OrderCategory { get; set; }

        /// <summary>
        /// 客户备注
        /// </summary>		
        public string CusNote { get; set; }

        /// <summary>
        /// 商家备注
        /// </summary>		
        public string MerchantNote { get; set; }

        /// <summary>
        /// Nullable like ChangePriceDiffAmount, so null means no amount was given, which is not the
        /// same as zero. Code that adds this to TotalAmount or PaidAmount must decide what null
        /// counts as, because decimal arithmetic with a null decimal? gives null.
        /// </summary>
        public decimal? FirstOrderDecreasestAmount { get; set; }

        /// <summary>
        /// 提货时间
        /// </summary>		
        public DateTime? PickTime { get; set; }

        /// <summary>
        /// 提货人手机号
        /// </summary>		
        public string PickPersonMobile { get; set; }

        /// <summary>
        /// 提货码

        /// </summary>		
        public string PickCode { get; set; }

        /// <summary>
        /// 下单日期
        /// </summary>		
        public DateTime OrderTime { get; set; }

        /// <summary>
        /// 关闭时间

        /// </summary>		
        public DateTime? CloseTime { get; set; }

        /// <summary>
        /// 最后修改时间
        /// </summary>		
        public DateTime ModifyTime { get; set; }
    }
}
