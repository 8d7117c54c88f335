namespace RalriTix.Client.Model.ClientDataModels
{
    /// <summary>
    /// All filter values are strings except FileType, whose int is not tied to any enum by this
    /// class.
    /// </summary>
    public class TigerFileWhereInfo
    {
        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// 创建时间起始日期
        /// </summary>
        public string StartDate { get; set; }
        /// <summary>
        /// 创建时间结束日期
        /// </summary>
        public string EndDate { get; set; }
        /// <summary>
        /// A plain int; no mapping to TigerFileType is done here.
        /// </summary>
        public int FileType { get; set; }
    }
}
