/*
 * Mutable holder for four string settings: two URLs, a shop ID and a shop auth code. It has no
 * logic or validation.
 */
using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.Models
{
    //HXPOS环境的变量段
    public class ESaleInfo
    {
        public string HXPosUrl { get; set; }
        public string HXLogionUrl { get; set; }
        public string ShopID { get; set; }
        public string ShopAuthCode { get; set; }
    }
}
