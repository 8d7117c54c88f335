/*
 * Wraps one value as a result and writes or reads it through a MemoryStream with the stream's
 * WriteObject and ReadObject extensions.
 */
using System;
using System.IO;
using Ixdenex.eShop.Abstracts.Rpc;

namespace Ixdenex.eShop.Abstracts.Rpc
{
    public class ScalarResult
    {
        public ScalarResult(Object value)
        {
            if (value != null)
            {
                this.Result = value;
            }
        }
        public object Result { get; private set; }

        public void SerializeObject(MemoryStream stream)
        {
            stream.WriteObject(this.Result);
        }

        /// <summary>
        /// Returns the bare value read, not a new ScalarResult.
        /// </summary>
        public static object Deserialize(MemoryStream stream)
        {
            return stream.ReadObject();
        }
    }
}
