/*
 * Holds one shared string constant whose value matches its own name.
 */
namespace Ixdenex.MiddleWare.Models
{
    public static class DouyinConsts
    {
        public const string douyin_isverifyall = "douyin_isverifyall";
    }
}
