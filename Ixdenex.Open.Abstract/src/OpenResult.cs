/*
 * Holds an operation's outcome as a state, a message and a result. The static factories set
 * Success, or Fail with the given message, and leave the other fields null or default.
 */
namespace Ixdenex.Open.Abstract
{
    public struct OpenResult
    {
        public static OpenResult CreateSuccess()
        {
            return new OpenResult() { state = OpenState.Success };
        }

        public static OpenResult CreateFail(string errmsg)
        {
            return new OpenResult() { state = OpenState.Fail, message = errmsg };
        }

        public OpenState state { get; set; }
        public string message { get; set; }
        public string result { get; set; }
    }

    /// <summary>
    /// Typed twin of the string form; a default-constructed instance reports Unknown, because that
    /// member is zero.
    /// </summary>
    public struct OpenResult<T>
    {
        public static OpenResult<T> CreateSuccess(T value)
        {
            return new OpenResult<T>() { state = OpenState.Success, result = value };
        }

        public static OpenResult<T> CreateFail(string errmsg)
        {
            return new OpenResult<T>() { state = OpenState.Fail, message = errmsg };
        }

        public OpenState state { get; set; }
        public string message { get; set; }
        public T result { get; set; }
    }
}
