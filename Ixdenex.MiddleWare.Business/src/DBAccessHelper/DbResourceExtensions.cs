using System.Data;

namespace Ixdenex.MiddleWare.Business.DBAccessHelper
{
    /// <summary>
    /// Releases what a connection or transaction holds once a data access call is done.
    /// </summary>
    public static class DbResourceExtensions
    {
        public static void DestroyNeedResource(this IDbConnection cn)
        {
            cn.Dispose();
        }

        public static void DestroyNeedResource(this IDbTransaction trans)
        {
            trans.Dispose();
        }
    }
}
