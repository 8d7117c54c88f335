namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// Stand-in for the client of the UnionPay cloud (SendovoparkData), which the first commit
    /// lacks and which is not rebuilt: every request is answered as not paid.
    /// </summary>
    public static class UnionPayHelper
    {
        public static object payHander(string session, string hash, string data)
        {
            return new { success = false, msg = "UnionPayHelper: pay cloud not available" };
        }
    }
}
