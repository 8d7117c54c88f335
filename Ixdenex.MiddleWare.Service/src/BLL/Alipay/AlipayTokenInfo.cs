/*
 * Holds a PID and token pair, stored per key in Config.AlipayTokens.
 */
namespace Ixdenex.MiddleWare.Service.BLL.Alipay
{
   public  class AlipayTokenInfo
    {
        public string PID
        {
            get;
            set;
        }
        public string Token
        {
            get;
            set;
        }
    }
}
