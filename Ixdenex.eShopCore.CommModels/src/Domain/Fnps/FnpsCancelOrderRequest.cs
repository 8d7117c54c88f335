namespace Ixdenex.eShopCore.CommModels.Domain.Fnps
{
    /// <summary>
    /// Cancel payload. order_cancel_role and order_cancel_code are plain ints and always sent; the
    /// other-reason text is needed when the code picks "other reason".
    /// </summary>
    public class FnpsCancelOrderRequest
    {
        /// <summary>
        /// 是否需要逆向生单，配送中取消无人机订单使用
        /// </summary>
        public bool? need_reverse_order { get; set; }

        /// <summary>
        /// 实际取消价格(单位分)
        /// </summary>
        public long? actual_cancel_cost_cent { get; set; }

        /// <summary>
        /// 业务方订单号，若UE传过来即为UE生成的订单，若服务商传过来即为服务商生成的订单
        /// </summary>
        public string partner_order_code { get; set; }

        /// <summary>
        /// 订单取消角色
        /// </summary>
        public int order_cancel_role { get; set; }

        /// <summary>
        /// 订单的终止码（详见配送常量枚举类 CancelCode）
        /// </summary>
        public int order_cancel_code { get; set; }

        /// <summary>
        /// 配送id
        /// </summary>
        public long? order_id { get; set; }

        /// <summary>
        /// 订单异常的终止描述，当选择 "其他原因" 时必出现
        /// </summary>
        public string order_cancel_other_reason { get; set; } = string.Empty;
    }
}
