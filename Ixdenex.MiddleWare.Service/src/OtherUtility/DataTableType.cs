namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// The tables a downloaded Wxd order is written to (IxdenexWxdOrderHelper keys its key columns,
    /// SQL and order numbers by it).
    /// </summary>
    public enum DataTableType
    {
        InsertOrder,
        InsertOrderOfflineDetail,
        InsertOrderPayment,
    }
}
