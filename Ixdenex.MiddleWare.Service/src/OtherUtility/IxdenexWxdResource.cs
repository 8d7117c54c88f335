namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// The texts that IxdenexWxdOrderHelper reads: a resource file this source does not hold.
    /// Its SQL (the e-shop order tables, inserts and queries of the store database), its deploy
    /// type values and its log texts cannot be rebuilt from the callers, so each stays null and the
    /// helper's jobs stop at their first query, which they log. Only the scheme test is plain from
    /// its use beside "https://" addresses.
    /// </summary>
    internal static class IxdenexWxdResource
    {
        internal static readonly string HttpsScheme = "https";
        internal static readonly string DeployType_Branch;
        internal static readonly string DeployType_Sync;
        internal static readonly string EshopAuthority_Exception;
        internal static readonly string EshopAuthority_ExpiredFormat;
        internal static readonly string EshopAuthority_LogTitle;
        internal static readonly string EshopAuthority_NotRegisteredFormat;
        internal static readonly string EshopAuthority_QueryFailed;
        internal static readonly string EshopAuthority_QueryUrlFormat;
        internal static readonly string Log_UpdateDbSettingsTitle;
        internal static readonly string MiddlewareDB_Column_Update;
        internal static readonly string MiddlewareDB_Table_Update;
        internal static readonly string NewOrder_InsertOrder;
        internal static readonly string NewOrder_InsertOrderOfflineDetail;
        internal static readonly string NewOrder_InsertOrderPayment;
        internal static readonly string ReturnOrder_ErrorFormat;
        internal static readonly string ReturnOrder_ErrorTitle;
        internal static readonly string ReturnOrder_ImportErrorTitle;
        internal static readonly string ReturnOrder_InsertDetailFormat;
        internal static readonly string ReturnOrder_InsertFormat;
        internal static readonly string ReturnOrder_InsertPaymentFormat;
        internal static readonly string ReturnOrder_LastGetTimeParamFormat;
        internal static readonly string ReturnOrder_LogTitle;
        internal static readonly string ReturnOrder_QueryLocalInfo;
        internal static readonly string ReturnOrder_QueryUrlFormat;
        internal static readonly string ReturnOrder_ReceivedLogFormat;
        internal static readonly string ReturnOrder_RollbackErrorTitle;
        internal static readonly string ReturnOrder_UpdateLastGetTime;
        internal static readonly string Set_EShopOrder_DownLoadTag_1;
        internal static readonly string Set_Login_Info;
        internal static readonly string Set_New_EShop_DownTag_1;
        internal static readonly string WriteOff_BranchNoCondition;
        internal static readonly string WriteOff_EmptyResponseFormat;
        internal static readonly string WriteOff_ErrorTitle;
        internal static readonly string WriteOff_NoHeadquarterSerialNo;
        internal static readonly string WriteOff_NoTenantToWriteOff;
        internal static readonly string WriteOff_OrderUpdateFailedFormat;
        internal static readonly string WriteOff_QueryLastGetOrderInfo;
        internal static readonly string WriteOff_QueryTenantOrdersFormat;
        internal static readonly string WriteOff_QueryTenantStateFormat;
        internal static readonly string WriteOff_RequestLogFormat;
        internal static readonly string WriteOff_RollbackErrorTitle;
        internal static readonly string WriteOff_SkipTenantState;
    }
}
