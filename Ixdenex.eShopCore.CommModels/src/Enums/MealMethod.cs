namespace Ixdenex.eShopCore.CommModels.Enums
{
    using System.ComponentModel;



    /// <summary>
    /// Uses System.ComponentModel.Description rather than Display, so readers of this enum need
    /// that attribute type.
    /// </summary>
    public enum MealMethod
    {
        /// <summary>
        /// 堂食
        /// </summary>
        [Description("堂食")]
        DineIn = 0,

        /// <summary>
        /// 外带 （打包）
        /// </summary>
        [Description("外带")]
        Takeout = 1,
    }
}
