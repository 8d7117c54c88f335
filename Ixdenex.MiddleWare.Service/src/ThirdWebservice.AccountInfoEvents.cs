/*
 * Declares completion events on a partial SOAP HTTP client class for account info, blacklist
 * changes, account pictures, sign-in and query password operations. Each event has its own handler
 * delegate type.
 */
namespace Ixdenex.MiddleWare.Service
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// A field-like event stays null until a handler is attached, so code raising it must check
        /// for subscribers first.
        /// </summary>
        public event GetCompleteAccInfosForXmlCompletedEventHandler GetCompleteAccInfosForXmlCompleted;
        
        public event GetAccInfoVersionCompletedEventHandler GetAccInfoVersionCompleted;
        
        public event GetBlackListChgCompletedEventHandler GetBlackListChgCompleted;
        
        public event GetBlackListChgForXmlCompletedEventHandler GetBlackListChgForXmlCompleted;
        
        public event GetBlackListChgVersionCompletedEventHandler GetBlackListChgVersionCompleted;
        
        public event UploadAccInfoCompletedEventHandler UploadAccInfoCompleted;
        
        /// <summary>
        /// Picture delete and upload completions are separate events, so a handler on one never
        /// sees the other.
        /// </summary>
        public event DeleteAccPicCompletedEventHandler DeleteAccPicCompleted;
        
        public event UploadAccPicCompletedEventHandler UploadAccPicCompleted;
        
        public event SignInCompletedEventHandler SignInCompleted;
        
        public event ChangeQueryPasswordCompletedEventHandler ChangeQueryPasswordCompleted;
    }
}
