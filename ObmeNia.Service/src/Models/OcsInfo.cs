namespace ObmeNia.Service.Models
{
    /// <summary>
    /// One licensed edition as the device registration answer lists it.
    /// </summary>
    public class OcsInfo
    {
        public string Version { get; set; }

        public int Points { get; set; }

        public string ValidateDateTime { get; set; }
    }
}
