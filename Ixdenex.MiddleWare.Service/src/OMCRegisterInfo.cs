using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// One self-service platform's OMC licence (MiddleWareController.OmcChange builds the list from
    /// CheckSelfPosRegister; the OMC web server limits its sessions by it). Missing from the first
    /// commit, written from those callers.
    /// </summary>
    public class OMCRegisterInfo
    {
        public SelfPosType SelfPosType { get; set; }
        public int LicenseCount { get; set; }
        public int MappingType { get; set; }
        public string computer_id { get; set; }
    }
}
