namespace Ixdenex.TOBPService.Client.Abstracts.Models
{
    /// <summary>
    /// Byte-backed platform codes; the stored numbers must not be renumbered.
    /// </summary>
    public enum WmaiPlatform : byte
    {
        /// <summary>
        /// 美团
        /// </summary>
        meituan = 1,
        /// <summary>
        /// 京东
        /// </summary>
        jd = 2,
        /// <summary>
        /// 淘宝
        /// </summary>
        taobao = 3,
        /// <summary>
        /// 嗨卜
        /// </summary>
        hiboo = 4,

    }
}
