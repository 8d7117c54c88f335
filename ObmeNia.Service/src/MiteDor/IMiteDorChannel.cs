using System.Runtime.Serialization;
using System.ServiceModel;

namespace ObmeNia.Service.MiteDor
{
    /// <summary>
    /// Client of the pay service (MiteDors.svc) that pos_pay_request asks for a trade's state:
    /// the query and its answer travel as JSON bytes.
    /// </summary>
    [ServiceContract]
    public interface IMiteDor
    {
        [OperationContract]
        MiteDorResult Query(byte[] data);
    }

    public interface IMiteDorChannel : IMiteDor, IClientChannel
    {
    }

    [DataContract]
    public class MiteDorResult
    {
        [DataMember]
        public byte[] Result { get; set; }
    }
}
