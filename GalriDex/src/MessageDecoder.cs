/*
 * Rebuilds messages from a byte stream that arrives in arbitrary chunks, keeping state between
 * calls to ProcessReceive. When a handshake is expected, all bytes first go to a HandshakeObject,
 * which calls back into ProcessReceive with whatever follows the handshake. After that it
 * alternates between reading an 8-byte header and a body of the announced length. A header may be
 * gathered piecewise in HeadBuffer; a body is decoded in place when one chunk holds it, otherwise
 * it is collected in BodyBuffer. Each complete body is Snappy-decompressed if flagged, turned into
 * T by ProcessMessageBody and handed to the received callback. Chunks must be passed in arrival
 * order; Reset drops any partial message.
 */
using System;

namespace GalriDex
{
    abstract class MessageDecoder<T> : BaseCoder where T : Msg
    {
        /// <summary>
        /// Same header layout that MemoryMessageEncoder writes.
        /// </summary>
        const int packetHeadLen = 8;

        byte[] HeadBuffer = new byte[packetHeadLen];
        HandshakeObject handshakeObject;

        /// <summary>
        /// Non-null only while a body spans several chunks.
        /// </summary>
        byte[] BodyBuffer;
        bool NeedHead = true;
        /// <summary>
        /// Body bytes still missing for the current message.
        /// </summary>
        int NeedBodySize;
        /// <summary>
        /// Number of header bytes of a split header already stored in HeadBuffer.
        /// </summary>
        int GotHeadSize;

        /// <summary>
        /// Reused for every message; describes the one currently being read.
        /// </summary>
        MsgDesc msgDesc = new MsgDesc();

        class MsgDesc
        {
            public int MsgType;
            public int BodyLength;
            public bool Compressed = false;
            public ContentSize CompressSourceSize;
        }

        Action<T> MessageReceived;

        protected abstract System.IO.MemoryStream GetDecompressStream(ContentSize contentSize);

        protected abstract void ReturnDecompressStream(System.IO.MemoryStream ms);

        public MessageDecoder(Action<T> msgReceived, bool handshakeFirst)
        {
            if (handshakeFirst)
            {
                // Bytes after the handshake come back into ProcessReceive. By then GotHandshake is
                // already true, so they go straight to frame parsing.
                handshakeObject = new HandshakeObject(RaiseHandshakeReceived, ProcessReceive);
            }

            this.MessageReceived = msgReceived ?? throw new ArgumentNullException(nameof(msgReceived));
        }

        void RaiseMessageReceived(T msg)
        {
            MessageReceived(msg);
        }

        void RaiseHandshakeReceived()
        {
            // The handshake is delivered as a message; if T cannot hold HandshakeMsg, the cast
            // throws InvalidCastException.
            MessageReceived((T)(object)HandshakeMsg.Instance);
        }

        /// <summary>
        /// The length field counts the header too, so 8 is subtracted: a field of 108 means a
        /// 100-byte body. Byte 7 is read only for compressed messages.
        /// </summary>
        void ProcessHead(byte[] buffer, int offset)
        {
            msgDesc.BodyLength =
                  (buffer[offset] << 24) +
                (buffer[offset + 1] << 16) +
                (buffer[offset + 2] << 8) +
                (buffer[offset + 3])
              - packetHeadLen;

            msgDesc.MsgType = (ushort)((buffer[offset + 4] << 8) | buffer[offset + 5]);

            msgDesc.Compressed = (buffer[offset + 6] == 1);
            if (msgDesc.Compressed)
            {
                msgDesc.CompressSourceSize = (ContentSize)buffer[offset + 7];
            }
        }

        T OnMessageBody(byte[] buffer, int offset, int length)
        {
            System.IO.MemoryStream ms = null;

            if (msgDesc.Compressed)
            {
                // The size class from the header picks a pooled stream whose backing array
                // receives the decompressed bytes; length becomes the decompressed count.
                ms = GetDecompressStream(msgDesc.CompressSourceSize);

                ms.Position = 0;

                var newBuffer = ms.GetBuffer();

                length = Snappier.Snappy.Decompress(new System.ReadOnlySpan<byte>(buffer, offset, length), newBuffer);

                offset = 0;
                buffer = newBuffer;
            }

            var msg = ProcessMessageBody(buffer, offset, length, msgDesc.MsgType);

            // The decompression stream is returned only after ProcessMessageBody has read from its
            // array.
            if (ms != null)
            {
                ReturnDecompressStream(ms);
            }

            // A null from ProcessMessageBody marks an unsupported message type.
            if (msg == null)
            {
                throw new System.NotSupportedException();
            }

            return msg;
        }


        protected abstract T ProcessMessageBody(byte[] buffer, int offset, int length, int msgType);

        public static void CopyBytes(byte[] srcBuffer, int srcOffset, byte[] destBuffer, int destOffset, int length)
        {
            while (length-- > 0)
            {
                destBuffer[destOffset++] = srcBuffer[srcOffset++];
            }
        }

        public void ProcessReceive(byte[] buffer, int offset, int length)
        {
            // Until the handshake is found, every byte goes to the handshake parser.
            if ((handshakeObject != null) && (!handshakeObject.GotHandshake))
            {
                handshakeObject.Parse(buffer, offset, length);
                return;
            }

            // One chunk can hold several frames; each pass consumes a header and/or a body and
            // moves offset and length on.
            while (true)
            {
                if (NeedHead)
                {
                    //没数据头
                    if (GotHeadSize == 0)
                    {
                        //当前数据超过头
                        if (length >= packetHeadLen)
                        {
                            ProcessHead(buffer, offset);

                            //设置需要消息体开始读取
                            NeedHead = false;

                            NeedBodySize = msgDesc.BodyLength;

                            GotHeadSize = 0;

                            offset += packetHeadLen;
                            length -= packetHeadLen;

                            // The body must be 1..MAX_MSG_LEN bytes. A length field of 8 or less,
                            // or one whose top bit is set, yields zero or a negative value and is
                            // rejected.
                            if (msgDesc.BodyLength <= 0 || msgDesc.BodyLength > MAX_MSG_LEN)
                            {
                                throw new System.NotSupportedException();
                            }

                            if (length == 0)
                            {
                                return;
                            }
                        }
                        else
                        {
                            //没到一个包头
                            GotHeadSize = length;

                            // A header cut short by the end of the chunk is stored and completed
                            // on the next call.
                            CopyBytes(buffer, offset, HeadBuffer, 0, length);

                            return;
                        }
                    }
                    else if (length + GotHeadSize >= packetHeadLen)
                    {
                        //补充头的大小
                        int needed = packetHeadLen - GotHeadSize;

                        // Only the missing header bytes are taken from this chunk; the rest is
                        // body.
                        CopyBytes(buffer, offset, HeadBuffer, GotHeadSize, needed);

                        ProcessHead(HeadBuffer, 0);

                        //设置需要消息体开始读取
                        NeedHead = false;

                        NeedBodySize = msgDesc.BodyLength;

                        GotHeadSize = 0;

                        offset += needed;
                        length -= needed;

                        if (msgDesc.BodyLength <= 0 || msgDesc.BodyLength > MAX_MSG_LEN)
                        {
                            throw new System.NotSupportedException();
                        }

                        if (length == 0)
                        {
                            return;
                        }
                    }
                    else
                    {
                        //不够数据的话等下次再尝试处理
                        CopyBytes(buffer, offset, HeadBuffer, GotHeadSize, length);

                        // Still short of a full header, so collecting continues.
                        GotHeadSize += length;

                        return;
                    }
                }

                if (length >= NeedBodySize)
                {
                    T msg;

                    // The whole body is in this chunk, so it is decoded in place without copying.
                    if (BodyBuffer == null)
                    {
                        msg = OnMessageBody(buffer, offset, NeedBodySize);
                    }
                    else
                    {
                        // Finishes a body started in earlier chunks; the write position is
                        // BodyBuffer.Length - NeedBodySize. For example, with 60 of 100 bytes
                        // stored and 40 missing, the copy goes to index 60.
                        Buffer.BlockCopy(buffer, offset, BodyBuffer, BodyBuffer.Length - NeedBodySize, NeedBodySize);

                        msg = OnMessageBody(BodyBuffer, 0, BodyBuffer.Length);
                    }

                    RaiseMessageReceived(msg);
                    BodyBuffer = null;

                    int usedLength = NeedBodySize;
                    NeedBodySize = 0;
                    NeedHead = true;

                    // The frame ended exactly at the chunk end, so nothing is left to parse.
                    if (length == usedLength)
                    {
                        return;
                    }

                    offset += usedLength;
                    length -= usedLength;
                }
                else
                {
                    if (BodyBuffer == null)
                    {
                        if (NeedBodySize == 0)
                        {
                            return;
                        }

                        // The first partial piece of a body allocates room for all of it.
                        BodyBuffer = new byte[NeedBodySize];
                    }

                    Buffer.BlockCopy(buffer, offset, BodyBuffer, BodyBuffer.Length - NeedBodySize, length);
                    NeedBodySize = NeedBodySize - length;

                    return;
                }
            }
        }

        /// <summary>
        /// Also resets the handshake parser, so a decoder built with handshakeFirst waits for a new
        /// handshake.
        /// </summary>
        public void Reset()
        {
            NeedBodySize = 0;
            NeedHead = true;
            GotHeadSize = 0;
            BodyBuffer = null;
            handshakeObject?.Reset();
        }
    }
}
