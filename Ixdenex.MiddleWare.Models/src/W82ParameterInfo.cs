/*
 * Pairs a parameter's number with its name as two strings, serialized as DataContract members.
 */
using System.Runtime.Serialization;

namespace Ixdenex.MiddleWare.Models
{
    [DataContract]
    public struct W82ParameterInfo
    {
        [DataMember]
        public string ParameterNo { get; set; }
        [DataMember]
        public string ParameterName { get; set; }
    }
}
