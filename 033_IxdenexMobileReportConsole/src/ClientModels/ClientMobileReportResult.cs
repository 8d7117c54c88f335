using System;

namespace Ixdenex.MobileReport.ClientModels
{
    /// <summary>
    /// The report server's reply: a success flag and a message. Read from the binary form
    /// (JsonTools.ByteToObject), from JSON (JsonTools.JavaJsonToObject) and from the WCF
    /// SetAction reply, so it keeps a parameterless constructor.
    /// </summary>
    [Serializable]
    public class ClientMobileReportResult
    {
        public ClientMobileReportResult()
        {
        }

        public ClientMobileReportResult(bool state, string message)
        {
            State = state;
            Message = message;
        }

        public bool State { get; set; }

        public string Message { get; set; }
    }

    /// <summary>
    /// The reply with its payload (an action, a list of actions or a database update).
    /// </summary>
    [Serializable]
    public class ClientMobileReportResult<T> : ClientMobileReportResult
    {
        public ClientMobileReportResult()
        {
        }

        public ClientMobileReportResult(T result, bool state, string message)
            : base(state, message)
        {
            Result = result;
        }

        public T Result { get; set; }
    }
}
