
/*
 * Models one line of a sales flow. W83PosFlowDet holds item, unit, quantity, price and amount
 * fields, and W83PosFlowDetInfo adds FlowNo to tie a line to its flow. Every property has one
 * DefaultCustom entry whose source and alias both equal the property name, with an empty default
 * argument and only the first flag set.
 */
namespace CylaNex.Model
{

    /// <summary>
    /// Line type without FlowNo. W83PosFlowInfo.SaleDetail holds lines of this type, so a line in
    /// that list is tied to its flow by the list itself.
    /// </summary>
    public class W83PosFlowDet
    {

        /// <summary>
        /// 商品编号
        /// </summary>
        [DefaultCustom("ItemNo", "ItemNo", "", true, false, false, false)]
        public string ItemNo { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        [DefaultCustom("ItemName", "ItemName", "", true, false, false, false)]
        public string ItemName { get; set; }

        /// <summary>
        /// 商品规格
        /// </summary>
        [DefaultCustom("ItemSize", "ItemSize", "", true, false, false, false)]
        public string ItemSize { get; set; }

        /// <summary>
        /// 商品单位
        /// </summary>
        [DefaultCustom("UnitName", "UnitName", "", true, false, false, false)]
        public string UnitName { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        [DefaultCustom("SaleQty", "SaleQty", "", true, false, false, false)]
        public decimal SaleQty { get; set; }


        /// <summary>
        /// 折扣率
        /// </summary>
        [DefaultCustom("Buytax", "Buytax", "", true, false, false, false)]
        public decimal Buytax { get; set; }

        /// <summary>
        /// 销售单价
        /// </summary>
        [DefaultCustom("SalePrice", "SalePrice", "", true, false, false, false)]
        public decimal SalePrice { get; set; }

        /// <summary>
        /// 销售金额
        /// </summary>
        [DefaultCustom("SaleAmt", "SaleAmt", "", true, false, false, false)]
        public decimal SaleAmt { get; set; }

    }


    public class W83PosFlowDetInfo: W83PosFlowDet
    {
        /// <summary>
        /// A string, matching FlowNo on W83PosFlowInfo.
        /// </summary>
        [DefaultCustom("FlowNo", "FlowNo", "", true, false, false, false)]
        public string FlowNo { get; set; }
    }
}
