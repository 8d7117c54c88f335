/*
 * Wraps an operation's outcome as a success flag plus either a typed value or an error message;
 * being a struct, an unset instance reads as failed, with a null ErrMsg and a default Result.
 */
namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// 返回结果
    /// </summary>
    public struct ActionResult<T>
    {
        /// <summary>
        /// Result is left at default(T), so callers must check Succed before reading it.
        /// </summary>
        public static ActionResult<T> CreateError(string errMsg)
        {
            var res = new ActionResult<T>(){ErrMsg = errMsg, Succed = false};
            return res;
        }

        /// <summary>
        /// ErrMsg stays null on success.
        /// </summary>
        public static ActionResult<T> CreateSucced(T value)
        {
            var res = new ActionResult<T>(){Result = value, Succed = true};
            return res;
        }

        /// <summary>
        /// 是否成功
        /// </summary>
        public bool Succed { set; get; }
        /// <summary>
        /// 执行结果
        /// </summary>
        public T Result { set; get; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrMsg { set; get; }
    }
}
