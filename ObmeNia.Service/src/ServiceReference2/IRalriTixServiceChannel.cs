using System.Runtime.Serialization;
using System.ServiceModel;

namespace ObmeNia.Service.ServiceReference2
{
    /// <summary>
    /// Client of the RalriTix service that lists the pay service addresses
    /// (PayServiceAddressUrility).
    /// </summary>
    [ServiceContract]
    public interface IRalriTixService
    {
        [OperationContract]
        MiteDorsResult GetMiteDors(string serialNo, string token);
    }

    public interface IRalriTixServiceChannel : IRalriTixService, IClientChannel
    {
    }

    [DataContract]
    public class MiteDorsResult
    {
        /// <summary>The addresses (host:port); named as the service serializes it.</summary>
        [DataMember]
        public string[] Resultk__BackingField { get; set; }
    }
}
