/*
 * Defines the messages a client sends over an RPC channel and the replies to invocations. They are
 * built through ClientMsg's static factory methods. Each message records its kind in MsgType and a
 * string Value, which holds a connection id or a decimal invoke id. Each also overrides Compress
 * and MessageSize, so code holding a Msg can read compression and size per message. Invoke
 * requests keep their size and compression behind IInvokeMessage members, so the factories set
 * them through casts. The handshake request and response are shared singletons that expose fixed
 * ASCII buffers.
 */
using System;
using GalriDex._Proxies;
using GalriDex.Models;

namespace GalriDex
{

    public class ClientMsg : Msg
    {
        /// <summary>
        /// Returns the one shared HandshakeMsg instance, so every handshake request is the same
        /// object and changing its properties affects every caller.
        /// </summary>
        internal static ClientMsg CreateHandshakeRequest()
        {
            return HandshakeMsg.Instance;
        }

        /// <summary>
        /// Value carries the id as given and Types the array as passed; neither is checked for null
        /// here.
        /// </summary>
        internal static ClientMsg CreateConnectRequest(string id, _RealInstance[] types)
        {
            return new ClientConnectMsg() {MsgType = MBClientMsgType.ConnectRequest, Value = id, Types = types, };
        }


        /// <summary>
        /// Builds an invoke message with no Args and with request size and compression left at
        /// their defaults. It keeps the query result so the failed lookup can be reported, and
        /// stores the id as its decimal string, e.g. 42 becomes "42".
        /// </summary>
        internal static ClientMsg CreateInvokeNotFound(int invokeId, string type, string method, MethodCacheQueryResult queryResult)
        {
            return new ClientInvokeMsg() { MsgType = MBClientMsgType.Invoke, Type = type, MethodName = method, Value = invokeId.ToString(), QueryResult = queryResult };
        }

        /// <summary>
        /// Type and MethodName are read from queryResult's Interface and Method names, so
        /// queryResult must be non-null with both of them set.
        /// </summary>
        internal static ClientMsg DeserilizeInvoke(int invokeId, MethodCacheQueryResult queryResult, object[] args, ContentSize requestSize = ContentSize.SizeBasic4K, bool compresRequest = false)
        {
            ClientInvokeMsg msg = new ClientInvokeMsg() { MsgType = MBClientMsgType.Invoke, Type = queryResult.Interface.Name, MethodName = queryResult.Method.Name, Args = args, Value = invokeId.ToString(), QueryResult = queryResult };
            ((IInvokeMessage)msg).RequestSize = requestSize;
            ((IInvokeMessage)msg).CompresRequest = compresRequest;
            return msg;
        }
        /// <summary>
        /// Unlike DeserilizeInvoke, this attaches no QueryResult, so IInvokeMessage.MethodQuery on
        /// the result is null.
        /// </summary>
        internal static ClientMsg CreateInvoke(int invokeId, string type, string method, object[] args, ContentSize requestSize = ContentSize.SizeBasic4K, bool compresRequest = false)
        {
            ClientInvokeMsg msg = new ClientInvokeMsg() { MsgType = MBClientMsgType.Invoke, Type = type, MethodName = method, Args = args, Value = invokeId.ToString() };
            ((IInvokeMessage)msg).RequestSize = requestSize;
            ((IInvokeMessage)msg).CompresRequest = compresRequest;
            return msg;
        }

        /// <summary>
        /// Success reply: Error is fixed to RpcError.Success, and responseSourceSize becomes the
        /// reply's MessageSize.
        /// </summary>
        internal static ClientMsg CreateCommandInvoked(int invokeId, bool isJson, object result, bool compress, ContentSize responseSourceSize)
        {
            return new ClientInvokeResultMsg()
            {
                MsgType = MBClientMsgType.CommandInvoked,
                IsJson = isJson,
                Value = invokeId.ToString(),
                Error = RpcError.Success,
                Result = result,
                CompresResponse = compress,
                Size = responseSourceSize
            };
        }


        /// <summary>
        /// Failure reply: Result stays null, Compress is false and Size stays at ContentSize's
        /// default, so the error reply is not marked for compression.
        /// </summary>
        internal static ClientMsg CreateCommandInvoked(int invokeId, RpcError error, string errMsg)
        {
            return new ClientInvokeResultMsg() { MsgType = MBClientMsgType.CommandInvoked, Value = invokeId.ToString(), Error = error, ErrorMsg = errMsg};
        }

        /// <summary>
        /// Tells receivers which kind of message this is; the factories set it, and the handshake
        /// constructor sets Handshake.
        /// </summary>
        public MBClientMsgType MsgType
        {
            get;
            set;
        }

        /// <summary>
        /// Default for client messages; the invoke request and result subclasses override it with
        /// their own flag.
        /// </summary>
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

        /// <summary>
        /// Holds the connection id for connect requests and the invoke id as a decimal string for
        /// invoke messages; it starts empty, as in the handshake singleton.
        /// </summary>
        public string Value
        {
            get;
            set;
        } = string.Empty;
    }


    internal class ClientConnectMsg : ClientMsg
    {
        public _RealInstance[] Types
        {
            get;
            set;
        }
    }

    internal class HandshakeMsg : ClientMsg
    {
        /// <summary>
        /// ASCII bytes of a fixed literal, shared by every use of Buffer; callers get this same
        /// array, not a copy.
        /// </summary>
        private static readonly byte[] HandshakeRequestBuffer = System.Text.Encoding.ASCII.GetBytes("**TigerRPC**");

         /// <summary>
         /// Buffer length plus 8 bytes: the 12-character literal gives 12 + 8 = 20. This relies on
         /// HandshakeRequestBuffer being initialized first, which holds because static field
         /// initializers run in textual order.
         /// </summary>
         internal static readonly int HandShakeRequestMsgLength = HandshakeRequestBuffer.Length + 8;
        
        /// <summary>
        /// Single eager instance; the private constructor keeps other code from creating more.
        /// </summary>
        private static HandshakeMsg instance = new HandshakeMsg();

        private HandshakeMsg()
        {
            MsgType = MBClientMsgType.Handshake;
        }
        public static HandshakeMsg Instance
        {
            get
            {
                return instance;
            }
        }
        public byte[] Buffer
        {
            get
            {
                return HandshakeRequestBuffer;
            }
        }
    }



    internal class HandshakeRespMsg : ServerMsg
    {
        /// <summary>
        /// Unlike the request buffer this is an instance field, but the private constructor allows
        /// only the one static instance, so the bytes are created once.
        /// </summary>
        private byte[] HandshakeResponseBuffer = System.Text.Encoding.ASCII.GetBytes("**rpc handshake response**");

        private static HandshakeRespMsg instance = new HandshakeRespMsg();
        private HandshakeRespMsg()
        {
            MsgType = MBServerMsgType.HandshakeResponse;
        }
        public static HandshakeRespMsg Instance
        {
            get
            {
                return instance;
            }
        }
        public byte[] Buffer
        {
            get
            {
                return HandshakeResponseBuffer;
            }
        }
    }



    /// <summary>
    /// Reply to an invocation, carrying either a Result or an Error with ErrorMsg, plus the
    /// compression flag and size read through Compress and MessageSize.
    /// </summary>
    public class ClientInvokeResultMsg : ClientMsg, IInvokeResultMessage
    {
        /// <summary>
        /// Backing field written only through IInvokeResultMessage.MethodQuery; the factories here
        /// do not set it.
        /// </summary>
        MethodCacheQueryResult queryResult;
        public RpcError Error
        {
            get;
            set;
        }

        public string ErrorMsg
        {
            get;
            set;
        }


        public bool IsJson
        {
            get;
            set;
        }

        public object Result
        {
            get;
            set;
        }

       internal bool CompresResponse
        {
            get;
            set;
        }

        internal ContentSize Size
        {
            get;
            set;
        }

        /// <summary>
        /// Reports the per-reply flag instead of the base class's fixed false.
        /// </summary>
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
                return this.Size;
            }
        }


        /// <summary>
        /// The only setter of queryResult, reachable only through the interface.
        /// </summary>
        MethodCacheQueryResult IInvokeResultMessage.MethodQuery
        {
            get
            {
                return this.queryResult;
            }
            set
            {
                queryResult = value;
            }
        }

        internal MethodCacheQueryResult QueryResult
        {
            get
            {
                return this.queryResult;
            }
        }
    }



    /// <summary>
    /// Invocation request; InvokeId parses Value back into the integer the factories stored as
    /// text.
    /// </summary>
    public class ClientInvokeMsg : ClientMsg, IInvokeMessage
    {
        ContentSize requestSize;
        bool compress;

        /// <summary>
        /// Null for messages made by CreateInvoke, which sets no QueryResult.
        /// </summary>
        MethodCacheQueryResult IInvokeMessage.MethodQuery => this.QueryResult;


        internal MethodCacheQueryResult QueryResult
        {
            get;
            set;
        }

        public string Type
        {
            get;
            set;
        } = string.Empty;

        public bool IsJson
        {
            get;
            set;
        }

        public object[] Args
        {
            get;
            set;
        }

        public string MethodName
        {
            get;
            set;
        } = string.Empty;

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

        /// <summary>
        /// Returns the value written through IInvokeMessage.CompresRequest; it is false until set.
        /// </summary>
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
        /// int.Parse throws FormatException if Value is empty or not an integer, for example on a
        /// message created without a factory.
        /// </summary>
        public int InvokeId
        {
            get
            {
                return int.Parse(Value);
            }
        }
    }
}
