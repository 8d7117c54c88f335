using System.Collections.Generic;

namespace Ixdenex.MiddleWare.Service.BLL.BalanceEditPriceServer
{
    // 商品变价同步接口 请求主体类
    public class SyncIremPriceRequest
    {
        /// <summary>
        /// 门店编号
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 门店设备id
        /// </summary>
        public string device_id { get; set; }
        /// <summary>
        /// 商品sku列表
        /// </summary>
        public List<SyncItemPriceInfo> items { get; set; }
    }

    // 同步的商品信息实体
    public class SyncItemPriceInfo
    {
        /// <summary>
        /// 商品sku编号
        /// </summary>
        public string item_subno { get; set; }
        /// <summary>
        /// 新销售价
        /// </summary>
        public decimal sale_price { get; set; }
        /// <summary>
        /// 新会员价
        /// </summary>
        public decimal member_price { get; set; }
    }
}
