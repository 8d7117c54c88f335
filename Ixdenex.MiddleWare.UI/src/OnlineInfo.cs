/*
 * Holds a branch number, a terminal number and an end-user date as freely settable properties,
 * with no checks of its own.
 */
using System;
using System.Management;
using System.Security;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Net.Sockets;

namespace Ixdenex.MiddleWare.UI
{
    public class OnlineInfo
    {        
        public string BranchNo { get; set; }
        public string TerminalNo { get; set; }
        public DateTime EndUserDate { get; set; }
        public OnlineInfo()
        {
        }
    }
}
