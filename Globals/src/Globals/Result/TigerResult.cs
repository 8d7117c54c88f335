namespace Globals.Result
{
    /// <summary>
    /// Result of a service request: whether it succeeded, its data or the error, and the page
    /// totals of a paged query. Serialized as JSON to the caller.
    /// </summary>
    public class TigerResult<T>
    {
        public TigerResult()
        {
        }

        public TigerResult(T data)
        {
            Result = true;
            Data = data;
        }

        public TigerResult(bool result, string errMessage)
        {
            Result = result;
            ErrMessage = errMessage;
        }

        public TigerResult(bool result, Globals.Enum.ResultCode code)
            : this(result, code.ToString())
        {
            ErrKey = code.ToString();
        }

        public bool Result { get; set; }

        public T Data { get; set; }

        public string ErrKey { get; set; }

        public string ErrMessage { get; set; }

        public Total Total { get; set; }

        /// <summary>Extra answer beside the data (a notice, a flag).</summary>
        public object Tag { get; set; }

        /// <summary>A result to build answers from.</summary>
        public static TigerResult<T> Instance
        {
            get { return new TigerResult<T>(); }
        }

        /// <summary>A failed result with its message and error key.</summary>
        public TigerResult<T> Failure(string errMessage, string errKey)
        {
            return new TigerResult<T>(false, errMessage) { ErrKey = errKey };
        }
    }
}
