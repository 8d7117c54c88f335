/*
 * A property bag for one item line, with no logic; W82ZBLPayFlow carries a list of these in
 * details. When it is written with ToJson, JsonConvert uses each property name as spelled here, so
 * these camel-case names are the JSON field names.
 */
namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// One item line of a sale flow uploaded to the ZBL platform.
    /// </summary>
    public class W82ZBLSaleFlow
    {
        public string branchNo { get; set; }
        public string brandName { get; set; }
        public string brandNo { get; set; }
        public string className { get; set; }
        /// <summary>
        /// Three separate class name levels sit beside className and classNo.
        /// </summary>
        public string classNameLv1 { get; set; }
        public string classNameLv2 { get; set; }
        public string classNameLv3 { get; set; }
        public string classNo { get; set; }
        /// <summary>
        /// comNo and flowId are int, as in W82ZBLPayBase, while flowNo is text.
        /// </summary>
        public int comNo { get; set; }
        public string counterName { get; set; }
        public string counterNo { get; set; }
        /// <summary>
        /// Prices, quantities and amounts are decimal, so a value such as 0.1 is held exactly
        /// rather than as a binary fraction.
        /// </summary>
        public decimal currSalePrice { get; set; }
        public int flowId { get; set; }
        public decimal inPrice { get; set; }
        public decimal vipPrice { get; set; }
        public decimal basePrice { get; set; }
        public decimal salePrice { get; set; }
        public string flowNo { get; set; }
        public string itemName { get; set; }
        public string itemNo { get; set; }
        public string itemSubno { get; set; }
        public string itemSubname { get; set; }
        public string itemRemark { get; set; }
        public string itemSize { get; set; }
        public string operId { get; set; }
        public string operDate { get; set; }
        public string operName { get; set; }
        public string productArea { get; set; }
        public string saleMan { get; set; }
        public string saleManName { get; set; }
        public decimal saleQty { get; set; }
        public decimal saleAmt { get; set; }
        public string saleWay { get; set; }
        public string supNo { get; set; }
        public string supName { get; set; }
        public string unitNo { get; set; }
        public string unitName { get; set; }
        /// <summary>
        /// specFlag is text, not a bool.
        /// </summary>
        public string specFlag { get; set; }
        public decimal sourcePrice { get; set; }
        public string reasonNo { get; set; }
        public string reasonInfo { get; set; }
    }
}
