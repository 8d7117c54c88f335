/*
 * Bundles one wholesale order header with its list of line objects so they travel as one value.
 * The property-level DefaultCustom names repeat those on the W83WholeSaleOrderMaster and
 * W83WholeSaleOrderDetail classes.
 */
using System.Collections.Generic;

namespace CylaNex.Model
{
    /// <summary>
    /// 功能:销售订单
    /// </summary>
    [ObjectDoc("W83WholeSaleOrder", "class", "销售订单对象", "Blue", 22, "", typeof(W83WholeSaleOrder))]
    [DefaultCustom("", "", "", true, true, true, true)]
    public class W83WholeSaleOrder
    {
        #region 销售订单明细

        #region 销售订单明细由特征代码自动生成
        /// <summary>
        /// Master is null on a new instance until assigned.
        /// </summary>
        [ObjectDoc("Master", "W83WholeSaleOrderMaster", "销售订单单头信息", "Black", 18, "", typeof(W83WholeSaleOrderMaster))]
        [DefaultCustom("co_order_master", "sheet", "", true, true, true, true)]
        public W83WholeSaleOrderMaster Master { get; set; }
        /// <summary>
        /// Details stays null until a list is assigned, so code that adds lines must create the
        /// list first.
        /// </summary>
        [ObjectDoc("Details", "List&lt;W83WholeSaleSheetDetail&gt;", "销售订单明细信息", "Black", 18, "", typeof(W83WholeSaleOrderDetail))]
        [DefaultCustom("co_order_detail", "", "", true, true, true, true)]
        public List<W83WholeSaleOrderDetail> Details { get; set; }
        #endregion
        #endregion
    }
}
