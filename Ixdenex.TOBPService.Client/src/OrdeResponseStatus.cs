using Ixdenex.TOBPService.Client.Abstracts;
using Ixdenex.TOBPService.Client.Abstracts.ApiModels;

namespace Ixdenex.TOBPService.Client
{
    /// <summary>
    /// 订单
    /// </summary>
    public enum OrdeResponseStatus
    {
        /// <summary>
        /// Zero means success, so a default value reads as success.
        /// </summary>
        Succed = 0,
        /// <summary>
        /// 网络或者连接错误
        /// </summary>
        NetError,
        /// <summary>
        /// 重复订单
        /// </summary>
        Expired,
        /// <summary>
        /// 返回错误
        /// </summary>
        RespError
    }

    public enum RefundOrderResponseStatus
    {
        /// <summary>
        /// Zero means success; a default RefundParseResponse therefore has status Succed.
        /// </summary>
        Succed = 0,
        /// <summary>
        /// 网络或者连接错误
        /// </summary>
        NetError,
        /// <summary>
        /// 数据库操作错误
        /// </summary>
        DbError,
        /// <summary>
        /// 解析错误
        /// </summary>
        ParseError,
        /// <summary>
        /// 返回错误
        /// </summary>
        RespError,
        /// <summary>
        /// Parsed, but some items have no local mapping; the record is kept for a later retry.
        /// </summary>
        ExecError
    }
}
