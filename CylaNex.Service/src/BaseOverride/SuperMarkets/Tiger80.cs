/*
 * Subtype of SuperMarket declaring no members, so inherited SuperMarket code handles every call.
 */
using System.Data.SqlClient;
using ICSharpCode.SharpZipLib.Zip;
using CylaNex.Model;
using Tiger.Utility;


namespace CylaNex.Service.BaseOverride.SuperMarkets
{
    /// <summary>
    /// Product:Tiger80
    /// </summary>
    public class Tiger80 : SuperMarket
    {
        public Tiger80() : base() { }

    }
}
