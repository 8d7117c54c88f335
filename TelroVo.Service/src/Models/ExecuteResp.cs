/*
 * Two value-type result wrappers, a plain one and a generic one with Data, built through static
 * CreateSucced or CreateError factories that set Succed and either the payload or the message.
 */
namespace TelroVo.Service.Models
{
    public struct ExecuteResp
    {
        public static ExecuteResp CreateSucced()
        {
            return new ExecuteResp() { Succed = true, Message = null };
        }

        public static ExecuteResp CreateError(string errMsg)
        {
            return new ExecuteResp() { Succed = false, Message = errMsg };
        }

        /// <summary>
        /// Lets callers write ExecuteResp.CreateSucced(data) with T inferred from the argument, and
        /// get the generic struct back.
        /// </summary>
        public static ExecuteResp<T> CreateSucced<T>(T data)
        {
            return new ExecuteResp<T>() { Succed = true, Data = data };
        }

        /// <summary>
        /// T cannot be inferred from a string, so callers name it, e.g.
        /// ExecuteResp.CreateError&lt;int&gt;("msg").
        /// </summary>
        public static ExecuteResp<T> CreateError<T>(string errMsg)
        {
            return new ExecuteResp<T>() { Succed = false, Message = errMsg };
        }

        public bool Succed { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// As a struct, default(ExecuteResp&lt;T&gt;) has Succed false and Message null, so an unset
    /// value reads as a failure with no message.
    /// </summary>
    public struct ExecuteResp<T>
    {
        public static ExecuteResp<T> CreateSucced(T data)
        {
            return new ExecuteResp<T>() { Succed = true, Data = data };
        }

        public static ExecuteResp<T> CreateError(string errMsg)
        {
            return new ExecuteResp<T>() { Succed = false, Message = errMsg };
        }

        public bool Succed { get; set; }
        public string Message { get; set; }
        public T Data { get; set; }
    }
}
