/*
 * Declares a settable bandwidth limit and a default package size, both in KB, plus a size query
 * for each new connection.
 */
using System.IO.Compression;

namespace Ixdenex.MiddleWare.Models
{
    public interface IBandWidthController
    {
        /// <summary>
        /// 单位為KB
        /// </summary>
        int BandWidth { get; set; }
        /// <summary>
        /// 默认压包大小，单位为KB
        /// </summary>
        int DefaultPackageSize { get; set; }
        bool UnLimitBandWidth { get; set; }
        int GetSizeForNewConnection();
    }
}
