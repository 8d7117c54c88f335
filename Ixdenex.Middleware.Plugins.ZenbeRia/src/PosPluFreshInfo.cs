namespace Ixdenex.Middleware.Plugins.ZenbeRia
{
    public class PosPluFreshInfo
    {
        /// <summary>
        /// 品牌商品代码
        /// </summary>
        public string PosPluFreshNO { get; set; }

        /// <summary>
        /// 商品保质期天数
        /// </summary>
        public int PosPluFreshAMT { get; set; }
        /// <summary>
        /// E:表示过期 R:在生产日期后加天数计算过期天数,P:加天数算出上日期加天数
        /// </summary>
        public string PosPluFreshType { get; set; }

        /// <summary>
        /// 后处罚过期日期加的天数
        /// </summary>
        public string PosPluFreshType18 { get; set; }
    }
}
