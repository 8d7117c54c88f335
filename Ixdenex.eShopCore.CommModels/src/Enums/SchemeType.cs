/*
 * Values 0 to 3 mean default, priority, priority+1 and priority+2, and each Description attribute
 * labels the member written after it.
 */
using System.ComponentModel;

namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 分享方案枚举
    /// </summary>
    public enum SchemeType
    {
        [Description("默认")]
        Default, [Description("优先")]
        First, [Description("优先+1")]
        First2, [Description("优先+2")]
        First3
    }
}
