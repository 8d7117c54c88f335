/*
 * Holds one package row. The six alternate names below have no storage of their own: each reads
 * and writes one of the first six properties, so setting either name changes both. Title,
 * Description, FileType and EndTime have no alias.
 */
namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// 安装/更新包信息（表 V50_W81_Sys_Package）。包管理界面用 packageGuid、PackType、FileName、
    /// VersionNo、StartTime、PackageLength 填写，与表字段 PackageGuid、Type、Name、Version、
    /// TimeString、Size 为同一值；TimeString 早于查询时间的包才算已生效。
    /// </summary>
    public class PackageInfo
    {
        public string PackageGuid { get; set; }

        public PackageType Type { get; set; }

        public string Name { get; set; }

        public string TimeString { get; set; }

        public string Version { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public long Size { get; set; }

        public string FileType { get; set; }

        public string EndTime { get; set; }

        /// <summary>
        /// Differs from PackageGuid only in the case of its first letter, yet both name the same
        /// value.
        /// </summary>
        public string packageGuid { get { return PackageGuid; } set { PackageGuid = value; } }

        public PackageType PackType { get { return Type; } set { Type = value; } }

        /// <summary>
        /// For example, setting FileName to "a.zip" makes Name read "a.zip" as well.
        /// </summary>
        public string FileName { get { return Name; } set { Name = value; } }

        public string VersionNo { get { return Version; } set { Version = value; } }

        /// <summary>
        /// StartTime is text, like TimeString, not a DateTime.
        /// </summary>
        public string StartTime { get { return TimeString; } set { TimeString = value; } }

        public long PackageLength { get { return Size; } set { Size = value; } }
    }
}
