using System;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.BLL.WebServer
{
    /// <summary>
    /// One browser's session, keyed by the cookie value held in Identity.
    /// </summary>
    public class OMCSession
    {
        /// <summary>
        /// 会话唯一ID
        /// </summary>
        public string Identity { get; set; }
        /// <summary>
        /// 终端类型
        /// </summary>
        public SelfPosType SelfPosType { get; set; }
        /// <summary>
        /// 上次访问时间
        /// </summary>
        public DateTime LastActiveTime { get; set; }
        /// <summary>
        /// 已验证
        /// </summary>
        public bool Verify { get; set; }
    }
}
