using System;

namespace CylaNex.Model
{
    /// <summary>
    /// 专柜管理
    /// </summary>
    [ObjectDoc("W83CounterInfo", "class", "专柜信息", "Blue", 22, "", typeof(W83CounterInfo))]
    [DefaultCustom("ct_counter_info", "ct_counter_info", null, true, true, true, true)]
    public class W83CounterInfo
    {
        /// <summary>
        /// 保底金额
        /// </summary>
        [ObjectDoc("KeepAmt", "decimal", "保底金额", "Black", 18, "", typeof(string))]
        [DefaultCustom("keep_amt", "keep_amt", "", true, false, false, false)]
        public decimal KeepAmt { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [ObjectDoc("Remark", "string", "备注", "Black", 18, "", typeof(string))]
        [DefaultCustom("remark", "remark", "", true, false, false, false)]
        public string Remark { get; set; }
        /// <summary>
        /// 固定租金
        /// </summary>
        [ObjectDoc("FixupAmt", "decimal", "固定租金", "Black", 18, "", typeof(string))]
        [DefaultCustom("fixup_amt", "fixup_amt", "", true, false, false, false)]
        public decimal FixupAmt { get; set; }
        /// <summary>
        /// 禁用标志
        /// </summary>
        [ObjectDoc("DisplayFlag", "string", "禁用标志", "Black", 18, "", typeof(string))]
        [DefaultCustom("display_flag", "display_flag", "", true, false, false, false)]
        public string DisplayFlag { get; set; }
        /// <summary>
        /// 扣点率
        /// </summary>
        [ObjectDoc("SubRate", "decimal", "扣点率", "Black", 18, "", typeof(string))]
        [DefaultCustom("sub_rate", "sub_rate", "", true, false, false, false)]
        public decimal SubRate { get; set; }
        /// <summary>
        /// 特价扣点率
        /// </summary>
        [ObjectDoc("SubSpecRate", "decimal", "特价扣点率", "Black", 18, "", typeof(string))]
        [DefaultCustom("sub_spec_rate", "sub_spec_rate", "", true, false, false, false)]
        public decimal SubSpecRate { get; set; }
        /// <summary>
        /// 修改人Id
        /// </summary>
        [ObjectDoc("OperId", "string", "修改人", "Black", 18, "", typeof(string))]
        [DefaultCustom("oper_id", "oper_id", "", true, false, false, false)]
        public string OperId { get; set; }
        /// <summary>
        /// 修改日期
        /// </summary>
        [ObjectDoc("OperDate", "DateTime", "修改日期", "Black", 18, "", typeof(string))]
        [DefaultCustom("oper_date", "oper_date", "", true, false, false, false)]
        public DateTime OperDate { get; set; }
        /// <summary>
        /// 专柜号
        /// </summary>
        [ObjectDoc("CounterNo", "string", "专柜号", "Black", 18, "", typeof(string))]
        [DefaultCustom("counter_no", "counter_no", "", true, false, false, false)]
        public string CounterNo { get; set; }
        /// <summary>
        /// 专柜类型
        /// </summary>
        [ObjectDoc("CounterType", "string", "专柜类型", "Black", 18, "", typeof(string))]
        [DefaultCustom("counter_type", "counter_type", "", true, false, false, false)]
        public string CounterType { get; set; }
        /// <summary>
        /// 专柜名称
        /// </summary>
        [ObjectDoc("CounterName", "string", "专柜名称", "Black", 18, "", typeof(string))]
        [DefaultCustom("counter_name", "counter_name", "", true, false, false, false)]
        public string CounterName { get; set; }
        /// <summary>
        /// 专柜商
        /// </summary>
        [ObjectDoc("CounterSupNo", "string", "专柜商", "Black", 18, "", typeof(string))]
        [DefaultCustom("counter_sup_no", "counter_sup_no", "", true, false, false, false)]
        public string CounterSupNo { get; set; }
    }
}
