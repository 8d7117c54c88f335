/*
 * Declares a WCF service contract whose single operation, GetOnLine, returns a byte array.
 */
using System.ServiceModel;

namespace Ixdenex.MiddleWare.UI
{
    [ServiceContract]
    public interface IMiddleWare
    {
        [OperationContract]
        byte[] GetOnLine();
    }
}
