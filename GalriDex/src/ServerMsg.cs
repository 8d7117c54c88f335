/*
 * Base server message, plus internal factories for each kind: handshake and connect responses,
 * invocations (typed, JSON, or replies for not-found and JSON-only cases) and invocation results.
 * MsgType selects the kind, and Value carries a kind-specific integer: 1 or 0 for connect
 * validation, or the invocation id for invokes and results. The base type reports no compression
 * and SizeBasic4K; subclasses override both from their own fields.
 */
using System;
using GalriDex._Proxies;
using GalriDex.Models;

namespace GalriDex
{
    public class ServerMsg : Msg
    {
        internal static ServerMsg CreateHandShakeResponse()
        {
            // Returns the shared instance rather than a new object.
            return HandshakeRespMsg.Instance;
        }

        internal static ServerMsg CreateConnectResponse(bool validated, _RealInstance[] types)
        {
            return new ServerConnectRespMsg()
            {
                MsgType = MBServerMsgType.ConnectResponse,
                Value = validated ? 1 : 0,
                Types = types
            };
        }

        /// <summary>
        /// Carries the requested names and the query result but no Args; it uses the same Invoke
        /// type as a real invocation.
        /// </summary>
        internal static ServerMsg CreateInvokeNotFound(int invokeId, string type, string method, MethodCacheQueryResult queryResult)
        {
            return new ServerInvokeMessage()
            {
                MsgType = MBServerMsgType.Invoke,
                Type = type,
                MethodName = method,
                Value = invokeId,
                QueryResult = queryResult,
            };
        }

        internal static ServerMsg CreateOnlyAllowJsonInvoke(int invokeId, MethodCacheQueryResult queryResult)
        {
            // Only the query result and the id are set here, with IsJson false and no type or
            // method names.
            return new ServerInvokeMessage()
            {
                MsgType = MBServerMsgType.Invoke,
                IsJson = false,
                Value = invokeId,
                QueryResult = queryResult,
            };
        }

        /// <summary>
        /// The type and method names come from queryResult.Interface and queryResult.Method, so
        /// queryResult must not be null.
        /// </summary>
        internal static ServerMsg DeserializeInvoke(int invokeId, bool isJson, MethodCacheQueryResult queryResult, object[] args, ContentSize requestSize = ContentSize.SizeBasic4K, bool compresRequest = false)
        {
            var msg = new ServerInvokeMessage()
            {
                MsgType = MBServerMsgType.Invoke,
                IsJson = isJson,
                Type = queryResult.Interface.Name,
                MethodName = queryResult.Method.Name,
                Args = args,
                Value = invokeId,
                QueryResult = queryResult,
            };

            ((IInvokeMessage)msg).RequestSize = requestSize;
            ((IInvokeMessage)msg).CompresRequest = compresRequest;

            return msg;
        }

        internal static ServerMsg CreateInvoke(int invokeId, string type, string method, object[] args, ContentSize requestSize = ContentSize.SizeBasic4K, bool compresRequest = false)
        {
            var msg = new ServerInvokeMessage()
            {
                MsgType = MBServerMsgType.Invoke,
                Type = type,
                MethodName = method,
                Args = args,
                Value = invokeId,
            };

            ((IInvokeMessage)msg).RequestSize = requestSize;
            ((IInvokeMessage)msg).CompresRequest = compresRequest;

            return msg;
        }

        internal static ServerMsg CreateInvokeJson(int invokeId, string type, string method, string json, ContentSize requestSize = ContentSize.SizeBasic4K, bool compresRequest = false)
        {
            return new ServerInvokeJsonMessage()
            {
                MsgType = MBServerMsgType.InvokeJson,
                Type = type,
                MethodName = method,
                ParamJson = json,
                Value = invokeId,
                RequestSize = requestSize,
                CompresRequest = compresRequest,
            };
        }

        internal static ServerMsg CreateCommandInvoked(int invokeId, object result, bool compress, ContentSize responseSourceSize)
        {
            return new ServerInvokeResultMsg()
            {
                MsgType = MBServerMsgType.CommandInvoked,
                Value = invokeId,
                Error = RpcError.Success,
                Result = result,
                CompresResponse = compress,
                Size = responseSourceSize,
            };
        }

        /// <summary>
        /// Error reply: CompresResponse stays false and Size keeps its default value.
        /// </summary>
        internal static ServerMsg CreateCommandInvoked(int invokeId, RpcError error, string errMsg)
        {
            return new ServerInvokeResultMsg()
            {
                MsgType = MBServerMsgType.CommandInvoked,
                Value = invokeId,
                Error = error,
                ErrorMsg = errMsg
            };
        }

        public MBServerMsgType MsgType { get; set; }

        public int Value { get; set; }

        public override bool Compress
        {
            get
            {
                return false;
            }
        }

        public override ContentSize MessageSize
        {
            get
            {
                return ContentSize.SizeBasic4K;
            }
        }
    }
}
