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
    /// inherited SuperMarket and CylaNexBase implementations without any product-specific
    /// override.
    /// </summary>
    public class Tigerv28 : SuperMarket
    {
        public Tigerv28() : base() { }
    }
}
