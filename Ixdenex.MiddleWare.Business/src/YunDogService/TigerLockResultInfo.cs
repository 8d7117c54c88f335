using System.Runtime.Serialization;

namespace Ixdenex.MiddleWare.Business.YunDogService
{
    // Reply contracts of the cloud-lock (licence) service reference ITigerLockService. The service
    // is not here and nothing in the program calls it; the contracts carry no member that a caller
    // reads.

    [DataContract(Name = "TigerLockResultInfo", Namespace = "http://tempuri.org/")]
    public class TigerLockResultInfo
    {
    }

    [DataContract(Name = "TigerLockResultInfoOfstring", Namespace = "http://tempuri.org/")]
    public class TigerLockResultInfoOfstring
    {
    }

    [DataContract(Name = "TigerLockResultInfoOfint", Namespace = "http://tempuri.org/")]
    public class TigerLockResultInfoOfint
    {
    }

    [DataContract(Name = "TigerLockResultInfoOfbase64Binary", Namespace = "http://tempuri.org/")]
    public class TigerLockResultInfoOfbase64Binary
    {
    }
}
