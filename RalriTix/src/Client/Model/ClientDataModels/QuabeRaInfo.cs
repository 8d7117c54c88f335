/*
 * Serializable row model for software upgrade entries. The class attributes configure its query
 * panel, chart type and detail view. Each column property's DataColumnDescribe names the property
 * and gives it a Chinese caption. All members are plain auto-properties except Option, so no
 * checks tie the size, count and MD5 fields together here.
 */
using System;
using RalriTix.ClientModels;

namespace RalriTix.Client.Model.ClientDataModels
{
    /// <summary>
    /// 软件升级信息
    /// </summary>
    [Serializable]
    [QueryPanel(true, false, false, false, true, true, false, false)]
    [DataShowTypeInfo(DataChartType.默认)]
    [DataDescribe(true, DataClickType.属性详情, "com_no", true, false, false, false, true, false, true, true)]
    public class QuabeRaInfo
    {
        /// <summary>
        /// Option has a getter only and always returns the caption text; it stores no data and
        /// serves as the click column.
        /// </summary>
        [DataColumnDescribe(1, "Option", "操作", true,true,50,50, "click", "left")]
        public string Option { get { return "操作"; } }
        /// <summary>
        /// id has no DataColumnDescribe, so it carries data without being declared as a column.
        /// </summary>
        public int id { get; set; }
        [DataColumnDescribe(1, "SoftWareType", "软件类型", true, true, 50, 50, "left")]
        /// <summary>
        /// 软件类型
        /// </summary>
        public QuabeRaType SoftWareType { get; set; }
        /// <summary>
        /// Nothing here checks SoftFileType against SoftWareType; any string is kept whatever the
        /// type.
        /// </summary>
        [DataColumnDescribe(1, "SoftFileType", "其他文件类型", true, true, 50, 50, "left")]
        /// <summary>
        /// 文件类型，仅适用于软件类型为[其他文件类型]
        /// </summary>
        public string SoftFileType { get; set; }
        [DataColumnDescribe(1, "VersionName", "文件名", true, true, 50, 50, "left")]
        /// <summary>
        /// 版本名
        /// </summary>
        public string VersionName { get; set; }
        [DataColumnDescribe(1, "VersionNo", "版本号", true, true, 50, 50, "left")]
        /// <summary>
        /// 版本号
        /// </summary>
        public string VersionNo { get; set; }
        [DataColumnDescribe(1, "VersionTime", "版本时间", true, true, 50, 50, "left")]
        /// <summary>
        /// 版本时间
        /// </summary>
        public string VersionTime { get; set; }
        [DataColumnDescribe(1, "VersionSummary", "版本总结", true, true, 50, 50, "left")]
        /// <summary>
        /// 版本总结
        /// </summary>
        public string VersionSummary { get; set; }
        [DataColumnDescribe(1, "FileMd5", "文件MD5", true, true, 50, 50, "left")]
        /// <summary>
        /// 文件MD5
        /// </summary>
        public string FileMd5 { get; set; }
        [DataColumnDescribe(1, "ForcedUpgrade", "是否强制升级", true, true, 50, 50, "left")]
        /// <summary>
        /// 是否强制升级
        /// </summary>
        public bool ForcedUpgrade { get; set; }
        [DataColumnDescribe(1, "DataNumber", "文件内容分割个数", true, true, 50, 50, "left")]
        /// <summary>
        /// 文件内容分割个数
        /// </summary>
        public int DataNumber { get; set; }
        /// <summary>
        /// DataUnitCount below also has no column attribute. None of the three sizes is computed or
        /// checked against the others in this class.
        /// </summary>
        [DataColumnDescribe(1, "DataTotalCount", "文件总大小", true, true, 50, 50, "left")]
        /// <summary>
        /// 文件总大小
        /// </summary>
        public int DataTotalCount { get; set; }
        /// <summary>
        /// 每块数据的大小
        /// </summary>
        public int DataUnitCount { get; set; }
    }
}
