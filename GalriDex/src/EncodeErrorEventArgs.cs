/*
 * Reports a failed or oversized encode: the error kind, the message's declared size, the size
 * class last tried, and the message itself.
 */
namespace GalriDex
{
    struct EncodeErrorEventArgs<T> where T : Msg
    {
        public EncodeErrorType Error { get; set; }

        public ContentSize MarkSize { get; set; }

        public ContentSize RealSize { get; set; }

        public T Message { get; set; }
    }
}
