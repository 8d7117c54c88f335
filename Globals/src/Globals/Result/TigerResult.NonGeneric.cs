namespace Globals.Result
{
    /// <summary>
    /// Result without data: flag, status code and message.
    /// </summary>
    public class TigerResult
    {
        public TigerResult()
        {
        }

        public TigerResult(bool status, int statusCode, string info)
        {
            this.status = status;
            status_code = statusCode;
            this.info = info;
        }

        public bool status { get; set; }

        public int status_code { get; set; }

        public string info { get; set; }

        // The middleware service's sync and verify calls (AgenHelper) read and fill these.
        public bool Result { get; set; }

        public int ErrKey { get; set; }

        public string ErrMessage { get; set; }
    }
}
