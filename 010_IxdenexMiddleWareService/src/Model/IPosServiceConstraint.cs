namespace Ixdenex.MiddleWare.Service.Model
{
    /// <summary>
    /// Marks the new-POS services (LoginService, SaleService, DataService) that
    /// MiddleWareController.CreateNewPosWCFHost hosts; missing from the first commit, written from
    /// those callers, which use it only as a constraint.
    /// </summary>
    public interface IPosServiceConstraint
    {
    }
}
