namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// One banner image of the self-checkout screen (IxdenexSelfPayHelper.GetBanners/SetBanners).
    /// </summary>
    public class IxdenexSelfBannerInfo
    {
        public int flow_id { get; set; }
        public string img_guid { get; set; }
        public string img_name { get; set; }
        public string screen_type { get; set; }
        public byte[] img_val { get; set; }
    }
}
