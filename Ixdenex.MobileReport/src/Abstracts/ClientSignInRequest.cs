/*
 * Sign-in data a client sends: its serial number, system type and database version.
 */
using Ixdenex.Abstracts;

namespace Ixdenex.MobileReport.Abstracts
{
    public class ClientSignInRequest
    {
        public string SerialNo { get; set; }
        
        public SystemType SystemType { get; set; }

        public int DbVersion { get; set; }
    }
}
