/*
 * Subsystem code constants, each value equal to its own identifier.
 */
namespace Ixdenex.MiddleWare.Business
{
    /// <summary>
    /// 子系统代码（ProductInfo.SysCode）；中间件的 PaySystem 设置取其中之一。
    /// </summary>
    public static class SystemModel
    {
        public const string BSP = "BSP";
        public const string CN = "CN";
        public const string AC = "AC";
        public const string CS = "CS";
        public const string QY = "QY";
        public const string MB = "MB";
        public const string FB = "FB";
        public const string MC = "MC";
        public const string PD = "PD";
        public const string FBC = "FBC";
        public const string YD = "YD";
        public const string WECHAT = "WECHAT";

        /// <summary>
        /// All fixes the order of the subsystem entries in MWName.GetProvideServices, and a code
        /// declared above but left out of All is never offered. Being internal, it is read only
        /// within this assembly.
        /// </summary>
        internal static readonly string[] All = { BSP, CN, AC, CS, QY, MB, FB, MC, PD, FBC, YD, WECHAT };
    }
}
