namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class VerifysignEntity
    {
        public string LastUpdateDateTime { get; set; }

        public System.Collections.Generic.List<string> Machinerys { get; set; }

        public System.Collections.Generic.List<OcsInfo> OcsInfos { get; set; }
    }
}
