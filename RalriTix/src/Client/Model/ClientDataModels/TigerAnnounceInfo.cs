/*
 * Serializable row model for announcements, keyed by com_no in its DataDescribe attribute. Most
 * columns are plain auto-properties. show_type and announce_type are string views over public enum
 * properties: reading returns the enum name, and writing parses the name back into the enum. Times
 * and client version bounds are kept as unchecked strings.
 */
using System;
using RalriTix.ClientModels;

namespace RalriTix.Client.Model.ClientDataModels
{
    [Serializable]
    [DataDescribe(true, DataClickType.属性详情, "com_no", true, false, false, false, true, false, true, true)]
    public class TigerAnnounceInfo
    {
        /// <summary>
        /// Read-only constant caption with no backing data; it marks the click column and ignores
        /// any stored value.
        /// </summary>
        [DataColumnDescribe(1, "Option", "操作", true,true,50,50, "click", "left")]
        public string Option { get { return "操作"; } }
        /// <summary>
        /// com_no is the key that the class's DataDescribe attribute names, so renaming it would
        /// break that link.
        /// </summary>
        [DataColumnDescribe(1, "com_no", "系统编号", true, true, 50,50, "left")]
        public int com_no { get; set; }
        [DataColumnDescribe(1, "title", "通告标题", true, true, 50, 50, "left")]
        /// <summary>
        /// 通告标题
        /// </summary>
        public string title { get; set; }
         [DataColumnDescribe(1, "describe", "通告描述", true, true, 50, 50, "left")]
        /// <summary>
        /// 通告描述
        /// </summary>
        public string describe { get; set; }
        [DataColumnDescribe(1, "show_number", "每天显示次数", true, true, 50, 50, "left")]
        /// <summary>
        /// 每天显示次数
        /// </summary>
        public int show_number { get; set; }
        [DataColumnDescribe(1, "auto_close", "是否自动关闭", true, true, 50, 50, "left")]
        /// <summary>
        /// 是否自动关闭
        /// </summary>
        public bool auto_close { get; set; }
        /// <summary>
        /// Reading gives _show_type.ToString(): a defined member's name, or its number if the value
        /// is undefined. Writing runs Enum.Parse, which is case-sensitive, throws ArgumentException
        /// for an unknown name and ArgumentNullException for null, and accepts a numeric string
        /// such as "1" even if no member has that value.
        /// </summary>
        [DataColumnDescribe(1, "show_type", "消息显示方式", true, true, 50, 50, "left")]
        /// <summary>
        /// 消息显示方式
        /// </summary>
        public string show_type { get { return _show_type.ToString(); } set { _show_type = (TigerAnnounceShowType)Enum.Parse(typeof(TigerAnnounceShowType), value); } }
        /// <summary>
        /// Public and settable alongside show_type, so both write the same value and the last
        /// assignment wins. Unset, it holds the enum's zero value.
        /// </summary>
        public TigerAnnounceShowType _show_type { get; set; }    
        [DataColumnDescribe(1, "show_keep_time", "消息显示持续时间（分钟）", true, true, 50, 50, "left")]
        /// <summary>
        /// 消息显示持续时间（分钟）
        /// </summary>
        public int show_keep_time { get; set; }
        [DataColumnDescribe(1, "show_number_interval_minutes", "每次提示间隔（分钟）", true, true, 50, 50, "left")]
        /// <summary>
        /// 每次提示间隔（分钟）
        /// </summary>
        public int show_number_interval_minutes { get; set; }        
        /// <summary>
        /// start_time and end_time are plain strings; no date format or order between them is
        /// checked.
        /// </summary>
        [DataColumnDescribe(1, "start_time", "通告开始时间", true, true, 50, 50, "left")]
        /// <summary>
        /// 通告开始时间
        /// </summary>
        public string start_time { get; set; }
         [DataColumnDescribe(1, "end_time", "通告结束时间", true, true, 50, 50, "left")]
        /// <summary>
        /// 通告结束时间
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
        /// Same string-to-enum pattern as show_type: the getter returns _announce_type's name, and
        /// the setter throws on a null or unknown name.
        /// </summary>
        [DataColumnDescribe(1, "announce_type", "通告状态", true, true, 50, 50, "left")]
        /// <summary>
        /// 通告状态
        /// </summary>
        public string announce_type { get { return _announce_type.ToString(); } set { _announce_type = (TigerAnnounceType)Enum.Parse(typeof(TigerAnnounceType), value); } }
        /// <summary>
        /// Backing enum for announce_type, public so either property can set it; it defaults to the
        /// zero value.
        /// </summary>
        public TigerAnnounceType _announce_type { get; set; }
    }
}
