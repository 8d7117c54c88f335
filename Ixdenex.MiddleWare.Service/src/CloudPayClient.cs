using Ixdenex.Alipay.Trade;
using Ixdenex.MiddleWare.Business.CloudPay;
using Ixdenex.MiddleWare.Service.CloudPay;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// The self-service pay requests' view of the cloud pay service (ObmeNiaService: IsOpen, Pay,
    /// FacePay, Authority): it hands each
    /// pay on to CloudPayService and gives its reply as the till's W82OrderResult.
    /// </summary>
    public class CloudPayClient
    {
        private static readonly CloudPayClient current = new CloudPayClient();

        public static CloudPayClient Current
        {
            get { return current; }
        }

        public bool IsOpen
        {
            get { return CloudPayService.Instance.EnableCloudPay; }
        }

        public PayAuthority Authority { get; } = new PayAuthority();

        public W82OrderResult Pay(bool isNewPay, string branchNo, string terminalId, string cashierNo, string subject, string itemStr, string sheetNo, decimal amount, string userBarcode)
        {
            return CloudPayService.Instance.InnerMiddlewarePay(isNewPay, branchNo, terminalId, cashierNo, subject, itemStr, sheetNo, amount, userBarcode).ToW82OrderResult();
        }

        public W82OrderResult FacePay(FacePayType type, string branchNo, string terminalId, string cashierNo, string subject, string itemStr, string sheetNo, decimal amount, string faceCode, string openid, string mchId)
        {
            return CloudPayService.Instance.InnerMiddlewareFacePay(type, branchNo, terminalId, cashierNo, subject, itemStr, sheetNo, amount, faceCode, openid, mchId).ToW82OrderResult();
        }

        /// <summary>
        /// Whether the pay channels are licensed: they are when the registration opened the
        /// middleware's rights (a licence gate: closed without a registration).
        /// </summary>
        public class PayAuthority
        {
            public bool IsValid
            {
                get { return BLL.CheckRegister.UserRights; }
            }
        }
    }
}
