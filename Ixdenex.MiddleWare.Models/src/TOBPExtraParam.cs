/*
 * Extra-parameter object whose only setting, force_verify, starts true until a caller sets it
 * false.
 */
namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// 第三方支付，临时额外的参数对象
    /// </summary>
    public class TOBPExtraParam
    {
        public TOBPExtraParam() {
            force_verify = true;
        }

        public bool force_verify { get; set; }

    }
}
