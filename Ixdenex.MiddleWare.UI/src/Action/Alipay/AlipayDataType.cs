namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// Members start at 1, so a default zero value matches no named kind.
    /// </summary>
    public enum AlipayDataType
    {
        /// <summary>
        /// Image API接口，用于上传和管理菜单所使用的图片。
        /// </summary>
        图片 = 1,

        /// <summary>
        /// API接口，用于管理门店。当前支持门店信息查询（shop.info.query）和门店信息修改（shop.info.modify）
        /// </summary>
        店铺信息 = 2
    }
}
