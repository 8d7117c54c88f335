namespace TigerPay.Models
{
    /// <summary>A pay service address with its reachability and ping time.</summary>
    public class MiteDorInfo
    {
        public string ServiceAddress { get; set; }

        public bool ConnectionState { get; set; }

        public long ResponseTime { get; set; }
    }
}
