namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 审批状态
    /// </summary>
    public enum ApprovalStatus
    {
        /// <summary>
        /// 未审批
        /// </summary>
        UnApproval = 0,

        /// <summary>
        /// 已审批
        /// </summary>
        Approval = 1,
    }
}
