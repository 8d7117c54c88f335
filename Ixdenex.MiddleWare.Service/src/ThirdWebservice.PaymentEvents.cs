/*
 * Adds ten completion events to the partial SOAP client proxy class, each typed by its own handler
 * delegate, so callers can attach handlers.
 */
namespace Ixdenex.MiddleWare.Service {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    
    
    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Like every event here, it stays null until a handler is attached, so code raising it
        /// must check for null first.
        /// </summary>
        public event ExchangeAccMonCompletedEventHandler ExchangeAccMonCompleted;
        
        public event GetAccDBMoneyCompletedEventHandler GetAccDBMoneyCompleted;
        
        public event GetAccDBMoneyAllCompletedEventHandler GetAccDBMoneyAllCompleted;
        
        public event PaymentCompletedEventHandler PaymentCompleted;
        
        public event AntiPaymentCompletedEventHandler AntiPaymentCompleted;
        
        public event DepositCompletedEventHandler DepositCompleted;
        
        /// <summary>
        /// The A and B variants are separate events, so handlers attached to PaymentCompleted do
        /// not receive them.
        /// </summary>
        public event PaymentACompletedEventHandler PaymentACompleted;
        
        public event PaymentBCompletedEventHandler PaymentBCompleted;
        
        public event AntiPaymentACompletedEventHandler AntiPaymentACompleted;
        
        public event AntiPaymentBCompletedEventHandler AntiPaymentBCompleted;
    }
}
