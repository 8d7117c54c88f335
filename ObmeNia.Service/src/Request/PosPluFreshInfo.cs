namespace ObmeNia.Service.Request
{
    /// <summary>
    /// Fresh (weighed) item barcode setting: the prefix that marks a scale code, the amount
    /// digits and the code kinds.
    /// </summary>
    public class PosPluFreshInfo
    {
        public string PosPluFreshNO { get; set; }

        public int PosPluFreshAMT { get; set; }

        public string PosPluFreshType { get; set; }

        public string PosPluFreshType18 { get; set; }
    }
}
