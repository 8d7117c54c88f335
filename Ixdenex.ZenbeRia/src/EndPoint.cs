namespace Ixdenex.ZenbeRia
{
    /// <summary>
    /// One listening endpoint of the licensing service's Kestrel host (KestrelHost.EndPoints).
    /// </summary>
    public class EndPoint
    {
        public string Url { get; set; }
    }
}
