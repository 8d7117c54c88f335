using ObmeNia.Service.Models;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// A temporary verify-sign sent to the middleware (ObmeNiaService "TempVerifysign",
    /// AgenHelper.SetVerifysign): the verify-sign itself plus the serial number it is meant for and
    /// the other serial numbers it also covers (comma-separated). Missing from the first commit,
    /// written from those callers.
    /// </summary>
    public class TempVerifysignEntity : VerifysignEntity
    {
        public string SerialNo { get; set; }
        public string extend_serialnos { get; set; }
    }
}
