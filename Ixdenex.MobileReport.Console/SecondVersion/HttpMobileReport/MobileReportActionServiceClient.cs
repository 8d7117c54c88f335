namespace Ixdenex.MobileReport.Console.HttpMobileReport {
    using System;
    using System.ServiceModel;
    using System.Xml.Serialization;

    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MobileReportActionServiceClient : System.ServiceModel.ClientBase<Ixdenex.MobileReport.Console.HttpMobileReport.MobileReportActionService>, Ixdenex.MobileReport.Console.HttpMobileReport.MobileReportActionService {
        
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
        
        public Ixdenex.MobileReport.ClientModels.ClientMobileReportResult SetAction(byte[] result, bool isCompress) {
            return base.Channel.SetAction(result, isCompress);
        }
        
        public bool SendWechatMessage(string type, string openid, string content) {
            return base.Channel.SendWechatMessage(type, openid, content);
        }
    }
}
