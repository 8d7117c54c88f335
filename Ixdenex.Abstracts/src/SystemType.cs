namespace Ixdenex.Abstracts
{
    /// <summary>
    /// Numbers are not consecutive, so convert stored values by number rather than position.
    /// </summary>
    public enum SystemType
    {
        /// <summary>
        /// 未知 （未安装）
        /// </summary>
        unknown = 0,

        /// <summary>
        /// 智能站
        /// </summary>
        gallatra = 1,

        /// <summary>
        /// 传家
        /// </summary>
        tiger80 = 2,

        /// <summary>
        /// 鞋帽批发
        /// </summary>
        tigerjb = 3,
        /// <summary>
        /// 纺织批发
        /// </summary>
        tigerjz = 4,
        /// <summary>
        /// 互动营销系统
        /// </summary>
        tigerv19 = 8,
        /// <summary>
        /// 一站通
        /// </summary>
        tigerv45 = 9,
        /// <summary>
        /// RFID服装
        /// </summary>
        tigerv26 = 11,
        /// <summary>
        /// RFID鞋包批发
        /// </summary>
        tigerv25 = 12,
        /// <summary>
        /// 金表店
        /// </summary>
        tigerv21 = 13,
        /// <summary>
        /// ERP服装
        /// </summary>
        tigerv29 = 14,
        /// <summary>
        /// ERP鞋包批发
        /// </summary>
        tigerv22 = 15,
        /// <summary>
        /// 服装商城
        /// </summary>
        fashion = 21,
        /// <summary>
        /// 会员管理系统
        /// </summary>
        tigerv61 = 31,
        /// <summary>
        /// EShop
        /// </summary>
        tigerv81 = 41,
        /// <summary>
        /// Members without a summary carry no description; use them only by their number.
        /// </summary>
        tigercy = 51,
        tigerv15 = 52,
        tigerv65 = 65,
        tigerv66 = 66,
        /// <summary>
        /// ERP鞋包零售（旧版）
        /// </summary>
        tigerv28 = 100,
        /// <summary>
        /// Numbers above 100 sit apart from the rest; check for clashes before adding new members.
        /// </summary>
        tigerdtx =120,
        tigerhtx = 121,
        tigerlxtx = 122
    }
}
