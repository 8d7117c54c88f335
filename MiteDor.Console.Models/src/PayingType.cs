namespace MiteDor.Console.Models
{
    /// <summary>
    /// Pay channel ids used as PayChannel(PayId = ...).
    /// </summary>
    public static class PayingType
    {
        public const string sdybppc = "sdybppc";
    }
}
