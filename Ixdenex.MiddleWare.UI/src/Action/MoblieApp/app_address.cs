using System;

namespace Ixdenex.MiddleWare.UI.Action.MoblieApp
{
    /// <summary>
    /// Marked serializable so instances can be written out whole; every field is a public
    /// auto-property, so all of them go along, including the operation time.
    /// </summary>
    [Serializable]
    class app_address
    {
        /// <summary>
        /// 支持多环境硬件序列号
        /// </summary>
        public string serial_no { get; set; }

        /// <summary>
        /// TOB服务器地址
        /// </summary>
        public string server_host { get; set; }

        /// <summary>
        /// TOB服务器端口
        /// </summary>
        public int server_port { get; set; }

        /// <summary>
        /// TOB代理服务器地址
        /// </summary>
        public string agent_host { get; set; }

        /// <summary>
        /// TOB代理服务器端口
        /// </summary>
        public int agent_port { get; set; }


        /// <summary>
        /// TOB通知服务器地址
        /// </summary>
        public string notice_host { get; set; }

        /// <summary>
        /// TOB通知服务器端口
        /// </summary>
        public int notice_port { get; set; }

        /// <summary>
        /// 操作时间,同步分发接口用,用于控制保护机制时间
        /// </summary>
        public DateTime oper_date { get; set; }

        /// <summary>
        /// Parameterless constructor leaves strings null, ports zero and the date at
        /// DateTime.MinValue.
        /// </summary>
        public app_address()
        {
        }
    }
}
