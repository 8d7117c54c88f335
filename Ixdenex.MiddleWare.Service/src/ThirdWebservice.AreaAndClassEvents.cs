namespace Ixdenex.MiddleWare.Service {
    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event GetAreaParamForXmlCompletedEventHandler GetAreaParamForXmlCompleted;
        
        /// <remarks/>
        public event GetAccAreaParamVersionCompletedEventHandler GetAccAreaParamVersionCompleted;
        
        /// <remarks/>
        public event UploadAreaCompletedEventHandler UploadAreaCompleted;
        
        /// <remarks/>
        public event GetAccClassCompletedEventHandler GetAccClassCompleted;
        
        /// <remarks/>
        public event GetAccClassForXmlCompletedEventHandler GetAccClassForXmlCompleted;
        
        /// <remarks/>
        public event GetAccClassVersionCompletedEventHandler GetAccClassVersionCompleted;
        
        /// <remarks/>
        public event UploadAccClassCompletedEventHandler UploadAccClassCompleted;
        
        /// <remarks/>
        public event GetAccDepartmentCompletedEventHandler GetAccDepartmentCompleted;
        
        /// <remarks/>
        public event GetAccDepartmentForXmlCompletedEventHandler GetAccDepartmentForXmlCompleted;
        
        /// <remarks/>
        public event GetAccDepartmentVersionCompletedEventHandler GetAccDepartmentVersionCompleted;
    }
}
