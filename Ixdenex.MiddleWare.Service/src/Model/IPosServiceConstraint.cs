namespace Ixdenex.MiddleWare.Service.Model
{
    /// <summary>
    /// Marks the new-POS services (LoginService, SaleService, DataService) that
    /// MiddleWareController.CreateNewPosWCFHost hosts; its callers use it only as a constraint. A
    /// base class, not an interface: Mono's WCF reads the operations of a service class that is its
    /// own contract twice when the class implements an interface, and the host's constructor then
    /// throws (duplicate WebInvoke).
    /// </summary>
    public abstract class IPosServiceConstraint
    {
    }
}
