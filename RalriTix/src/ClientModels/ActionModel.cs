using System;
using System.Collections.Generic;

namespace RalriTix.ClientModels
{
    /// <summary>
    /// One remote command and its result, built up over several transfers that share Guid.
    /// </summary>
    [Serializable]
    public class ActionBase
    {
        /// <summary>
        /// 本次唯一ID
        /// </summary>
        public string Guid { set; get; }
        /// <summary>
        /// 分店序列号
        /// </summary>
        public string SerialNo { set; get; }
        /// <summary>
        /// 返回值（返回类型是多个，所以需要以字节形式传回来）
        /// </summary>
        public ActionResultBase Response { set; get; }
        /// <summary>
        /// 请求对象
        /// </summary>
        public ActionRequestBase Request { set; get; }
        /// <summary>
        /// 请求时间
        /// </summary>
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// 是否已经下载
        /// </summary>
        public bool IsDownload { get; set; }
        /// <summary>
        /// 是否已经发送
        /// </summary>
        public bool IsUpLoad { get; set; }
        /// <summary>"server" when the receiving side pages, sorts and searches the result itself.</summary>
        public string sidePagination { get; set; }
        public string ordername { get; set; }
        /// <summary>asc or desc, appended to ordername.</summary>
        public string order { get; set; }
        public string searchText { get; set; }
        /// <summary>Columns searched by searchText.</summary>
        public string[] ShowColumnNames { get; set; }
        /// <summary>Rows skipped before the page.</summary>
        public int offset { get; set; }
        /// <summary>Rows in the page.</summary>
        public int limit { get; set; }
        /// <summary>Columns summed into the footers.</summary>
        public string[] SumColumnNames { get; set; }
        public List<object> TotalFooterSum { get; set; }
        public List<object> PageFooterSum { get; set; }
        /// <summary>
        /// Merges a received result piece into this action. Pieces must arrive in order since bytes
        /// are simply appended.
        /// </summary>
        public void SetResponse(ActionBase action)
        {
            // If this action has a Response but its Result list is null, AddRange throws; the
            // incoming action must also have a Response with a Result.
            if (this.Response != null)
            {
                // No duplicate check: the same piece delivered twice is appended twice and the
                // count passes the total.
                this.Response.Result.AddRange(action.Response.Result);
            }
            else
                this.Response = action.Response;
            // Completes only when the byte count equals the total exactly, e.g. 3 pieces of 4096,
            // 4096 and 1808 against 10000; a null Result counts as complete.
            if (this.Response.Result == null || this.Response.Result.Count == this.Response.ResultTotalLength)
                this.IsUpLoad = true;
        }
    }
    /// <summary>
    /// Result is filled piece by piece until its Count reaches ResultTotalLength.
    /// </summary>
    [Serializable]
    public class ActionResultBase
    {
        /// <summary>
        /// 成功失败标识
        /// </summary>
        public bool ResultState { set; get; }
        /// <summary>
        /// 结果消息描述
        /// </summary>
        public string Message { set; get; }
        /// <summary>
        /// 返回类型是列表或某个对象时：序列化后的结果，在服务器端进行多次传输的
        /// </summary>
        public List<byte> Result { set; get; }
        /// <summary>
        /// 返回结果集的总大小 指序列化后的结果的大小
        /// </summary>
        public int ResultTotalLength { set; get; }
         /// <summary>
        ///结果集的参数 在服务器端的时候用
        /// </summary>
        public SqlParameterBase[] ResultSqlParameters { set; get; }
        /// <summary>Rows matching the search, before paging.</summary>
        public int DataRows { get; set; }
        public List<object> TotalFooterSum { get; set; }
        public List<object> PageFooterSum { get; set; }
    }
    /// <summary>
    /// Describes one command to run, with its parameters.
    /// </summary>
    [Serializable]
    public class ActionRequestBase
    {
        /// <summary>
        /// 命令名
        /// </summary>
        public string Command { set; get; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// Parameters for Command, passed along with the request.
        /// </summary>
        public SqlParameterBase[] SqlParameters { get; set; }
        /// <summary>
        /// 下载时,是否压缩
        /// </summary>
        public bool IsCompression { get; set; }
        /// <summary>
        /// What the receiving side runs Command as and what its Result holds.
        /// </summary>
        public ExecutionType ExecutionType { get; set; }
        /// <summary>
        /// True: each command runs on its own; false: the receiving side runs it in a transaction.
        /// </summary>
        public bool? DisableTransaction { get; set; }
    }
}
