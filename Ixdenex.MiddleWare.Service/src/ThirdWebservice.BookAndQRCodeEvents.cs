#pragma warning disable 1591

namespace Ixdenex.MiddleWare.Service {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Each event has its own delegate type rather than a shared one, and has no handlers until
        /// a caller subscribes.
        /// </summary>
        public event DepositACompletedEventHandler DepositACompleted;
        
        public event GetPaymentBooksCompletedEventHandler GetPaymentBooksCompleted;
        
        public event GetPaymentBooksForXmlCompletedEventHandler GetPaymentBooksForXmlCompleted;
        
        public event GrantSubsidyCompletedEventHandler GrantSubsidyCompleted;
        
        public event GetErrTxtCompletedEventHandler GetErrTxtCompleted;
        
        public event GetQRCodeCompletedEventHandler GetQRCodeCompleted;
        
        public event GetPerInfoCompletedEventHandler GetPerInfoCompleted;
        
        public event GetDealerQRCodeCompletedEventHandler GetDealerQRCodeCompleted;
        
        public event QueryOrderByQRCodeCompletedEventHandler QueryOrderByQRCodeCompleted;
        
        public event GetDoorConfigCompletedEventHandler GetDoorConfigCompleted;
    }
#pragma warning restore 1591
}
