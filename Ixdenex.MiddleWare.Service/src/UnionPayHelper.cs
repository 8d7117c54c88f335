namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// Stand-in for the client of the UnionPay cloud (SendovoparkData), which is not part of this
    /// source and is not rebuilt: every request is answered as not paid.
    /// </summary>
    public static class UnionPayHelper
    {
        public static object payHander(string session, string hash, string data)
        {
            return new { success = false, msg = "UnionPayHelper: pay cloud not available" };
        }
    }
}
