using System;
using System.Runtime.Serialization;

namespace Ixdenex.MiddleWare.Models

{
    /// <summary>
    /// 表名：co_big_buy_payrecord - 大批量进货单付款明细表，原始类名：CoBigBuyPayrecord
    /// </summary>
    [DataContract()]
    [AttributeInfo(ColumnsName = "co_big_buy_payrecord", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
    public struct W82CoBigBuyPayrecord
    {
        /// <summary>
        /// 单据编号
        /// 表字段：co_big_buy_payrecord.sheet_no
        /// 可空：YES
        /// 主键：NO
        /// 自动增长：NO
        /// 类型：str
        /// 长度：14
        /// </summary>
        [DataMember()]
        [AttributeInfo(ColumnsName = "sheet_no", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string sheet_no { set; get; }
        /// <summary>
        /// 收款项目
        /// 表字段：co_big_buy_payrecord.item_no
        /// 可空：YES
        /// 主键：NO
        /// 自动增长：YES
        /// 类型：int
        /// 长度：4
        /// </summary>
        [DataMember()]
        [AttributeInfo(ColumnsName = "item_no", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]        
        public int line_no { set; get; }
        /// <summary>
        /// 收款/付款方式
        /// 表字段：co_big_buy_payrecord.sale_way
        /// 可空：NO
        /// 主键：NO
        /// 自动增长：NO
        /// 类型：str
        /// 长度：20
        /// </summary>
        [DataMember()]
        [AttributeInfo(ColumnsName = "sale_way", DefaultValue = "A", IsInsert = true, IsSelect = true, IsUpdate = true)]        
        public string sale_way { set; get; }
        /// <summary>
        /// 收款方式
        /// 表字段：co_big_buy_payrecord.pay_way
        /// 可空：NO
        /// 主键：NO
        /// 自动增长：NO
        /// 类型：str
        /// 长度：20
        /// </summary>
        [DataMember()]
        [AttributeInfo(ColumnsName = "pay_way", DefaultValue = "A", IsInsert = true, IsSelect = true, IsUpdate = true)]        
        public string pay_way { set; get; }
        /// <summary>
        /// 币种编码
        /// 表字段：co_big_buy_payrecord.coin_no
        /// 可空：NO
        /// 主键：NO
        /// 自动增长：NO
        /// 类型：str
        /// 长度：6
        /// </summary>
        [DataMember()]
        [AttributeInfo(ColumnsName = "coin_no", DefaultValue = "RMB", IsInsert = true, IsSelect = true, IsUpdate = true)]       
        public string coin_no { set; get; }
        /// <summary>
        /// 币种利率
        /// 表字段：co_big_buy_payrecord.coin_rate
        /// 可空：NO
        /// 主键：NO
        /// 自动增长：NO
        /// 类型：decimal
        /// 长度：14
        /// </summary>
        [DataMember()]
        [AttributeInfo(ColumnsName = "coin_rate", DefaultValue = "1", IsInsert = true, IsSelect = true, IsUpdate = true)]        
        public decimal coin_rate { set; get; }
        /// <summary>
        /// 收款/付款额
        /// 表字段：co_big_buy_payrecord.pay_amt
        /// 可空：NO
        /// 主键：NO
        /// 自动增长：NO
        /// 类型：decimal
        /// 长度：14
        /// </summary>
        [DataMember()]
        [AttributeInfo(ColumnsName = "pay_amt", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]        
        public decimal pay_amt { set; get; }
        /// <summary>
        /// 操作员
        /// 表字段：co_big_buy_payrecord.oper_id
        /// 可空：NO
        /// 主键：NO
        /// 自动增长：NO
        /// 类型：str
        /// 长度：10
        /// </summary>
        [DataMember()]
        [AttributeInfo(ColumnsName = "oper_id", DefaultValue = "1001", IsInsert = true, IsSelect = true, IsUpdate = true)]        
        public string oper_id { set; get; }
        /// <summary>
        /// 收款/付款时间
        /// 表字段：co_big_buy_payrecord.oper_date
        /// 可空：NO
        /// 主键：NO
        /// 自动增长：NO
        /// 类型：datetime-8
        /// 长度：8
        /// </summary>
        [DataMember()]
        [AttributeInfo(ColumnsName = "oper_date", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]        
        public DateTime oper_date { set; get; }
        /// <summary>
        /// 备注
        /// 表字段：co_big_buy_payrecord.memo
        /// 可空：NO
        /// 主键：NO
        /// 自动增长：NO
        /// 类型：str
        /// 长度：200
        /// </summary>
        [DataMember()]
        [AttributeInfo(ColumnsName = "memo", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]        
        public string memo { set; get; }
    }
}
