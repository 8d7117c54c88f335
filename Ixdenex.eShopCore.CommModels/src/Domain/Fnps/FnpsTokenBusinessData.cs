namespace Ixdenex.eShopCore.CommModels.Domain.Fnps
{
    /// <summary>
    /// Token grant data; expire_in and re_expire_in are seconds, so the expiry is the grant time
    /// plus that count, e.g. 3600 gives one hour.
    /// </summary>
    public class FnpsTokenBusinessData
    {
        /// <summary>
        /// 开放平台分配app_id
        /// </summary>
        public string app_id { get; set; }

        /// <summary>
        /// 商户id
        /// </summary>
        public string merchant_id { get; set; }

        /// <summary>
        /// 请求开放平台业务数据凭证
        /// </summary>
        public string access_token { get; set; }

        /// <summary>
        /// 刷新开放平台业务的access_token	
        /// </summary>
        public string refresh_token { get; set; }

        /// <summary>
        /// 有效时间（单位为秒，integer）
        /// </summary>
        public int expire_in { get; set; }

        /// <summary>
        /// 重新刷新有效时间（单位为秒，integer）
        /// </summary>
        public int re_expire_in { get; set; }
    }
}
