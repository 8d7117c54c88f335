/*
 * Server message carrying a method invocation whose parameters are a JSON string. CompresRequest
 * and RequestSize set the backing fields that the Compress and MessageSize overrides return, so
 * they decide how the encoder compresses and sizes this message.
 */
using GalriDex.Models;
namespace GalriDex
{
    public class ServerInvokeJsonMessage : ServerMsg
    {
        public string Type { get; set; } = string.Empty;

        public string MethodName { get; set; } = string.Empty;

        public MethodCacheQueryError Error { get; set; }

        public string ParamJson { get; set; }

        ContentSize requestSize;

        public ContentSize RequestSize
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

        public bool CompresRequest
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
        /// The invocation id is kept in the inherited Value.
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
