using System.Runtime.Serialization;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// 表名：co_big_buy_sheet_detail，原始类名：CoBigBuySheetDetail
    /// </summary>
    [DataContract()]
    [AttributeInfo(ColumnsName = "co_big_buy_sheet_detail", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
    public partial class W82CoBigBuySheetDetail
    {
        /// <summary>
        /// 单据编号
        /// 表字段：co_big_buy_sheet_detail.sheet_no
        /// 可空：NO
        /// 主键：YES
        /// 自动增长：NO
        /// 类型：str
        /// 长度：14
        /// </summary>
        [DataMember()]
        [AttributeInfo(ColumnsName = "sheet_no", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string sheet_no { set; get; }
        /// <summary>
        /// 条目号
        /// 表字段：co_big_buy_sheet_detail.item_no
        /// 可空：NO
        /// 主键：YES
        /// 自动增长：NO
        /// 类型：str
        /// 长度：3
        /// </summary>
        [DataMember()]
        [AttributeInfo(ColumnsName = "item_no", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string item_no { set; get; }
        /// <summary>
        /// 单位编码
        /// 表字段：co_big_buy_sheet_detail.unit_no
        /// 可空：NO
        /// 主键：NO
        /// 自动增长：NO
        /// 类型：str
        /// 长度：14
        /// </summary>
        [DataMember()]
        [AttributeInfo(ColumnsName = "unit_no", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string unit_no { set; get; }
        /// <summary>
        /// 进货数量
        /// 表字段：co_big_buy_sheet_detail.buy_qnty
        /// 可空：NO
        /// 主键：NO
        /// 自动增长：NO
        /// 类型：decimal
        /// 长度：14
        /// </summary>
        [DataMember()]
        [AttributeInfo(ColumnsName = "buy_qnty", DefaultValue = "0", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public decimal buy_qnty { set; get; }
        /// <summary>
        /// 进货利润率
        /// 表字段：co_big_buy_sheet_detail.real_price
        /// 可空：NO
        /// 主键：NO
        /// 自动增长：NO
        /// 类型：decimal
        /// 长度：14
        /// </summary>
        [DataMember()]
        [AttributeInfo(ColumnsName = "real_price", DefaultValue = "0", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public decimal real_price { set; get; }
        /// <summary>
        /// 销售价
        /// 表字段：co_big_buy_sheet_detail.sale_price
        /// 可空：NO
        /// 主键：NO
        /// 自动增长：NO
        /// 类型：decimal
        /// 长度：14
        /// </summary>
        [DataMember()]
        [AttributeInfo(ColumnsName = "sale_price", DefaultValue = "0", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public decimal sale_price { set; get; }
        /// <summary>
        /// VIP价格
        /// 表字段：co_big_buy_sheet_detail.vip_price
        /// 可空：NO
        /// 主键：NO
        /// 自动增长：NO
        /// 类型：decimal
        /// 长度：14
        /// </summary>
        [DataMember()]
        [AttributeInfo(ColumnsName = "vip_price", DefaultValue = "0", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public decimal vip_price { set; get; }
        /// <summary>
        /// 销售金额
        /// 表字段：co_big_buy_sheet_detail.sale_money
        /// 可空：NO
        /// 主键：NO
        /// 自动增长：NO
        /// 类型：decimal
        /// 长度：14
        /// </summary>
        [DataMember()]
        [AttributeInfo(ColumnsName = "sale_money", DefaultValue = "0", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public decimal sale_money { set; get; }
        /// <summary>
        /// 其他1
        /// 表字段：co_big_buy_sheet_detail.other1
        /// 可空：NO
        /// 主键：NO
        /// 自动增长：NO
        /// 类型：str
        /// 长度：20
        /// </summary>
        [DataMember()]
        [AttributeInfo(ColumnsName = "other1", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string other1 { set; get; }
        /// <summary>
        /// 销售税率
        /// 表字段：co_big_buy_sheet_detail.sale_tax
        /// 可空：NO
        /// 主键：NO
        /// 自动增长：NO
        /// 类型：decimal
        /// 长度：4
        /// </summary>
        [DataMember()]
        [AttributeInfo(ColumnsName = "sale_tax", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public decimal sale_tax { set; get; }
        /// <summary>
        /// 是否计税
        /// 表字段：co_big_buy_sheet_detail.is_tax
        /// 可空：NO
        /// 主键：NO
        /// 自动增长：NO
        /// 类型：bool
        /// 长度：1
        /// </summary>
        [DataMember()]
        [AttributeInfo(ColumnsName = "is_tax", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public bool is_tax { set; get; }
    }
}
