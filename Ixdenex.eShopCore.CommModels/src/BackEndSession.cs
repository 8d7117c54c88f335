namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 后台（管理端）会话：当前操作员及其可管理的线下门店。
    /// </summary>
    public class BackEndSession : Session
    {
        /// <summary>
        /// 当前操作员Id（写入 CreatorId/ModifierId）
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 操作员可管理的线下门店编号；空或仅 "undefined" 表示不限
        /// </summary>
        public string[] OfflineShopNos { get; set; }
    }
}
