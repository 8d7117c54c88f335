namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// BackEnd is 0, so an unset session type reads as BackEnd.
    /// </summary>
    public enum SessionType
    {
        /// <summary>
        /// 后台网页会话
        /// </summary>
        BackEnd = 0,

        /// <summary>
        /// My network 会话
        /// </summary>
        FrontEnd = 1
    }
}
