namespace TigerPay.Models.Service
{
    // Messages of the pay service as pos_pay_request sends and reads them (JSON).

    /// <summary>A payment to take: the code the customer shows, the amount and who takes it.</summary>
    public class PayTradeParameterInfo
    {
        public string WechatSubMchID { get; set; }
        public string BranchNo { get; set; }
        public string AlipayPID { get; set; }
        public string KouBeiID { get; set; }
        public string CCBID { get; set; }
        public string PayCode { get; set; }
        public string FlowNo { get; set; }
        public string CashierNo { get; set; }
        public string PosID { get; set; }
        public decimal PayAmount { get; set; }
        public string Sign { get; set; }
        public string OperTime { get; set; }
    }

    /// <summary>Answer to a payment: state (1 paid, 2-3 pending), channel and trade.</summary>
    public class PayTradeResultInfo
    {
        public int PayState { get; set; }
        public int PayType { get; set; }
        public string TradeNo { get; set; }
        public string ExtendParams { get; set; }
        public string Msg { get; set; }
        public string Buyer { get; set; }
    }

    /// <summary>A query for a pending trade's state.</summary>
    public class PayTradeQueryPrarmeterInfo
    {
        public string BranchNo { get; set; }
        public string CCBID { get; set; }
        public string CashierNo { get; set; }
        public string AlipayPID { get; set; }
        public string KouBeiID { get; set; }
        public string PosID { get; set; }
        public string WechatSubMchID { get; set; }
        public string TradeNo { get; set; }
        public int QueryNumber { get; set; }
    }

    /// <summary>State of a queried trade (-2/-1 query failed, 0 created, 1 paid ...).</summary>
    public class PayTradeQueryResult
    {
        public int PayState { get; set; }
        public string Msg { get; set; }
    }
}
