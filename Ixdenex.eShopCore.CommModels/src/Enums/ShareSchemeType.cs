using System.ComponentModel;

namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 分享方案类型
    /// </summary>
    public enum ShareSchemeType
    {
        /// <summary>
        /// 默认方案
        /// </summary>
        [Description("默认")]
        Normal,
        /// <summary>
        /// 会员日方案
        /// </summary>
        [Description("会员日")]
        MemberDay,
    }
}
