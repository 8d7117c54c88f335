/*
 * Invocation outcome sent by the server: an error code, error text or result object.
 * CompresResponse and Size feed the Compress and MessageSize overrides that steer encoding. The
 * method query result can be set only through IInvokeResultMessage and is read internally via
 * QueryResult.
 */
using GalriDex.Models;

namespace GalriDex
{
    public class ServerInvokeResultMsg : ServerMsg, IInvokeResultMessage
    {
        public RpcError Error { get; set; }

        public string ErrorMsg { get; set; }

        public object Result { get; set; }

        internal bool CompresResponse { get; set; }

        internal ContentSize Size { get; set; }

        public override bool Compress
        {
            get
            {
                return CompresResponse;
            }
        }

        public override ContentSize MessageSize
        {
            get
            {
                return Size;
            }
        }

        _Proxies.MethodCacheQueryResult queryResult;

        _Proxies.MethodCacheQueryResult IInvokeResultMessage.MethodQuery
        {
            get
            {
                return queryResult;
            }
            set { queryResult = value; }
        }


        internal _Proxies.MethodCacheQueryResult QueryResult
        {
            get
            {
                return queryResult;
            }
        }
    }
}
