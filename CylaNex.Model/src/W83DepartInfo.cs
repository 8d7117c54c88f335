using System;

namespace CylaNex.Model
{
    /// <summary>
    /// 部门信息
    /// </summary>
    [ObjectDoc("W83DepartInfo", "class", "部门信息", "Blue", 22, "", typeof(W83DepartInfo))]
    [DefaultCustom("ba_depart_info", "ba_depart_info", null, true, true, true, true)]
    public class W83DepartInfo
    {
        /// <summary>
        /// 备注
        /// </summary>
        [ObjectDoc("Memo", "string", "备注", "Black", 18, "", typeof(string))]
        [DefaultCustom("memo", "memo", "", true, false, false, false)]
        public string Memo { get; set; }
        /// <summary>
        /// 部门编号
        /// </summary>
        [ObjectDoc("DepartNo", "string", "部门编号", "Black", 18, "", typeof(string))]
        [DefaultCustom("depart_no", "depart_no", "", true, false, false, false)]
        public string DepartNo { get; set; }
        /// <summary>
        /// 部门名称
        /// </summary>
        [ObjectDoc("DepartName", "string", "部门名称", "Black", 18, "", typeof(string))]
        [DefaultCustom("depart_name", "depart_name", "", true, false, false, false)]
        public string DepartName { get; set; }
        /// <summary>
        /// 操作日期
        /// </summary>
        [ObjectDoc("OperDate", "DateTime", "操作日期", "Black", 18, "", typeof(string))]
        [DefaultCustom("oper_date", "oper_date", "", true, false, false, false)]
        public DateTime OperDate { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        [ObjectDoc("OperId", "string", "操作员", "Black", 18, "", typeof(string))]
        [DefaultCustom("oper_id", "oper_id", "", true, false, false, false)]
        public string OperId { get; set; }
        /// <summary>
        /// 负责人
        /// </summary>
        [ObjectDoc("Manager", "string", "负责人", "Black", 18, "", typeof(string))]
        [DefaultCustom("manager", "manager", "", true, false, false, false)]
        public string Manager { get; set; }
        /// <summary>
        /// 禁用
        /// </summary>
        [ObjectDoc("DisplayFlag", "string", "禁用", "Black", 18, "", typeof(string))]
        [DefaultCustom("display_flag", "display_flag", "", true, false, false, false)]
        public string DisplayFlag { get; set; }
        /// <summary>
        /// 联系电话
        /// </summary>
        [ObjectDoc("Tel", "string", "联系电话", "Black", 18, "", typeof(string))]
        [DefaultCustom("tel", "tel", "", true, false, false, false)]
        public string Tel { get; set; }
    }
}
