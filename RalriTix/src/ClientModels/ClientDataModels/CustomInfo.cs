/*
 * Describes one row of a customer report and the attributes that set up its table display. A row
 * holds registration numbers and point counts, customer and payment text, branch counts, seven-day
 * login counts, a creation time and a custom SQL statement. QueryPanel uses the eight-flag form,
 * which turns on the branch list and the start and end dates. DataDescribe uses the full form:
 * rows open a property-detail view keyed on com_no, refresh, search and add buttons are shown, and
 * data loads on first open.
 */
using System;
using RalriTix.ClientModels;

namespace RalriTix.ClientModels.ClientDataModels
{
    /// <summary>
    /// 客户自定义报表的sql语句设置
    /// </summary>
    [Serializable]
    [QueryPanel(true, false, false, false, true, true, false, false)]
    [DataShowTypeInfo(DataChartType.默认)]
    [DataDescribe(true, DataClickType.属性详情, "com_no", true, false, false, false, true, false, true, true)]
    public class CustomInfo
    {
        /// <summary>
        /// Always returns the same text, giving every row an operation column. It uses the
        /// nine-argument column form, so client_click is "click".
        /// </summary>
        [DataColumnDescribe(1, "option" , "操作" , true, true, 50, 50, "click", "left")]
        public string option => "操作";

        /// <summary>
        /// Eight arguments bind to the form without client_click, so the trailing "left" is the
        /// alignment and client_click stays null. The columns below bind the same way.
        /// </summary>
        [DataColumnDescribe(1, "serial_no", "序列号", true, true, 50, 50, "left")]
        public string serial_no { get; set; }

        [DataColumnDescribe(1, "reg_no", "注册号", true, true, 50, 50, "left")]
        public string reg_no { get; set; }

        [DataColumnDescribe(1, "reg_nums", "点数", true, true, 50, 50, "left")]
        public int reg_nums { get; set; }

        [DataColumnDescribe(1, "w82_reg_no", "W82注册号", true, true, 50, 50, "left")]
        public string w82_reg_no { get; set; }

        [DataColumnDescribe(1, "w82_reg_nums", "w82点数", true, true, 50, 50, "left")]
        public int w82_reg_nums { get; set; }

        [DataColumnDescribe(1, "cust_info1", "客户信息1", true, true, 50, 50, "left")]
        public string cust_info1 { get; set; }

        [DataColumnDescribe(1, "cust_info2", "客户信息2", true, true, 50, 50, "left")]
        public string cust_info2 { get; set; }

        [DataColumnDescribe(1, "branch_nums", "门店数", true, true, 50, 50, "left")]
        public int branch_nums { get; set; }

        [DataColumnDescribe(1, "cm_branch_nums", "门店数", true, true, 50, 50, "left")]
        public int cm_branch_nums { get; set; }

        [DataColumnDescribe(1, "ht_login_nums_in7", "后台登录数", true, true, 50, 50, "left")]
        public int ht_login_nums_in7 { get; set; }

        [DataColumnDescribe(1, "pos_login_nums_in7", "前台登录数", true, true, 50, 50, "left")]
        public int pos_login_nums_in7 { get; set; }

        [DataColumnDescribe(1, "other_info", "其他信息", true, true, 50, 50, "left")]
        public string other_info { get; set; }

        [DataColumnDescribe(1, "alipay_info", "支付宝信息", true, true, 50, 50, "left")]
        public string alipay_info { get; set; }

        [DataColumnDescribe(1, "wechat_info", "微信信息", true, true, 50, 50, "left")]
        public string wechat_info { get; set; }

        [DataColumnDescribe(1, "create_time", "创建时间", true, true, 50, 50, "left")]
        public string create_time { get; set; }

        [DataColumnDescribe(1, "ret_sql", "自定义语句", true, true, 50, 50, "left")]
        public string ret_sql { get; set; }

    }
}
