using System.ComponentModel;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// The names the settings form's coordinate grid reads the position by.
    /// </summary>
    public partial class BranchCordinate
    {
        [Browsable(false)]
        public string Lat { get { return latitude; } set { latitude = value; } }
        [Browsable(false)]
        public string Lng { get { return longitude; } set { longitude = value; } }
    }
}
