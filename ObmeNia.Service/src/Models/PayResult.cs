namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class PayResult
    {
        public decimal amount { get; set; }

        public string buyer { get; set; }

        public string extend_params { get; set; }

        public string flow_no { get; set; }

        public string msg { get; set; }

        public int pay_state { get; set; }

        public string pay_time { get; set; }

        public string pay_way { get; set; }

        public string trade_no { get; set; }

        public string card_id { get; set; }

        public string vip_name { get; set; }
    }
}
