/*
 * Plain serializable holder for connection details: a serial number, three host and port pairs for
 * a server, an agent and a notice service, and an operation date. Every property reads or writes
 * its backing field with no checks. In this document, GetAppAddressInfo fills only the agent and
 * notice pairs.
 */
using System;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// [Serializable] lets formatter-based serialization copy the private backing fields.
    /// </summary>
    [Serializable]
    public class app_address
    {
        private string _serial_no;

        private string _server_host;

        private int _server_port;

        private string _agent_host;

        private int _agent_port;

        private string _notice_host;

        private int _notice_port;

        private DateTime _oper_date;

        public string serial_no
        {
            get
            {
                return _serial_no;
            }
            set
            {
                _serial_no = value;
            }
        }

        public string server_host
        {
            get
            {
                return _server_host;
            }
            set
            {
                _server_host = value;
            }
        }

        /// <summary>
        /// Stays 0 unless it is set, as happens in GetAppAddressInfo.
        /// </summary>
        public int server_port
        {
            get
            {
                return _server_port;
            }
            set
            {
                _server_port = value;
            }
        }

        /// <summary>
        /// Receives the Url part of the parsed app_address option.
        /// </summary>
        public string agent_host
        {
            get
            {
                return _agent_host;
            }
            set
            {
                _agent_host = value;
            }
        }

        public int agent_port
        {
            get
            {
                return _agent_port;
            }
            set
            {
                _agent_port = value;
            }
        }

        /// <summary>
        /// Receives the Url part of the parsed notice_server_address option.
        /// </summary>
        public string notice_host
        {
            get
            {
                return _notice_host;
            }
            set
            {
                _notice_host = value;
            }
        }

        public int notice_port
        {
            get
            {
                return _notice_port;
            }
            set
            {
                _notice_port = value;
            }
        }

        /// <summary>
        /// Stays DateTime.MinValue unless a caller sets it.
        /// </summary>
        public DateTime oper_date
        {
            get
            {
                return _oper_date;
            }
            set
            {
                _oper_date = value;
            }
        }
    }
}
