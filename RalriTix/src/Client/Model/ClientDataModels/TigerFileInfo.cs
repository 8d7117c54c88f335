/*
 * Serializable row model for stored files, keyed by com_no. It carries type, name, MD5, raw
 * content bytes, suffix and creation time. file_type is a string view over the public _file_type
 * enum, converted with ToString and Enum.Parse. Nothing here computes or compares file_md5 against
 * file_val.
 */
using System;
using RalriTix.ClientModels;

namespace RalriTix.Client.Model.ClientDataModels
{
    /// <summary>
    /// Key named in DataDescribe is com_no, matching the property name exactly.
    /// </summary>
    [Serializable]
    [QueryPanel(true, false, false, false, true, true, false, false)]
    [DataShowTypeInfo(DataChartType.默认)]
    [DataDescribe(true, DataClickType.属性详情, "com_no", true, false, false, false, true, false, true, true)]
    public class TigerFileInfo
    {
        /// <summary>
        /// Read-only constant caption for the click column; it stores no data.
        /// </summary>
        [DataColumnDescribe(1, "Option", "操作", true,true,50,50, "click", "left")]
        public string Option { get { return "操作"; } }
        [DataColumnDescribe(1, "com_no", "编号", true, true, 50, 50, "left")]
        /// <summary>
        /// 编号
        /// </summary>
        public int com_no { get; set; }       
         /// <summary>
         /// Reading yields the enum name, or a number if the value is undefined. Writing a name
         /// that is not in TigerFileType throws ArgumentException, and null throws
         /// ArgumentNullException.
         /// </summary>
         [DataColumnDescribe(1, "file_type", "文件类型", true, true, 50, 50, "left")]
        /// <summary>
        /// 文件类型
        /// </summary>
        public string file_type { get { return _file_type.ToString(); } set { _file_type=(TigerFileType)Enum.Parse(typeof(TigerFileType), value); } }
        /// <summary>
        /// Public backing enum, settable directly; unset it is the zero value.
        /// </summary>
        public TigerFileType _file_type { get; set; }
        [DataColumnDescribe(1, "file_name", "文件名", true, true, 50, 50, "left")]
        /// <summary>
        /// 文件名
        /// </summary>
        public string file_name { get; set; }
          [DataColumnDescribe(1, "file_md5", "文件MD5", true, true, 50, 50, "left")]
        /// <summary>
        /// 文件MD5
        /// </summary>
        public string file_md5 { get; set; }        
         /// <summary>
         /// Raw file content is declared as a column like the text fields, so it is described
         /// together with them.
         /// </summary>
         [DataColumnDescribe(1, "file_val", "文件内容", true, true, 50, 50, "left")]
        /// <summary>
        /// 文件内容
        /// </summary>
        public byte[] file_val { get; set; }
         [DataColumnDescribe(1, "file_suffix", "文件后缀", true, true, 50, 50, "left")]
        /// <summary>
        /// 文件后缀
        /// </summary>
        public string file_suffix { get; set; }
         [DataColumnDescribe(1, "create_time", "添加时间", true, true, 50, 50, "left")]
        /// <summary>
        /// 添加时间
        /// </summary>
        public string create_time { get; set; }
    }
}
