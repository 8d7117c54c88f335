/*
 * Declares two explicitly numbered version values, V1 = 1 and V2 = 2.
 */
namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    public enum AlipayVersion
    {
        V1 = 1,
        V2 = 2
    }
}
