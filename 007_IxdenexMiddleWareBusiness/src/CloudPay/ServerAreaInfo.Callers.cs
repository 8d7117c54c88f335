using System.ComponentModel;
using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.Business.CloudPay
{
    /// <summary>
    /// The names the window's cloud pay screens give the area's id and name.
    /// </summary>
    public partial class ServerAreaInfo
    {
        [JsonIgnore, Browsable(false)]
        public string AreaCode { get { return area_id; } set { area_id = value; } }
        [JsonIgnore, Browsable(false)]
        public string area { get { return area_id; } set { area_id = value; } }
        [JsonIgnore, Browsable(false)]
        public string AreaName { get { return area_name; } set { area_name = value; } }
    }
}
