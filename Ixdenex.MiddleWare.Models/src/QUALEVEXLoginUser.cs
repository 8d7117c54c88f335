/*
 * Data-contract struct with a State flag and a Message field plus four string properties for shop
 * user, password and session values, all serialized. A default instance has State false and null
 * strings.
 */
using System.Runtime.Serialization;

namespace Ixdenex.MiddleWare.Models
{
    [DataContract]
    public struct QUALEVEXLoginUser
    {
        [DataMember] public bool State;
        [DataMember] public string Message;
        [DataMember] public string ShopUser { get; set; }
        [DataMember] public string ShopUserPassWord { get; set; }
        [DataMember] public string Sessionclear { get; set; }
        [DataMember] public string Sessionsecreat { get; set; }
    }
}
