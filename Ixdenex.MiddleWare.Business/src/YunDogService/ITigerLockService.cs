using System.CodeDom.Compiler;
using System.ServiceModel;

namespace Ixdenex.MiddleWare.Business.YunDogService {
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "YunDogService.ITigerLockService")]
    public interface ITigerLockService {
        [OperationContract(Action = "http://tempuri.org/ITigerLockService/Login", ReplyAction = "http://tempuri.org/ITigerLockService/LoginResponse")]
        TigerLockResultInfoOfstring Login(string serialNo, string macAddress, string[] parameter);

        [OperationContract(Action = "http://tempuri.org/ITigerLockService/LanvaViadog", ReplyAction = "http://tempuri.org/ITigerLockService/LanvaViadogResponse")]
        TigerLockResultInfoOfbase64Binary LanvaViadog(string guid, int codeLength, byte[] codes, string[] parameters);

        [OperationContract(Action = "http://tempuri.org/ITigerLockService/RequestYunDog", ReplyAction = "http://tempuri.org/ITigerLockService/RequestYunDogResponse")]
        TigerLockResultInfo RequestYunDog(string serialNo, string macAddress, string[] parameters);

        [OperationContract(Action = "http://tempuri.org/ITigerLockService/RequestYunDogState", ReplyAction = "http://tempuri.org/ITigerLockService/RequestYunDogStateResponse")]
        TigerLockResultInfoOfint RequestYunDogState(string serialNo, string macAddress, string[] parameters);
    }
}
