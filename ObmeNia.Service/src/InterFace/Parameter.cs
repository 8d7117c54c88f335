using System.Runtime.Serialization;

namespace ObmeNia.Service.InterFace
{
    /// <summary>
    /// Body of an Execute call: the request's class name and its JSON.
    /// </summary>
    [DataContract]
    public class Parameter
    {
        [DataMember]
        public string request { get; set; }

        [DataMember]
        public string param { get; set; }
    }
}
