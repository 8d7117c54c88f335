/*
 * Lowercase string ids for the Meituan and JingDong platforms.
 */
namespace Ixdenex.TOBPService.Client.Abstracts
{
    public static class TOBPPlatformIds
    {
        public const string Meituan = "meituan";
        public const string JingDong = "jingdong";
    }
}
