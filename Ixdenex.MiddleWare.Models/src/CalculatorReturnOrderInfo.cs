/*
 * Data-contract struct with State and Message as public fields plus five auto-properties (two
 * strings, three decimals). All seven members are marked [DataMember], so all of them are
 * serialized.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.Models
{
    [DataContract]
    public struct CalculatorReturnOrderInfo
    {
        [DataMember] public bool State;
        [DataMember] public string Message;
        [DataMember] public string result { get; set; }
        [DataMember] public string description { get; set; }
        [DataMember] public decimal returnmoney { get; set; }
        [DataMember] public decimal addintegral { get; set; }
        [DataMember] public decimal deductintegral { get; set; }
    }
}
