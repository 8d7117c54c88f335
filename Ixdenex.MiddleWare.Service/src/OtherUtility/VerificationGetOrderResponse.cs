namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// Plain data holder with no constructor, so Order and OrderDet stay null until a caller or
    /// deserializer sets them; an order with no lines may leave OrderDet null rather than empty.
    /// </summary>
    public class VerificationGetOrderResponse
    {
        ///<summary>
        ///订单返回数据头
        ///</summary>
        public VerificationGetOrderHead Order { get; set; }
        ///<summary>
        ///订单详细
        ///</summary>
        public VerificationGetOrderDet[] OrderDet { get; set; }
    }

    /// <summary>
    /// Every string field starts as an empty string rather than null, so a value absent from
    /// incoming data reads as "" and can be concatenated or compared without a null check.
    /// </summary>
    public class VerificationGetOrderHead
    {
        /// <summary>
        /// 单号
        /// </summary>
        public string order_no { get; set; } = string.Empty;

        /// <summary>
        /// 店铺ID
        /// </summary>
        public string branch_no { get; set; } = string.Empty;

        /// <summary>
        /// 店铺名
        /// </summary>
        public string branch_name { get; set; } = string.Empty;

        /// <summary>
        /// 店铺电话
        /// </summary>
        public string branch_tel { get; set; } = string.Empty;

        /// <summary>
        /// 会员名
        /// </summary>
        public string vip_name { get; set; } = string.Empty;

        /// <summary>
        /// 电话号码
        /// </summary>
        public string mobile_no { get; set; } = string.Empty;

        /// <summary>
        /// 客户备注
        /// </summary>
        public string cus_note { get; set; } = string.Empty;

        /// <summary>
        /// 运费
        /// </summary>
        public decimal shipping_charge { get; set; }

        /// <summary>
        /// 实收金额
        /// </summary>
        public decimal paid_amount { get; set; }

        /// <summary>
        /// 支付方式
        /// </summary>
        public string payment_type { get; set; } = string.Empty;


        /// <summary>
        /// 发货店ID
        /// </summary>
        public string manage_by_branch { get; set; } = string.Empty;

    }


    /// <summary>
    /// Each line repeats order_no, which lets lines be matched to their header when held apart from
    /// it; finished_qty is decimal, so fractional quantities are kept.
    /// </summary>
    public class VerificationGetOrderDet
    {
        /// <summary>
        /// 单号
        /// </summary>
        public string order_no { get; set; } = string.Empty;

        /// <summary>
        /// 款号
        /// </summary>
        public string item_no { get; set; } = string.Empty;

        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; } = string.Empty;

        /// <summary>
        /// 价格
        /// </summary>
        public decimal price { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public decimal finished_qty { get; set; }

        /// <summary>
        /// 金额
        /// </summary>
        public decimal amt { get; set; }

        /// <summary>
        /// 颜色尺码
        /// </summary>
        public string item_subno { get; set; } = string.Empty;

        /// <summary>
        /// 退款标志
        /// </summary>
        public string paid_flag { get; set; } = string.Empty;
    }
}
