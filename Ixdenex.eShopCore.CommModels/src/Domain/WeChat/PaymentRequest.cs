namespace Ixdenex.eShopCore.CommModels.Domain.WeChat
{
    /// <summary>
    /// 小程序/公众号发起支付所需的参数（预支付的结果）。
    /// </summary>
    public class PaymentRequest
    {
    }
}
