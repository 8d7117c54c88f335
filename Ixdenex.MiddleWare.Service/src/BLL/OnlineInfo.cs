using System;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// One workstation online under the licence (CheckRegister, CheckSelfPosRegister): branch,
    /// terminal and the end of its permitted use. MiddleWareBase.GetOnline sends the list to the
    /// window, whose own OnlineInfo (011) has the same members. Missing here in the first commit,
    /// written from these callers.
    /// </summary>
    public class OnlineInfo
    {
        public string BranchNo { get; set; }
        public string TerminalNo { get; set; }
        public DateTime EndUserDate { get; set; }
    }
}
