using Ixdenex.eShopCore.UIDesigner.Plugin.Model.Enums;

namespace Ixdenex.eShopCore.UIDesigner.Plugin.Model.Domain
{
    /// <summary>
    /// 优惠券模块响应参数
    /// </summary>
    public class CouponModuleResponse : ModuleResponse
    {
        /// <summary>
        /// 优惠券类型
        /// </summary>
        public CouponType CouponType { get; set; }

        /// <summary>
        /// 优惠券金额
        /// </summary>
        public decimal CouponValue { get; set; }
    }
}
