using Aop.Api;
using Ixdenex.Global;

// The reply of a wrapped gateway call (WrappExecute) as SubmitOrderAndPayHelper's Pay and Query
// read it: the HTTP outcome (status, exception, error logs) and the parsed gateway response.
namespace Ixdenex.MiddleWare.Service.BLL.Alipay
{
    public class AliHttpResponse<T> where T : AopResponse
    {
        public PayHttpResponse HttpResp { get; set; }

        public T Result { get; set; }
    }
}
