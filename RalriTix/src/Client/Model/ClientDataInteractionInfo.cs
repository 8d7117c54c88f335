namespace RalriTix.Client.Model
{
    /// <summary>
    /// Carries one slice of a larger result identified by ActionGuid; CurrentData holds the piece
    /// at CurrentIndex, each piece at most UnitLength bytes.
    /// </summary>
    public class ClientDataInteractionInfo
    {
        /// <summary>
        /// 唯一识别串
        /// </summary>
        public string ActionGuid { get; set; }

        /// <summary>
        /// 执行结果总大小
        /// </summary>
        public int DataTotalCount { get; set; }

        /// <summary>
        /// 当前索引位置
        /// </summary>
        public int CurrentIndex { get; set; }

        /// <summary>
        /// 每块数据的长度
        /// </summary>
        public int UnitLength { get; set; }

        /// <summary>
        /// 当前执行结果数据
        /// </summary>
        public byte[] CurrentData { get; set; }
    }
}
