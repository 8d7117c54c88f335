using System.Data.SqlClient;
using System.Runtime.Serialization.Json;
using System.Web.Services.Description;
using System.Xml.Serialization;
using CylaNex.Model;
using Tiger.Utility;
using ICSharpCode.SharpZipLib.Zip;

namespace CylaNex.Service.BaseOverride.SuperMarkets
{
    /// <summary>
    /// Adapter for this product line. It declares no members, so all requests are handled by the
    /// inherited SuperMarket and CylaNexBase implementations without any override.
    /// </summary>
    public class Tigerv26 : SuperMarket
    {
        public Tigerv26() : base() { }
    }
}
