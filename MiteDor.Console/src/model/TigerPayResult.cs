namespace MiteDor.Console.model
{
    public enum PayResultState
    {
        Success,
        Fail,
        Pending,
        Exception,
    }

    /// <summary>
    /// Outcome of one gateway call: State, the gateway's code and message, its trade number,
    /// the buyer id, and result (e.g. the in-app pay data).
    /// </summary>
    public class TigerPayResult
    {
        public PayResultState State { get; set; }
        public string code { get; set; }
        public string message { get; set; }
        public string trade_no { get; set; }
        public string buyer { get; set; }
        public string result { get; set; }
    }
}
