namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// The request field names the REST requests read (their names are the JSON keys), and the pay
    /// helpers' refund state "still processing". The refund helpers report a refund still being
    /// processed as State 4 (AutoPaySubmitOrderAndPayHelper), so that is the state that sends a
    /// refund on to the query.
    /// </summary>
    public static class EnumHelper
    {
        public const int EnumRefundProcess = 4;

        public enum Fields
        {
            app_tag,
            pay_mode,
            pos_no,
            bill_no,
            syjh,
            refundNo,
            APPEND_NUMBER,
            IsObmeNia,
            APP_Id,
            MEBERCODE,
            OPRATIONTYPE,
            YH,
            BMBM,
        }
    }
}
