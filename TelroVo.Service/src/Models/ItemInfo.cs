/*
 * Flat record of one item's price data in snake_case: sale, VIP and discount VIP prices, special
 * price fields with needed quantities and VIP limits, gift fields, unit and size. Flag fields are
 * strings, not bools.
 */
namespace TelroVo.Service.Models
{
    public class ItemInfo
    {
        public string item_no { get; set; }
        public string item_subno { get; set; }
        public string item_name { get; set; }
        public string item_subname { get; set; }
        public string counter_no { get; set; }
        public string changepx_flag { get; set; }
        public string display_flag { get; set; }
        /// <summary>
        /// Prices and quantities are non-nullable decimals, so a missing value reads as 0, not
        /// null.
        /// </summary>
        public decimal sale_price { get; set; }
        public decimal vip_price { get; set; }
        public decimal dsct_vip_price { get; set; }
        public decimal spec_price { get; set; }
        public string special_type { get; set; }
        public decimal spec_need_qty { get; set; }
        public decimal spec_vip_price { get; set; }
        public string spec_vip_type { get; set; }
        public decimal spec_vip_need_qty { get; set; }
        public decimal spec_vip_nday_limit { get; set; }
        public decimal spec_vip_can_buyqty { get; set; }
        public string is_gift_master { get; set; }
        public decimal gift_need_qty { get; set; }
        public decimal gift_donate_amt { get; set; }
        public decimal g_vip_need_integral { get; set; }
        public string unit_no { get; set; }
        public string item_size { get; set; }
        public string dzc_gdsj_px_cc_flag { get; set; }
    }
}
