/*
 * Declares the two SOAP operations the window calls on the middleware, and a client that forwards
 * each call unchanged over a WCF channel. The Action and ReplyAction names on each operation must
 * match the service's, or the service answers with a fault instead of running the operation.
 */
using System.ServiceModel;

namespace Ixdenex.MiddleWare.UI.ServiceReference1
{
    /// <summary>
    /// Client side of the middleware's SOAP contract (Ixdenex.MiddleWare.Service.IMiddleWare),
    /// with the operations the window calls. The endpoint is "BasicHttpBinding_IMiddleWare" in
    /// App.config; WCFClient.GetClient sets the binding and address in code.
    /// </summary>
    [ServiceContract(Name = "IMiddleWare", ConfigurationName = "ServiceReference1.IMiddleWare")]
    public interface IMiddleWare
    {
        /// <summary>
        /// The reply is a single string that the caller parses itself; this contract does not
        /// describe its shape.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/IMiddleWare/TigerActionBackJson", ReplyAction = "http://tempuri.org/IMiddleWare/TigerActionBackJsonResponse")]
        string TigerActionBackJson(string type, string par1, string par2, string par3, string par4, string par5, string par6, string par7, byte[] par8, byte[] par9);

        /// <summary>
        /// The reply fills W82RetMsg only while that class's data-contract name and namespace match
        /// the service's. On a mismatch, State and Msg stay at their defaults and no error is
        /// raised.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/IMiddleWare/VipIntegralPay", ReplyAction = "http://tempuri.org/IMiddleWare/VipIntegralPayResponse")]
        W82RetMsg VipIntegralPay(string accountID, string cardID, string voucherNo, System.DateTime payDate, string branchNo, string posID, decimal payInt, decimal payAmount);
    }

    public class MiddleWareClient : ClientBase<IMiddleWare>, IMiddleWare
    {
        /// <summary>
        /// Reads the endpoint configured for this contract; if there is none or more than one,
        /// ClientBase throws InvalidOperationException.
        /// </summary>
        public MiddleWareClient()
        {
        }

        public string TigerActionBackJson(string type, string par1, string par2, string par3, string par4, string par5, string par6, string par7, byte[] par8, byte[] par9)
        {
            return Channel.TigerActionBackJson(type, par1, par2, par3, par4, par5, par6, par7, par8, par9);
        }

        public W82RetMsg VipIntegralPay(string accountID, string cardID, string voucherNo, System.DateTime payDate, string branchNo, string posID, decimal payInt, decimal payAmount)
        {
            return Channel.VipIntegralPay(accountID, cardID, voucherNo, payDate, branchNo, posID, payInt, payAmount);
        }
    }
}
