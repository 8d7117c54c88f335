namespace Ixdenex.Global.zenravex.payutil {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="zenravex.payutil.IZenraVexHostService")]
    public interface IZenraVexHostService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IZenraVexHostService/Test", ReplyAction="http://tempuri.org/IZenraVexHostService/TestResponse")]
        bool Test();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IZenraVexHostService/PostWebRequest", ReplyAction="http://tempuri.org/IZenraVexHostService/PostWebRequestResponse")]
        string PostWebRequest(string postUrl, string paramData, string contentType);
    }
}
