/*
 * Serializable row model for scheduled actions, keyed by com_no in its DataDescribe attribute. It
 * stores a title, a command string, daily run count, interval, a date window and client version
 * bounds as plain properties. auto_action_type is a string view over the public _auto_action_type
 * enum, converted by ToString and Enum.Parse. The class only holds the command text; nothing here
 * runs it.
 */
using System;
using RalriTix.ClientModels;

namespace RalriTix.Client.Model.ClientDataModels
{
    [Serializable]
    [DataDescribe(true, DataClickType.属性详情, "com_no", true, false, false, false, true, false, true, true)]
    public class TigerAutoActionInfo
    {
         /// <summary>
         /// Constant caption with a getter only; it holds no row data and exists for the click
         /// column.
         /// </summary>
         [DataColumnDescribe(1, "Option", "操作", true,true,50,50, "click", "left")]
        public string Option { get { return "操作"; } }
        [DataColumnDescribe(1, "com_no", "系统编号", true, true, 50,50, "left")]
        public int com_no { get; set; }
        [DataColumnDescribe(1, "title", "操作标题", true, true, 50, 50, "left")]
        /// <summary>
        /// 操作标题
        /// </summary>
        public string title { get; set; }
         /// <summary>
         /// Held as free text; the class neither checks nor escapes it.
         /// </summary>
         [DataColumnDescribe(1, "action_sql", "操作命令", true, true, 50, 50, "left")]
        /// <summary>
        /// 操作命令
        /// </summary>
        public string action_sql { get; set; }
        /// <summary>
        /// run_number and the interval below are ints with no range check, so zero or negative
        /// values are kept.
        /// </summary>
        [DataColumnDescribe(1, "run_number", "每天执行次数", true, true, 50, 50, "left")]
        /// <summary>
        /// 每天执行次数
        /// </summary>
        public int run_number { get; set; }
        [DataColumnDescribe(1, "run_number_interval_minutes", "每次执行间隔时间", true, true, 50, 50, "left")]
        /// <summary>
        /// 每次执行间隔时间
        /// </summary>
        public int run_number_interval_minutes { get; set; }        
        [DataColumnDescribe(1, "start_time", "指令开始日期", true, true, 50, 50, "left")]
        /// <summary>
        /// 指令开始日期
        /// </summary>
        public string start_time { get; set; }
         [DataColumnDescribe(1, "end_time", "指令结束日期", true, true, 50, 50, "left")]
        /// <summary>
        /// 指令结束日期
        /// </summary>
        public string end_time { get; set; }
        [DataColumnDescribe(1, "can_show_client_right", "分店可下载功能", true, true, 50, 50, "left")]
        /// <summary>
        /// 分店可下载功能
        /// </summary>
        public string can_show_client_right { get; set; }
        [DataColumnDescribe(1, "start_client_release_time", "允许下载客户端起始版本", true, true, 50, 50, "left")]
        /// <summary>
        /// 允许下载客户端起始版本
        /// </summary>
        public string start_client_release_time { get; set; }
        [DataColumnDescribe(1, "end_client_release_time", "允许下载客户端结束版本", true, true, 50, 50, "left")]        
        /// <summary>
        /// 允许下载客户端结束版本
        /// </summary>
        public string end_client_release_time { get; set; }
        /// <summary>
        /// The getter returns the enum name. The setter parses it case-sensitively, so an unknown
        /// name throws ArgumentException and null throws ArgumentNullException.
        /// </summary>
        [DataColumnDescribe(1, "auto_action_type", "通告状态", true, true, 50, 50, "left")]
        /// <summary>
        /// 通告状态
        /// </summary>
        public string auto_action_type { get { return _auto_action_type.ToString(); } set { _auto_action_type = (TigerAutoActionType)Enum.Parse(typeof(TigerAutoActionType), value); } }
        /// <summary>
        /// Public and settable too, so a value written here is what auto_action_type returns; it
        /// defaults to the enum's zero value.
        /// </summary>
        public TigerAutoActionType _auto_action_type { get; set; }
    }
}
