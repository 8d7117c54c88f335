/*
 * Declares two server messages: a connect response with an array of _RealInstance entries, and an
 * invocation with typed arguments. ServerInvokeMessage exposes request size and compression only
 * through explicit IInvokeMessage members. Those members set the fields that the Compress and
 * MessageSize overrides return.
 */
using GalriDex._Proxies;

namespace GalriDex
{
    class ServerConnectRespMsg : ServerMsg
    {
        public GalriDex.Models._RealInstance[] Types { get; set; }
    }

    public class ServerInvokeMessage : ServerMsg, IInvokeMessage
    {
        MethodCacheQueryResult IInvokeMessage.MethodQuery
        {
            get { return QueryResult; }
        }

        /// <summary>
        /// Settable only inside the assembly; outside code reads it through
        /// IInvokeMessage.MethodQuery.
        /// </summary>
        internal MethodCacheQueryResult QueryResult { get; set; }

        public string Type { get; set; } = string.Empty;

        public string MethodName { get; set; } = string.Empty;

        public MethodCacheQueryError Error { get; set; }

        public bool IsJson { get; set; }

        public object[] Args { get; set; }

        ContentSize requestSize;

        ContentSize IInvokeMessage.RequestSize
        {
            get
            {
                return requestSize;
            }
            set
            {
                requestSize = value;
            }
        }

        bool compress;
        bool IInvokeMessage.CompresRequest
        {
            get
            {
                return compress;
            }
            set
            {
                compress = value;
            }
        }

        public override bool Compress
        {
            get
            {
                return compress;
            }
        }

        public override ContentSize MessageSize
        {
            get
            {
                return requestSize;
            }
        }

        /// <summary>
        /// Same number as Value, which the ServerMsg factories fill with the invocation id.
        /// </summary>
        public int InvokeId
        {
            get
            {
                return Value;
            }
        }
    }
}
