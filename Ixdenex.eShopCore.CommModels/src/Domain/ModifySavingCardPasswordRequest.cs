namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 修改储值卡密码请求对象
    /// </summary>
    public class ModifySavingCardPasswordRequest
    {
        /// <summary>
        /// 储值卡id
        /// </summary>
        public string CardId { get; set; } = string.Empty;

        /// <summary>
        /// 新密码
        /// </summary>
        public string PasswordNew { get; set; } = string.Empty;

        /// <summary>
        /// 旧密码
        /// </summary>
        public string PasswordOld { get; set; } = string.Empty;
    }
}
