namespace Globals.Result
{
    /// <summary>
    /// The same result under its second name; a TigerResult wherever one is expected.
    /// </summary>
    public class IxdenexResult<T> : TigerResult<T>
    {
        public IxdenexResult()
        {
        }

        public IxdenexResult(T data) : base(data)
        {
        }

        public IxdenexResult(bool success, string message) : base(success, message)
        {
        }
    }
}
