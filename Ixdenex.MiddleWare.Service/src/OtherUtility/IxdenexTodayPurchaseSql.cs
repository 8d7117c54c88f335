namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// The product look-ups that the Meituan order conversion runs (by order numbers, by new code,
    /// by sku id). Their SQL is not part of this source and is not written anew, so each stays null
    /// and the look-up fails with the database's error, which the conversion logs.
    /// </summary>
    internal static class IxdenexTodayPurchaseSql
    {
        internal static readonly string GetProductIDByOrders;
        internal static readonly string GetProductID;
        internal static readonly string GetProductIDBySkuId;
    }
}
