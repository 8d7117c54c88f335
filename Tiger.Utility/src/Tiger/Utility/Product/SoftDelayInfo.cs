using System;

namespace Tiger.Utility.Product
{
    /// <summary>
    /// An add-on's delay (grace) period as read from its saved expiry data
    /// (ProductUtility.ValueAddSoftGetExpireData): who it was granted to, until when, and for how
    /// many licences.
    /// </summary>
    public class SoftDelayInfo
    {
        public string CustomerName { get; set; }
        public string PosPrintTitle { get; set; }
        public string LastDate { get; set; }
        public string LeftDays { get; set; }
        public int LeftHours { get; set; }
        public int LicenseCount { get; set; }
        public DateTime UseDate { get; set; }
        public DateTime LimitedDate { get; set; }
    }
}
