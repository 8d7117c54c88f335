using Ixdenex.TOBPService.Client.Abstracts;

namespace Ixdenex.TOBPService.Client.Abstracts.ApiModels
{
    /// <summary>
    /// 订单对象，包含基本信息及订单明细清单
    /// </summary>
    public class MeituanOrder
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public long  order_id { get; set; }
        /// <summary>
        /// 收货地址
        /// </summary>
        public string recipient_address { get; set; }
        /// <summary>
        /// 收货方详细地址(不含门牌号)
        /// </summary>
        public string order_shipping_address { get; set; }
        /// <summary>
        /// 收货人电话，如有相同手机号，订单间会有（_订单尾号后4位，如订单为1000001234，则为_1234），收货人联系电话（三方配送相关，详情请查阅文档链接）
        /// </summary>
        public string recipient_phone { get; set; }
        /// <summary>
        /// 收货人名称（如为“无联系人”，请根据订单其他信息联系顾客）
        /// </summary>
        public string recipient_name { get; set; }
        /// <summary>
        /// 配送费为配送费合计，不为实收费用；单位为元，保留到小数点后两位
        /// </summary>
        public decimal shipping_fee { get; set; }
        /// <summary>
        /// 订单总价(可修改)，单位为元，保留到小数点后两位
        /// </summary>
        public decimal total { get; set; }
        /// <summary>
        /// 校验状态：1-一致，2-订单商品与门店商品库不一致；该字段仅为提示作用，校验存在一定微延迟，如遇订单指定商品无法修改，请参考新建类型订单的自校验规则
        /// 0-美团侧未开启门店品数据校验策略
        /// 1-一致
        /// 2-不一致
        /// </summary>
        public int audit_status { get; set; }
        /// <summary>
        /// 订单是否强制骑手拍照取货
        /// 0-不强制要求
        /// 1-强制要求
        /// </summary>
        public int force_require_picture { get; set; }
        /// <summary>
        /// 降价前价格，精确到小数点后两位。（请勿直接使用该字段计算订单交易金额）
        /// </summary>
        public decimal original_price { get; set; }
        /// <summary>
        /// 订单状态，参考末尾代码表
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// 订单提交（用户支付）时间，10位时间戳，单位s
        /// </summary>
        public long ctime { get; set; }
        /// <summary>
        /// 订单状态变更时间，10位时间戳，单位s
        /// </summary>
        public long utime { get; set; }
       /// <summary>
       /// 期望送达时间，10位时间戳，单位s
       /// </summary>
        public long delivery_time { get; set; }
        /// <summary>
        /// 门店接单时间，10位时间戳，单位s
        /// </summary>
        public long order_receive_time { get; set; }
        /// <summary>
        /// 门店确认出餐时间（备货完成时间）， 10位时间戳，单位s
        /// </summary>
        public long order_confirm_time { get; set; }

        /// <summary>
        /// 订单完成时间，10位时间戳，单位s
        /// </summary>
        public long order_completed_time { get; set; }

        /// <summary>
        /// 骑手到门店取货时间（骑手上报-取货），10位时间戳，单位s
        /// </summary>

        public long order_send_time { get; set; }
        /// <summary>
        /// 是否使用三方配送
        /// 0-不是
        /// 1-是
        /// </summary>
        public int is_third_shipping { get; set; }
        /// <summary>
        /// 支付类型
        /// 1-货到付款
        /// 2-在线支付
        /// </summary>
        public int pay_type { get; set; }
        /// <summary>
        /// 配送分单号（若是三方配送，则为三方配送平台提供的配送单号）
        /// </summary>
        public string actual_logistics_code { get; set; }
       /// <summary>
       /// 打包费，单位为元，保留到小数点后两位
       /// </summary>
        public int package_bag_money { get; set; }
        /// <summary>
        /// 改地址加价（已支持）
        /// </summary>
        public string address_change_fee { get; set; }
        /// <summary>
        /// JSON字符串，为MeituanOrderItem的数组
        /// </summary>
        public string detail { get; set; }

        /// <summary>
        /// Cache filled by GetDetails from detail.
        /// </summary>
        private MeituanOrderItem[] details;
        /// <summary>
        /// 获取对应的值对象
        /// </summary>
        /// <param name="serializer"></param>
        /// <returns></returns>
        public MeituanOrderItem[] GetDetails(IJsonSerializer serializer)
        {
            // Parses only once per instance; later changes to detail are ignored.
            if (details == null && !string.IsNullOrEmpty(detail))
            {
                // A parse failure is swallowed and details stays null, so a bad detail string is
                // retried on the next call and the caller only sees null.
                try
                {
                    details = serializer.DeserializeObject<MeituanOrderItem[]>(detail);
                }
                catch
                {
                }
            }
            // Null when detail is empty or fails to parse; callers must check for it.
            return details;
        }
    }


    /// <summary>
    /// One order line parsed from MeituanOrder.detail.
    /// </summary>
    public class MeituanOrderItem
    {
        /// <summary>
        /// 实收价格，单位为元，保留到小数点后两位（若商家未调整菜品价格，则item_actual_total等于sku售价*数量，活动补贴金额计入平台优惠金额，不在菜品总价中呈现）
        /// </summary>
        public decimal actual_price { get; set; }
        /// <summary>
        /// 降价前价格，精确到小数点后两位。（请勿直接使用该字段计算订单交易金额
        /// </summary>
        public decimal original_price { get; set; }
        /// <summary>
        /// SPUcode，保证非空
        /// </summary>
        public string app_spu_code { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// skuID，保证非空
        /// </summary>
        public string sku_id { get; set; }
        /// <summary>
        /// 商品数量，单位为份
        /// </summary>
        public decimal quantity { get; set; }
        /// <summary>
        /// SKU单价，单位为元，保留到小数点后两位
        /// </summary>
        public decimal price { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string unit { get; set; }
        /// <summary>
        /// 优惠金额，单位为元，保留到小数点后两位
        /// </summary>
        public decimal discount { get; set; }
        /// <summary>
        /// 商品重量(须在规定的重量位数内)
        /// </summary>
        public long weight { get; set; }
        /// <summary>
        /// 单份商品重量(与weight_unit组合使用，确认多少weight_unit为1份)
        /// </summary>
        public string weight_for_unit { get; set; }
        /// <summary>
        /// 商品重量单位
        /// </summary>
        public string weight_unit { get; set; }
    }
}
