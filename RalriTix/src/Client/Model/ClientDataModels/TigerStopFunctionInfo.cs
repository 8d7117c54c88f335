/*
 * Serializable row model for function-suspension orders, keyed by com_no in its DataDescribe
 * attribute. It holds a title, the suspended-function string, a date window and client version
 * bounds as plain strings. stop_function_type is a string view over the public _stop_function_type
 * enum, converted with ToString and Enum.Parse. Nothing in the class enforces the date window.
 */
using System;
using RalriTix.ClientModels;

namespace RalriTix.Client.Model.ClientDataModels
{
    [Serializable]
    [DataDescribe(true, DataClickType.属性详情, "com_no", true, false, false, false, true, false, true, true)]
    public class TigerStopFunctionInfo
    {
         /// <summary>
         /// Constant caption with a getter only, used for the click column; no data is stored.
         /// </summary>
         [DataColumnDescribe(1, "Option", "操作", true,true,50,50, "click", "left")]
        public string Option { get { return "操作"; } }
        /// <summary>
        /// Key column named in the class attribute; a rename must change that attribute string as
        /// well.
        /// </summary>
        [DataColumnDescribe(1, "com_no", "系统编号", true, true, 50,50, "left")]
        public int com_no { get; set; }
        [DataColumnDescribe(1, "title", "标题", true, true, 50, 50, "left")]
        public string title { get; set; }
        /// <summary>
        /// Kept as a single free-form string; the class does not split or check its contents.
        /// </summary>
        [DataColumnDescribe(1, "stop_function_right", "暂停使用的功能", true, true, 50, 50, "left")]
        /// <summary>
        /// 暂停使用的功能
        /// </summary>
        public string stop_function_right { get; set; }
        /// <summary>
        /// 指令开始日期
        /// </summary>
        [DataColumnDescribe(1, "start_time", "指令开始日期", true, true, 50, 50, "left")]
        public string start_time { get; set; }
        /// <summary>
        /// 指令结束日期
        /// </summary>
        [DataColumnDescribe(1, "end_time", "指令结束日期", true, true, 50, 50, "left")]
        public string end_time { get; set; }
        /// <summary>
        /// 分店可下载功能
        /// </summary>
        [DataColumnDescribe(1, "can_show_client_right", "分店可下载功能", true, true, 50, 50, "left")]
        public string can_show_client_right { get; set; }
        /// <summary>
        /// 允许下载客户端起始版本
        /// </summary>
        [DataColumnDescribe(1, "start_client_release_time", "允许下载客户端起始版本", true, true, 50, 50, "left")]
        public string start_client_release_time { get; set; }
        /// <summary>
        /// 允许下载客户端结束版本
        /// </summary>
        [DataColumnDescribe(1, "end_client_release_time", "允许下载客户端结束版本", true, true, 50, 50, "left")]
        public string end_client_release_time { get; set; }
        /// <summary>
        /// The getter returns the enum name. The setter parses case-sensitively and throws
        /// ArgumentException on an unknown name or ArgumentNullException on null, while a numeric
        /// string is accepted.
        /// </summary>
        [DataColumnDescribe(1, "stop_function_type", "状态", true, true, 50, 50, "left")]
        /// <summary>
        /// 状态
        /// </summary>
        public string stop_function_type { get { return _stop_function_type.ToString(); } set { _stop_function_type = (TigerStopFunctionType)Enum.Parse(typeof(TigerStopFunctionType), value); } }
        /// <summary>
        /// Public and settable, sharing its value with stop_function_type; it defaults to the
        /// enum's zero value.
        /// </summary>
        public TigerStopFunctionType _stop_function_type { get; set; }
    }
}
