/*
 * Success or failure result structs that carry a message and, in the generic form, a typed
 * payload; the static factories set Succed and then fill either Message or Data.
 * HttpMultipleResponse holds either text or a memory stream, with IsBinaryResponse telling a
 * reader which one to use.
 */
namespace Ixdenex.TOBPService.Client.Abstracts
{
    //not serializable
    public struct AjaxResult
    {
        public bool Succed { get; set; }
        public string Message { get; set; }
        public static AjaxResult CreateSucced()
        {
            return new AjaxResult { Succed = true };
        }
        public static AjaxResult CreateFaild(string errMsg)
        {
            return new AjaxResult { Succed = false, Message = errMsg };
        }
        public static AjaxResult<T> CreateSucced<T>(T value)
        {
            return new AjaxResult<T> { Succed = true, Data = value };
        }
        /// <summary>
        /// Failure results leave Data at the default for T, so callers should check Succed before
        /// reading it.
        /// </summary>
        public static AjaxResult<T> CreateFaild<T>(string errMsg)
        {
            return new AjaxResult<T> { Succed = false, Message = errMsg };
        }
    }
    public struct AjaxResult<T>
    {
        public bool Succed { get; set; }
        public T Data { get; set; }
        public string Message { get; set; }
    }
    /// <summary>
    /// Nothing here keeps IsBinaryResponse, ResponseText and ResponseStream in step; whoever fills
    /// the struct decides which of the two is set.
    /// </summary>
    public struct HttpMultipleResponse
    {
        public bool IsBinaryResponse { get; set; }
        public string ResponseText { get; set; }
        public System.IO.MemoryStream ResponseStream { get; set; }
    }
}
