/*
 * Plain holder for a session's serial number, uuid, user, edition and extra serials, with no
 * behaviour of its own.
 */
using System;
using System.Web;

namespace Ixdenex.MiddleWare.Service
{
    public class VerifySession
    {
        public string serial_no { get; set; }
        public string uuid { get; set; }
        public string user { get; set; }
        public string edition { get; set; }
        /// <summary>
        /// Nullable, so a session can exist that has never been refreshed.
        /// </summary>
        public DateTime? refresh_datetime { get; set; }
        public string extend_serialnos { get; set; }
    }
}
