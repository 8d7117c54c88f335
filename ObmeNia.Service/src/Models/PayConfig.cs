namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class PayConfig
    {
        public string alipay_p_id { get; set; }

        public string alipay_shopid { get; set; }

        public string wechat_submchid { get; set; }
    }
}
