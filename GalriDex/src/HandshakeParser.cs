/*
 * Looks for the handshake byte pattern, HandshakeMsg.Instance.Buffer, at the start of a
 * connection's data before frame parsing begins. Parse searches at most MaxPrefixLength bytes in
 * total and keeps unmatched bytes in savedBuffer across calls, so a pattern split between chunks
 * is still found. On a match it marks the handshake as received and calls the handshake callback.
 * It then passes the bytes after the pattern, and the rest of the chunk, to the leftover callback;
 * bytes before the pattern are dropped. If the limit fills without a match, the handshake callback
 * is not called and the bytes go on as ordinary data.
 */
using System;

namespace GalriDex
{
    /// <summary>
    /// Buffer is the array the leftover bytes live in: the caller's chunk, or savedBuffer when the
    /// match was found across chunks.
    /// </summary>
    struct HandshakeParseResult
    {
        public bool Succed;
        public int LeftOffset;
        public int LeftLength;
        public byte[] Buffer;

        public static HandshakeParseResult CreateSucced(int leftOffset, int leftLen, byte[] buffer)
        {
            return new HandshakeParseResult()
            {
                Succed = true,
                LeftOffset = leftOffset,
                LeftLength = leftLen,
                Buffer = buffer,
            };
        }

        public static HandshakeParseResult CreateFaild()
        {
            return new HandshakeParseResult()
            {
                Succed = false
            };
        }
    }

    class HandshakeObject
    {
        Action handshakeCb;
        Action<byte[], int, int> leftCb;
        public HandshakeObject(Action handshakeCallback, Action<byte[], int, int> leftProcesser)
        {
            if (handshakeCallback == null) { throw new ArgumentNullException(nameof(handshakeCallback)); }
            if (leftProcesser == null) { throw new ArgumentNullException(nameof(leftProcesser)); }

            handshakeCb = handshakeCallback;
            leftCb = leftProcesser;
        }

        byte[] savedBuffer;
        int savedLength;

        bool gotHandshake = false;

        /// <summary>
        /// Search limit in bytes. Any occurrence that starts within the first pattern-length bytes
        /// fits inside it; for a 4-byte pattern the limit is 7.
        /// </summary>
        public readonly static int MaxPrefixLength = (HandshakeMsg.HandShakeRequestMsgLength * 2 - 1);

        /// <summary>
        /// length is an exclusive end index, not a count. Each start from startIndex up to length -
        /// toFind.Length is tried, and the index of the first match is returned, or -1.
        /// </summary>
        static int IndexOf(byte[] source, int startIndex, int length, byte[] toFind)
        {
            for (int n = startIndex; n <= length - toFind.Length; n++)
            {
                bool found = true;
                for (int k = 0; k < toFind.Length; k++)
                {
                    if (source[n + k] != toFind[k])
                    {
                        found = false;
                        break;
                    }
                }

                if (found)
                {
                    return n;
                }
            }
            return -1;
        }

        int BufferLength
        {
            get { return savedLength; }
        }

        /// <summary>
        /// Bytes still allowed into the search before it gives up.
        /// </summary>
        int NeedMaxLength
        {
            get
            {
                return MaxPrefixLength - savedLength;
            }
        }

        byte[] GetBuffer()
        {
            return this.savedBuffer;
        }

        public bool GotHandshake
        {
            get
            {
                return this.gotHandshake;
            }
        }

        public void Reset()
        {
            savedBuffer = null;
            savedLength = 0;
            gotHandshake = false;
        }

        /// <summary>
        /// Callers must pass no more than NeedMaxLength bytes, which keeps savedBuffer (sized
        /// MaxPrefixLength) from overflowing; Parse clamps its input to this.
        /// </summary>
        HandshakeParseResult TryParseHandshake(byte[] buffer, int offset, int length)
        {
            if (length > NeedMaxLength)
            {
                throw new ArgumentException("不得大于指定长度", nameof(length));
            }

            var hsBuffer = HandshakeMsg.Instance.Buffer;

            if (savedBuffer == null)
            {
                int index = IndexOf(buffer, offset, offset + length, hsBuffer);

                if (index > -1)
                {
                    // Example: offset 0, length 7 and a 4-byte pattern found at index 2 give
                    // LeftOffset 6 and LeftLength 1.
                    return HandshakeParseResult.CreateSucced(index + hsBuffer.Length, offset + length - index - hsBuffer.Length, buffer);
                }

                // No match in the first chunk, so its bytes are kept in case the pattern continues
                // into the next chunk.
                savedBuffer = new byte[MaxPrefixLength];
                Buffer.BlockCopy(buffer, offset, savedBuffer, 0, length);
                savedLength = length;

                return HandshakeParseResult.CreateFaild();
            }

            // Later chunks are appended, and the whole saved range is searched again from 0.
            Buffer.BlockCopy(buffer, offset, savedBuffer, savedLength, length);
            savedLength += length;

            int index2 = IndexOf(savedBuffer, 0, savedLength, hsBuffer);

            if (index2 == -1)
            {
                return HandshakeParseResult.CreateFaild();
            }

            return HandshakeParseResult.CreateSucced(index2 + hsBuffer.Length, savedLength - index2 - hsBuffer.Length, savedBuffer);
        }

        public void Parse(byte[] buffer, int offset, int length)
        {
            // Only as many bytes as the limit still allows are searched. For example, with 7
            // allowed out of a 20-byte chunk, the other 13 are forwarded untouched after the
            // handshake.
            int needPrefixLength = NeedMaxLength > length ? length : NeedMaxLength;
            int leftLength = length - needPrefixLength;
            var result = TryParseHandshake(buffer, offset, needPrefixLength);

            if (result.Succed)
            {
                gotHandshake = true;
                // The handshake callback runs before any leftover bytes are forwarded, so it
                // reaches the receiver first. gotHandshake is set before that, so leftover data
                // re-entering the decoder skips the handshake stage.
                handshakeCb();

                if (result.LeftLength > 0)
                {
                    leftCb(result.Buffer, result.LeftOffset, result.LeftLength);
                }

                // Leftover bytes inside the searched part go first, then the unsearched rest of
                // the chunk, which keeps byte order.
                Clean();

                if (leftLength > 0)
                {
                    leftCb(buffer, offset + needPrefixLength, leftLength);
                }

                return;
            }

            // The limit is not reached yet, so it waits for more data.
            if (NeedMaxLength > 0)
            {
                return;
            }

            // The limit was reached with no match. The connection is treated as past the
            // handshake, and the saved bytes are delivered as normal data.
            gotHandshake = true;

            if (BufferLength > 0)
            {
                leftCb(GetBuffer(), 0, BufferLength);
            }

            Clean();

            if (leftLength > 0)
            {
                leftCb(buffer, offset + needPrefixLength, leftLength);
            }

            return;
        }

        /// <summary>
        /// Unlike Reset, this keeps gotHandshake.
        /// </summary>
        void Clean()
        {
            savedLength = 0;
            savedBuffer = null;
        }
    }
}
