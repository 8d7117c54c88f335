using System;
using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 线下订单响应对象
    /// </summary>
    public class OfflineOrderResponse
    {
        /// <summary>
        /// 单据编号
        /// </summary>
        public string FlowNo { get; set; } = string.Empty;

        /// <summary>
        /// 销售渠道
        /// </summary>
        public string Saleway { get; set; } = string.Empty;

        /// <summary>
        /// 单据日期
        /// </summary>
        public DateTime OperDate { get; set; }

        /// <summary>
        /// Defaults to an empty string.
        /// </summary>
        public string SaleMan { get; set; } = string.Empty;

        /// <summary>
        /// 总价
        /// </summary>
        public decimal TotalAmount { get; set; }

        /// <summary>
        /// 原总价先的总价（未改价之前）
        /// </summary>
        public decimal TotalOrgAmount { get; set; }

        /// <summary>
        /// 抹零金额
        /// </summary>
        public decimal Verb_amount => TotalOrgAmount - TotalAmount;

        /// <summary>
        ///  门店
        /// </summary>
        public string ShopInfo { get; set; } = string.Empty;

        /// <summary>
        /// 订单明细
        /// </summary>
        public List<OfflineOrderDetail>? OfflineOrderDetail { get; set; }

        /// <summary>
        /// 支付方式
        /// </summary>
        public List<OfflineOrderPayDet>? OfflineOrderPayDet { get; set; }
    }

    /// <summary>
    /// 线下订单明细
    /// </summary>
    public class OfflineOrderDetail
    {
        /// <summary>
        /// 门店
        /// </summary>
        public string branch_no { get; set; } = string.Empty;

        /// <summary>
        /// 商品编码
        /// </summary>
        public string item_no { get; set; } = string.Empty;

        /// <summary>
        /// 子商品编码
        /// </summary>
        public string item_subno { get; set; } = string.Empty;

        /// <summary>
        /// 商品名称
        /// </summary>
        public string item_name { get; set; } = string.Empty;

        /// <summary>
        /// 销售售价
        /// </summary>
        public decimal sale_price { get; set; }

        /// <summary>
        /// 销售数量
        /// </summary>
        public decimal sale_qty { get; set; }

        /// <summary>
        /// The unit price before any change. source_amount is built from it.
        /// </summary>
        public decimal source_price { get; set; }

        /// <summary>
        /// 销售金额
        /// </summary>
        public decimal sale_amt { get; set; }

        /// <summary>
        /// For example, sale_qty 2 and source_price 9.90 give 19.80. With sale_amt 19.50,
        /// verb_amount is 0.30.
        /// </summary>
        public decimal source_amount => sale_qty * source_price;

        /// <summary>
        /// 抹零金额
        /// </summary>
        public decimal verb_amount => (source_amount - this.sale_amt);

        /// <summary>
        /// 整单是否存在退货
        /// </summary>
        public string has_return { get; set; } = string.Empty;

        /// <summary>
        /// 销售渠道
        /// </summary>
        public string sale_way { get; set; } = string.Empty;

        /// <summary>
        /// 销售人
        /// </summary>
        public string sale_man { get; set; } = string.Empty;

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime oper_date { get; set; }
    }

    /// <summary>
    /// 线下订单支付方式信息
    /// </summary>
    public class OfflineOrderPayDet
    {
        /// <summary>
        /// 支付方式
        /// </summary>
        public string pay_name { get; set; } = string.Empty;

        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal pay_amt { get; set; }

        /// <summary>
        /// 所属卡号
        /// </summary>
        public string card_no { get; set; } = string.Empty;

    }
}
