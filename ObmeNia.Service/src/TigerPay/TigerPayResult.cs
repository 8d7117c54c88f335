namespace TigerPay.Models
{
    /// <summary>Answer of a call to the pay service: whether it got through, and its data.</summary>
    public class TigerPayResult<T>
    {
        public TigerPayResult(T result, bool state, string message)
        {
            Result = result;
            State = state;
            Message = message;
        }

        public T Result { get; set; }

        public bool State { get; set; }

        public string Message { get; set; }
    }
}
