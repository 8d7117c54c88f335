/*
 * Holds one line of a sales sheet as a value type whose public properties each carry a
 * [DataMember] for data-contract serialization and an AttributeInfo naming a column of
 * co_salesheet_detail, with insert, select and update flags. Each property only reads or writes
 * its own private backing field, with no checks or conversions. Most properties map one-to-one to
 * a plain column. cost_price instead carries a SQL subquery as its column name and is flagged for
 * select only, so its value comes from a lookup against wh_inout_flow rather than from a stored
 * column.
 */
using Newtonsoft.Json;
using System.Linq;
using System.Runtime.Serialization;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// [DataContract] makes data-contract serializers take only the [DataMember] properties, and
    /// the private fields below have no DataMember, so they are reached only through those
    /// properties. Because this is a struct, assigning it or reading it out of a list copies every
    /// field, so setting a property on such a copy leaves the original line unchanged.
    /// </summary>
    [DataContract]
    [AttributeInfo(ColumnsName = "co_salesheet_detail", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
    public struct W82CoSaleSheetDetail
    {
        /// <summary>
        /// Sheet number. The cost_price subquery matches wh_inout_flow.voucher_no against this
        /// column and also requires the voucher to start with "SO", so a line whose sheet number
        /// has any other prefix finds no flow row in that lookup.
        /// </summary>
        private string _sheetno;
        /// <summary>
        /// Line number within the sheet; a plain int, so an unset line reads as 0.
        /// </summary>
        private int _lineno;
        /// <summary>
        /// Item number, the second key the cost_price subquery matches on, together with the sheet
        /// number.
        /// </summary>
        private string _iteno;
        private string _uniteno;
        /// <summary>
        /// The column's AttributeInfo default is "1", but this field has no initializer, so
        /// default(W82CoSaleSheetDetail) holds 0 here until unit_factor is set.
        /// </summary>
        private decimal _unitfactor;
        private decimal _saleprice;
        private decimal _realprice;
        /// <summary>
        /// Sale quantity must also equal wh_inout_flow.real_qty for the cost_price subquery to
        /// match: a line with quantity 3 only picks up a flow row whose real_qty is also 3.
        /// </summary>
        private decimal _saleqty;
        private decimal _saleamt;
        private decimal _saletax;
        /// <summary>
        /// Plain flag; nothing in this struct recalculates sale_tax or sale_amt from it.
        /// </summary>
        private bool _istax;
        private string _other1;
        private string _other2;
        private string _other3;
        private decimal _currentsalepx;
        private decimal _currentinpx;
        /// <summary>
        /// Valid date is kept as a string, so no date parsing or format check happens in this type.
        /// </summary>
        private string _validdate;
        private string _batchno;
        /// <summary>
        /// Filled only through the select subquery. Its AttributeInfo sets IsInsert and IsUpdate to
        /// false, so a value assigned here is not marked for writing back to the table.
        /// </summary>
        private decimal _costprice;
        /// <summary>
        /// 单号
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "sheet_no", DefaultValue = null, IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string sheet_no { get { return this._sheetno; } set { this._sheetno = value; } }

        /// <summary>
        /// 行号
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "line_no", DefaultValue = null, IsInsert = true, IsSelect = true, IsUpdate = true)]
        public int line_no { get { return this._lineno; } set { this._lineno = value; } }

        /// <summary>
        /// 商品单号
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "item_no", DefaultValue = null, IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string item_no { get { return this._iteno; } set { this._iteno = value; } }

        /// <summary>
        /// 条码
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "unit_no", DefaultValue = null, IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string unit_no { get { return this._uniteno; } set { this._uniteno = value; } }

        /// <summary>
        /// 条码换算比率
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "unit_factor", DefaultValue = "1", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public decimal unit_factor { get { return this._unitfactor; } set { this._unitfactor = value; } }

        /// <summary>
        /// 含税零售价
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "sale_price", DefaultValue = null, IsInsert = true, IsSelect = true, IsUpdate = true)]
        public decimal sale_price { get { return this._saleprice; } set { this._saleprice = value; } }

        /// <summary>
        /// 实际零售价
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "real_price", DefaultValue = null, IsInsert = true, IsSelect = true, IsUpdate = true)]
        public decimal real_price { get { return this._realprice; } set { this._realprice = value; } }

        /// <summary>
        ///销售数量
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "sale_qty", DefaultValue = null, IsInsert = true, IsSelect = true, IsUpdate = true)]
        public decimal sale_qty { get { return this._saleqty; } set { this._saleqty = value; } }

        /// <summary>
        /// 金额
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "sale_amt", DefaultValue = null, IsInsert = true, IsSelect = true, IsUpdate = true)]
        public decimal sale_amt { get { return this._saleamt; } set { this._saleamt = value; } }

        /// <summary>
        /// 销售税额
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "sale_tax", DefaultValue = null, IsInsert = true, IsSelect = true, IsUpdate = true)]
        public decimal sale_tax { get { return this._saletax; } set { this._saletax = value; } }

        /// <summary>
        ///是否价格已经包括增值税。
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "is_tax", DefaultValue = null, IsInsert = true, IsSelect = true, IsUpdate = true)]
        public bool is_tax { get { return this._istax; } set { this._istax = value; } }

        /// <summary>
        /// 备注1
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "other1", DefaultValue = null, IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string other1 { get { return this._other1; } set { this._other1 = value; } }

        /// <summary>
        /// 备注2
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "other2", DefaultValue = null, IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string other2 { get { return this._other2; } set { this._other2 = value; } }
       
        /// <summary>
        ///  备注3
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "other3", DefaultValue = null, IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string other3 { get { return this._other3; } set { this._other3 = value; } }

        /// <summary>
        /// 当前零售价
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "current_salepx", DefaultValue = null, IsInsert = true, IsSelect = true, IsUpdate = true)]
        public decimal current_salepx { get { return this._currentsalepx; } set { this._currentsalepx = value; } }

        /// <summary>
        /// 商品的标准进价
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "current_inpx", DefaultValue = null, IsInsert = true, IsSelect = true, IsUpdate = true)]
        public decimal current_inpx { get { return this._currentinpx; } set { this._currentinpx = value; } }

        /// <summary>
        /// 有效日期
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "valid_date", DefaultValue = null, IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string valid_date { get { return this._validdate; } set { this._validdate = value; } }

        /// <summary>
        /// 批号
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "batch_no", DefaultValue = null, IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string batch_no { get { return this._batchno; } set { this._batchno = value; } }
        /// <summary>
        /// 商品成本价
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "'cost_price'=(select current_costpx from wh_inout_flow where  voucher_no is not null and left(voucher_no,2)='SO' and real_qty=co_salesheet_detail.sale_qty and  wh_inout_flow.voucher_no=co_salesheet_detail.sheet_no and wh_inout_flow.item_no=co_salesheet_detail.item_no) ",
           DefaultValue = null, IsInsert = false, IsSelect = true, IsUpdate = false)]
        public decimal cost_price { get { return this._costprice; } set { this._costprice = value; } }

    }
}
