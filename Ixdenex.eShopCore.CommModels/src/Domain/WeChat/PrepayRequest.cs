using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain.WeChat
{
    /// <summary>
    /// Payment order request to the gateway. Type defaults to normal; the preauth types request,
    /// complete and cancel a pre-authorisation.
    /// </summary>
    public class PrepayRequest
    {
        /// <summary>
        /// 业务类型
        /// </summary>
        /// <remarks>
        /// 收银交易：normal （消费者扫商家, 商家扫消费者）
        /// 预授权请求：preauth_request
        /// 预授权完成：preauth_complete
        /// 预去权请求：preauth_cancel
        /// </remarks>
        public string type { get; set; } = "normal";

        /// <summary>
        /// 租户（公司）
        /// </summary>
        public string tenant_id { get; set; } = string.Empty;
        /// <summary>
        /// 门店
        /// </summary>
        public string branch_no { get; set; } = string.Empty;
        /// <summary>
        /// 终端号
        /// </summary>
        public string terminal_id { get; set; } = string.Empty;
        /// <summary>
        /// 收银员
        /// </summary>
        public string cashier_no { get; set; } = string.Empty;
        /// <summary>
        /// 业务单号
        /// </summary>
        public string sheet_no { get; set; } = string.Empty;
        /// <summary>
        /// 交易标题
        /// </summary>
        public string subject { get; set; }  = string.Empty;

        /// <summary>
        /// 附挂公众号APPID
        /// </summary>
        public string sub_app_id { get; set; } = string.Empty;

        /// <summary>
        /// 用户的OPENID
        /// </summary>
        public string open_id { get; set; } = string.Empty;

        /// <summary>
        /// 交易时间
        /// </summary>
        public string pay_time { get; set; } = string.Empty;

        /// <summary>
        /// 商品列表
        /// </summary>
        public string item_str { get; set; }

        /// <summary>
        /// 终端类型
        /// </summary>
        /// <remarks>
        /// 5:Web, 9:未知
        /// </remarks>
        public int term_type { get; set; } = 9;

        /// <summary>
        /// 请求渠道
        /// </summary>
        public PaymentType reqeust_channel { get; set; }

        /// <summary>
        /// 发起支付终端的 iOS或安卓系统的版本号
        /// </summary>
        public int submit_dvc_type { get; set; } = 9;

        /// <summary>
        /// 1是0否
        /// </summary>
        public int fq_pay { get; set; }

        /// <summary>
        /// 交易金额
        /// </summary>
        public decimal amount { get; set; }

        /// <summary>
        /// APP 支付必填，5000 授权码
        /// </summary>
        public string app_id { get; set; }

        /// <summary>
        /// 请求参数
        /// </summary>
        public string paramater { get; set; }
    }
}
