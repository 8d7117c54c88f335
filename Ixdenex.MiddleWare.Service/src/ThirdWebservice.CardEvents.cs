/*
 * Declares ten completion events on a partial SOAP client class built on SoapHttpClientProtocol,
 * so callers can attach handlers for these operations.
 */
namespace Ixdenex.MiddleWare.Service {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// A field-like event stays null until a handler subscribes, so code raising it must check
        /// for null first.
        /// </summary>
        public event GetServiceTimeCompletedEventHandler GetServiceTimeCompleted;
        
        public event InsetPreCardCompletedEventHandler InsetPreCardCompleted;
        
        public event CheckEquipCardCompletedEventHandler CheckEquipCardCompleted;
        
        public event EquipCardCompletedEventHandler EquipCardCompleted;
        
        public event GetClsDataCompletedEventHandler GetClsDataCompleted;
        
        public event GetCardCodeCompletedEventHandler GetCardCodeCompleted;
        
        public event GetDbCardMoneyCompletedEventHandler GetDbCardMoneyCompleted;
        
        public event UpLoadNonDealPaymentBooksCompletedEventHandler UpLoadNonDealPaymentBooksCompleted;
        
        public event RecallCardCompletedEventHandler RecallCardCompleted;
        
        /// <summary>
        /// This event is separate from RecallCardCompleted, so handlers on one are not called for
        /// the other.
        /// </summary>
        public event RecallNoCardCompletedEventHandler RecallNoCardCompleted;
    }
}
