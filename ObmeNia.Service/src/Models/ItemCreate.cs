/*
 * Carries one new item's values as plain settable properties, with no checks or logic of its own.
 * Quantities, cycles, tax rates and the num fields are non-nullable decimals, while prices, flags
 * and codes are strings.
 */
namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class ItemCreate
    {
        /// <summary>
        /// Decimal properties like this one start at 0, so a value the caller leaves out cannot be
        /// told apart from an explicit zero.
        /// </summary>
        public decimal arrive_cycle { get; set; }

        /// <summary>
        /// Prices are strings, not decimals: they stay null when not given and are not parsed or
        /// range-checked here.
        /// </summary>
        public string base_price { get; set; }

        public string bind_flag { get; set; }

        public string branch_buy { get; set; }

        public string brand_no { get; set; }

        public decimal buy_cycle { get; set; }

        public decimal buy_tax { get; set; }

        public string changepx_flag { get; set; }

        public string class_no { get; set; }

        public string counter_no { get; set; }

        public string flag1 { get; set; }

        public string flag2 { get; set; }

        public string flag3 { get; set; }

        public string flag5 { get; set; }

        public string grade { get; set; }

        public string in_price { get; set; }

        public decimal init_qty { get; set; }

        public string item_name { get; set; }

        public string item_no { get; set; }

        public string item_size { get; set; }

        public string item_son_no { get; set; }

        /// <summary>
        /// This is a decimal like the other quantities, while item_son_no beside it is a string
        /// that stays null when unset.
        /// </summary>
        public decimal item_son_qty { get; set; }

        public string item_subname { get; set; }

        public string item_subno { get; set; }

        public decimal num1 { get; set; }

        public decimal num2 { get; set; }

        public decimal num3 { get; set; }

        public decimal num4 { get; set; }

        public decimal num5 { get; set; }

        public string other1 { get; set; }

        public string other2 { get; set; }

        public string product_area { get; set; }

        public string sale_price { get; set; }

        public decimal sale_tax { get; set; }

        public string sale_type { get; set; }

        public decimal shelf_day { get; set; }

        public string sort_no { get; set; }

        public string state { get; set; }

        public string stock_flag { get; set; }

        public string sub_price_flag { get; set; }

        public string sup_no { get; set; }

        public string unit_no { get; set; }

        public string vip_price { get; set; }

        public string weight_flag { get; set; }
    }
}
