using System.Web;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using System.Web.Services;
using System.Web.Configuration;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// 嗨啵订单类
    /// </summary>
    public static partial class TigerHiboosHelper
    {

        public partial class hiboosOrder
        {
            /// <summary>
            /// 嗨啵交易号
            /// </summary>
            public string transactionId { get; set; }
            /// <summary>
            /// 渠道订单号
            /// </summary>
            public string channelOrderId { get; set; }
            /// <summary>
            /// 加盟商订单号
            /// </summary>
            public string afterOrderId { get; set; }
            /// <summary>
            /// 外网门店编号
            /// </summary>
            public string outStationNo { get; set; }
            /// <summary>
            /// 创建时间
            /// </summary>
            public long createTime { get; set; }
            /// <summary>
            /// 更新时间
            /// </summary>
            public long updateTime { get; set; }
            /// <summary>
            /// 订单退款标记 true表示已退款
            /// </summary>
            public bool refund { get; set; }
            /// <summary>
            /// 订单优惠码
            /// </summary>
            public string vipCode { get; set; }
            /// <summary>
            /// 订单来源
            /// </summary>
            public string channel { get; set; }
            /// <summary>
            /// 配送费
            /// </summary>
            public long deliveryFee { get; set; }
            /// <summary>
            /// 商家配送费补贴
            /// </summary>
            public long venderDeliverySubsidy { get; set; }
            /// <summary>
            /// 订单结算金额(订单金额+商家补贴+（平台补贴-佣金）)
            /// </summary>
            public long orderSettlement { get; set; }
            /// <summary>
            /// 订单总金额（订单金额-优惠金额-平台补贴+价格错误商品补充差价）
            /// </summary>
            public long totalPrice { get; set; }
            /// <summary>
            /// 渠道佣金
            /// </summary>
            public long channelCommission { get; set; }
            /// <summary>
            /// 京天鹰选标记：1表示使用京天鹰现货仓（0或不传按照自配逻辑）
            /// </summary>
            public int jdSkyChoose { get; set; }
            /// <summary>
            /// 订单流水号
            /// </summary>
            public int daySeq { get; set; }
            /// <summary>
            /// 收货人
            /// </summary>
            public string recipientName { get; set; }
            /// <summary>
            /// 收货人手机号
            /// </summary>
            public string recipientPhone { get; set; }
            /// <summary>
            /// 收货地址
            /// </summary>
            public string recipientAddress { get; set; }
            /// <summary>
            /// 平台补贴
            /// </summary>
            public long platformSubsidyAll { get; set; }
            /// <summary>
            /// 嗨啵订单商品明细
            /// </summary>
            public hiboosOrderItem[] productList { get; set; }
            /// <summary>
            /// The public parameterless constructor must stay so that deserializers can create an
            /// empty order and fill it field by field. Because the class is partial, it also keeps
            /// that constructor if another part later adds one with parameters. Any field the
            /// channel leaves out keeps its default: strings and productList stay null, amounts
            /// stay 0 and refund stays false. Callers must therefore check productList for null
            /// before looping over it.
            /// </summary>
            public hiboosOrder()
            {
            }
        }

        /// <summary>
        /// One product line of an order. The price fields skuPrice, payValue and discountValue are
        /// per single unit, not per line, so a line total needs multiplying by skuCount. skuCount
        /// is a double, so a fractional quantity can arrive and must not be cast to an integer
        /// without thought. The subsidy fields are nullable long, which keeps "not sent" (null)
        /// apart from an explicit 0. Use GetValueOrDefault() or ?? 0 before doing sums with them.
        /// </summary>
        public partial class hiboosOrderItem
        {
            /// <summary>
            /// 外部SKU ID
            /// </summary>
            public string outSkuId { get; set; }
            /// <summary>
            /// 商品条码
            /// </summary>
            public string skuUpc { get; set; }
            /// <summary>
            /// 策源订单中指定的串号（非必须）
            /// </summary>
            public string serialNumberList { get; set; }
            /// <summary>
            /// 当前下单商品数量
            /// </summary>
            public double skuCount { get; set; }
            /// <summary>
            /// 单个系统标价
            /// </summary>
            public long skuPrice { get; set; }
            /// <summary>
            /// 单个实际支付价格
            /// </summary>
            public long payValue { get; set; }
            /// <summary>
            /// 单个优惠价格
            /// </summary>
            public long discountValue { get; set; }
            /// <summary>
            /// 单个商品对应的促渠道促销活动
            /// </summary>
            public string promotionCode { get; set; }
            /// <summary>
            /// 商家自采商品listVenderProductResult中的商家编码
            /// </summary>
            public string venderCode { get; set; }
            /// <summary>
            /// 商家补贴（非必须）
            /// </summary>
            public long? venderSubsidy { get; set; }
            /// <summary>
            /// 商家单品补贴 可空
            /// </summary>
            public long? merchantSingleProductSubsidy { get; set; }
            /// <summary>
            /// 平台单品补贴（非必须）
            /// </summary>
            public long? platformSingleProductSubsidy { get; set; }
            /// <summary>
            /// 商家补贴（非必须）
            /// </summary>
            public long? bussinessSubsidy { get; set; }
            /// <summary>
            /// 平台补贴（非必须）
            /// </summary>
            public long? platformSubsidy { get; set; }
            /// <summary>
            /// 单品促销补贴 可空
            /// </summary>
            public long? productPromotionSubsidy { get; set; }
            /// <summary>
            /// 单品订单促销补贴 可空
            /// </summary>
            public long? orderPromotionSubsidy { get; set; }
            /// <summary>
            /// Keep this parameterless constructor for deserialization, for the same reason as on
            /// hiboosOrder.
            /// </summary>
            public hiboosOrderItem()
            {
            }
        }

        /// <summary>
        /// Private, so only code inside TigerHiboosHelper can build purchase-sheet lines. Every
        /// numeric field is decimal, while the order item uses double and long. Filling it from
        /// hiboosOrderItem therefore needs explicit conversions, for example (decimal)skuCount.
        /// Only fields that are set get a value: the class does not work out sale_money from
        /// buy_qnty and real_price by itself.
        /// </summary>
        private partial class buysheetDetail
        {
            /// <summary>
            /// 商品编码
            /// </summary>
            public string item_no { get; set; }
            /// <summary>
            /// 数量
            /// </summary>
            public decimal buy_qnty { get; set; }
            /// <summary>
            /// 成交价
            /// </summary>
            public decimal real_price { get; set; }
            /// <summary>
            /// 成交额
            /// </summary>
            public decimal sale_money { get; set; }
        }
    }
}
