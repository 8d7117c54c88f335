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
    /// Product:Tigerv21
    /// </summary>
    public class Tigerv21 : SuperMarket
    {
        /// <summary>
        /// Empty adapter; every service method is inherited from SuperMarket and CylaNexBase, so
        /// this type only selects the product by name.
        /// </summary>
        public Tigerv21() : base() { }
    }
}
