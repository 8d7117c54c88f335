namespace Ixdenex.eShopCore.CommModels.Domain.WeChat
{
    /// <summary>
    /// Gateway reply. Zero in state means success and -1 means still processing; all other listed
    /// codes are errors. Result holds the raw reply JSON.
    /// </summary>
    public class PrepaymentResult
    {
        /// <summary>
        /// 执行状态
        /// </summary>
        /// <remarks>
        /// 0：成功
        /// -1：处理中
        /// -2：错误
        /// -20：支付签名验证错误
        /// -21：无可用商户
        /// -22：未知错误
        /// -30：未支持的支付方式
        /// -40：支付不存在
        /// -50：无权限
        /// -80：认证未通过
        /// -90：数据库错误
        /// -100：未登录或已超时
        /// -102：无权访问
        /// -120：参数错误
        /// -130：缺少参数
        /// 
        /// --06-13
        /// -60：用户输入不合法
        /// -70：用户错误
        /// -110：该订单已存在
        /// -121：参数值错误
        /// -510：该用户账户钱包支付密码丢失
        /// 
        /// -999：未定义
        /// </remarks>
        public int state { get; set; }

        /// <summary>
        /// 错误提示
        /// </summary>
        public string message { get; set; }

        /// <summary>
        /// 支付单号
        /// </summary>
        public string trade_no { get; set; }

        /// <summary>
        /// 返回json串
        /// </summary>
        public string result { get; set; }

    }
}
