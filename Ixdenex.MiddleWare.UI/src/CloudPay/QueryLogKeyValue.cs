namespace Ixdenex.MiddleWare.UI.CloudPay
{
    /// <summary>
    /// What the test page posts to the cloud-pay relay: the call's name, its request as JSON, and
    /// the trade number the call is logged under.
    /// </summary>
    public class QueryLogKeyValue<TKey, TValue, TLog>
    {
        public QueryLogKeyValue(TKey key, TValue value, TLog log)
        {
            Key = key;
            Value = value;
            Log = log;
        }

        public TKey Key { get; set; }
        public TValue Value { get; set; }
        public TLog Log { get; set; }
    }
}
