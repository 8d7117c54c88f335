/*
 * Plain data holder with Identify, Type, Userd, SessionId and Info values plus an ExpireTime; it
 * has no logic.
 */
using System;

namespace Ixdenex.MiddleWare.Service.BLL.Communication
{
   public class TaskTarget
    {
        public string Identify { get; set; }
        public int Type { get; set; }
        public string Userd { get; set; }
        public string SessionId { get; set; }
        public string Info { get; set; }
        public DateTime ExpireTime { get; set; }

    }
}
