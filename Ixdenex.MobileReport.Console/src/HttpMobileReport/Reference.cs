namespace Ixdenex.MobileReport.Console.HttpMobileReport {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HttpMobileReport.MobileReportActionService")]
    public interface MobileReportActionService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/MobileReportActionService/GetAction", ReplyAction="http://tempuri.org/MobileReportActionService/GetActionResponse")]
        byte[] GetAction(string serialNo, bool isCompress);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/MobileReportActionService/GetActions", ReplyAction="http://tempuri.org/MobileReportActionService/GetActionsResponse")]
        byte[] GetActions(string serialNo, bool isCompress);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/MobileReportActionService/Start", ReplyAction="http://tempuri.org/MobileReportActionService/StartResponse")]
        byte[] Start(string serialNo, bool forced, string productType, int reportCurrentDbVer, int mainSoftCurrentDbVer, bool isCompress);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/MobileReportActionService/CheckState", ReplyAction="http://tempuri.org/MobileReportActionService/CheckStateResponse")]
        bool CheckState(string serialNo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/MobileReportActionService/SetAction", ReplyAction="http://tempuri.org/MobileReportActionService/SetActionResponse")]
        RalriTix.ClientModels.ClientMobileReportResult SetAction(byte[] result, bool isCompress);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/MobileReportActionService/SendWechatMessage", ReplyAction="http://tempuri.org/MobileReportActionService/SendWechatMessageResponse")]
        bool SendWechatMessage(string type, string openid, string content);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface MobileReportActionServiceChannel : Ixdenex.MobileReport.Console.HttpMobileReport.MobileReportActionService, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class MobileReportActionServiceClient : System.ServiceModel.ClientBase<MobileReportActionService>, MobileReportActionService {
        
        public MobileReportActionServiceClient() {
        }
        
        public MobileReportActionServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MobileReportActionServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MobileReportActionServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MobileReportActionServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public byte[] GetAction(string serialNo, bool isCompress) {
            return base.Channel.GetAction(serialNo, isCompress);
        }
        
        public byte[] GetActions(string serialNo, bool isCompress) {
            return base.Channel.GetActions(serialNo, isCompress);
        }
        
        public byte[] Start(string serialNo, bool forced, string productType, int reportCurrentDbVer, int mainSoftCurrentDbVer, bool isCompress) {
            return base.Channel.Start(serialNo, forced, productType, reportCurrentDbVer, mainSoftCurrentDbVer, isCompress);
        }
        
        public bool CheckState(string serialNo) {
            return base.Channel.CheckState(serialNo);
        }
        
        public RalriTix.ClientModels.ClientMobileReportResult SetAction(byte[] result, bool isCompress) {
            return base.Channel.SetAction(result, isCompress);
        }
        
        public bool SendWechatMessage(string type, string openid, string content) {
            return base.Channel.SendWechatMessage(type, openid, content);
        }
    }
}
