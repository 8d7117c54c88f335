using System.ComponentModel;

namespace Ixdenex.eShopCore.UIDesigner.Plugin.Model.Enums
{
    /// <summary>
    /// 模块类型
    /// </summary>
    public enum ModuleType
    {
        /// <summary>
        /// 滚动公告
        /// </summary>
        [Description("滚动公告")]
        Notice = 1,
        /// <summary>
        /// 多图片轮播
        /// </summary>
        [Description("多图片轮播")]
        ImageCarousel,
        /// <summary>
        /// 魔方导航
        /// </summary>
        [Description("魔方导航")]
        MagicNavigation,
        /// <summary>
        /// 产品
        /// </summary>
        [Description("产品")]
        Product,
        /// <summary>
        /// 搜索
        /// </summary>
        [Description("搜索")]
        Search,
        /// <summary>
        /// 团购
        /// </summary>
        [Description("团购")]
        GroupBuying,
        /// <summary>
        /// 秒杀
        /// </summary>
        [Description("秒杀")]
        Seckill,
        /// <summary>
        /// 优惠券
        /// </summary>
        [Description("优惠券")]
        Coupon,
        /// <summary>
        /// 接龙
        /// </summary>
        [Description("接龙")]
        Solitaire,
        /// <summary>
        /// 组合套餐
        /// </summary>
        [Description("组合套餐")]
        CombinedPackage,
        /// <summary>
        /// 视频
        /// </summary>
        [Description("视频")]
        Video,
        /// <summary>
        /// 商品类别
        /// </summary>
        [Description("商品类别")]
        ItemClass,
        /// <summary>
        /// 其它
        /// </summary>
        [Description("其它")]
        Other = 99
    }
}
