namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 请求字段校验用的正则表达式（RegularExpressionAttribute）。
    /// </summary>
    public static class CommonPattern
    {
        /// <summary>手机号码：1 开头的 11 位数字</summary>
        public const string Phone = @"^1[3-9]\d{9}$";
        /// <summary>性别：M 男、F 女、S 保密</summary>
        public const string Sex = @"^[MFS]$";
        public const string Email = @"^[\w.+-]+@[\w-]+(\.[\w-]+)+$";
        /// <summary>密码：6 到 16 位字母或数字</summary>
        public const string Password = @"^[0-9A-Za-z]{6,16}$";
        /// <summary>编码（如快递单号）：字母、数字或短横线</summary>
        public const string Code = @"^[0-9A-Za-z-]+$";
    }
}
