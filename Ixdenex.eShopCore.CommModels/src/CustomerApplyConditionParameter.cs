namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 客户注册申请表实体类(Ent_CustomerApply)条件类
    /// </summary>
    public class CustomerApplyConditionParameter : Ixdenex.eShopCore.CommModels.Domain.Conditions.ConditionParameterExtendBase
    {
        /// <summary>
        /// 客户姓名
        /// </summary>
        public string CustName { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string MobileNo { get; set; }
        /// <summary>
        /// 审核状态
        /// </summary>
        public ApprovalStatus? ApprovalStatus { get; set; }
    }

   
}
