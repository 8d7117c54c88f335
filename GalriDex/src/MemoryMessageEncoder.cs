/*
 * Encodes a message body behind an 8-byte header in a pooled MemoryStream. The header holds the
 * 4-byte big-endian total length, a 2-byte message id, a compression flag and, for compressed
 * messages, the size class of the uncompressed body. Subclasses supply the stream pool and the
 * body writer. Whenever the body writer throws, Encode swaps in a larger stream and retries; when
 * the pool has none, it reports OverMaxSize through EncodeError and returns -1. Compressed
 * messages are first written to a temporary stream, then Snappy-compressed into the output after
 * the header. The output stream may be replaced, so it is passed by ref and the caller must
 * continue with the one it gets back.
 */
using System;
using System.IO;
using GalriDex.Models;

namespace GalriDex
{
    abstract class MemoryMessageEncoder<T> : BaseCoder where T : Msg
    {
        protected abstract MemoryStream RequestStream(ContentSize contentSize);

        protected abstract void ReturnStream(MemoryStream ms);

        protected abstract MemoryStream RequestBigStreamWithOldReturn(MemoryStream ms, ref ContentSize currentSize);

        protected abstract MemoryStream RequestBigStream(ref ContentSize currentSize);


        protected abstract void EncodeMessage(MemoryStream ms, int msgId, T message, object tag);

        public Action<EncodeErrorEventArgs<T>> EncodeError { get; set; }

        /// <summary>
        /// streamNeedReturn tells whether the caller's stream came from the pool and should be
        /// handed back if it is replaced. The returned length includes the header: a 100-byte
        /// uncompressed body gives 108, which the decoder turns back into 100.
        /// </summary>
        public int Encode(ref MemoryStream ms, bool streamNeedReturn, int msgId, T message, object tag)
        {
            var old = ms;

            var markSize = message.MessageSize;

            // The body starts after the header, which is filled in last once the length is known.
            ms.Position = 8;

            int length = 0;

            // buffer must stay the array behind ms, since the header is written into it directly;
            // it is refreshed whenever ms changes.
            byte[] buffer = ms.GetBuffer();

            var compressToSize = ContentSize.SizeBasic4K;

            if (message.Compress)
            {
                var tempStream = RequestStream(message.MessageSize);
                var tempContentSize = message.MessageSize;

                while (true)
                {
                    try
                    {
                        tempStream.Position = 0;
                        EncodeMessage(tempStream, msgId, message, tag);
                    }
                    catch
                    {
                        // Any exception from the body writer is taken as lack of room. The
                        // temporary stream is traded for the next larger one and encoding restarts
                        // at position 0; null means no larger size exists.
                        var curMs = RequestBigStreamWithOldReturn(tempStream, ref tempContentSize);

                        if (curMs != null)
                        {
                            tempStream = curMs;
                            continue;
                        }

                        if (EncodeError != null)
                        {
                            EncodeError(new EncodeErrorEventArgs<T>()
                            {
                                Error = EncodeErrorType.OverMaxSize,
                                MarkSize = markSize,
                                RealSize = tempContentSize,
                                Message = message,
                            });
                        }

                        return -1;
                    }

                    break;
                }

                length = (int)tempStream.Position;

                // The size class of the uncompressed body goes into header byte 7, which lets the
                // decoder request a decompression stream large enough.
                compressToSize = MemoryFactory.GetContentSize(length);

                // If the uncompressed size exceeds the declared class, ms is swapped for a stream
                // of that class before compressing into it. The caller's stream is handed back
                // only when streamNeedReturn is set.
                if (compressToSize > markSize)
                {
                    if (!streamNeedReturn)
                    {
                        ms = RequestStream(compressToSize);
                    }
                    else
                    {
                        ReturnStream(ms);
                        ms = RequestStream(compressToSize);
                    }

                    buffer = ms.GetBuffer();
                    ms.Position = 8;
                }

                // Snappy writes into buffer right after the header and returns the compressed byte
                // count; adding the header offset gives the total frame length.
                length = Snappier.Snappy.Compress(new System.ReadOnlySpan<byte>(tempStream.GetBuffer(), 0, length), new System.Span<byte>(buffer, (int)ms.Position, buffer.Length - (int)ms.Position));
                length = length + (int)ms.Position;

                ReturnStream(tempStream);
            }
            else
            {
                var tempContentSize = message.MessageSize;
                while (true)
                {
                    try
                    {
                        EncodeMessage(ms, msgId, message, tag);

                        // ms differs from the caller's stream only after an earlier attempt had to
                        // grow it. That is reported as DefaultSizeIsSmall, while encoding still
                        // succeeds.
                        if (ms != old)
                        {
                            if (EncodeError != null)
                            {
                                EncodeError(new EncodeErrorEventArgs<T>()
                                {
                                    Error = EncodeErrorType.DefaultSizeIsSmall,
                                    MarkSize = markSize,
                                    RealSize = tempContentSize,
                                    Message = message,
                                });
                            }
                        }
                    }
                    catch
                    {
                        MemoryStream curMs;

                        // While ms is still the caller's stream, it is handed back only if
                        // streamNeedReturn says so; a stream obtained here always is.
                        if (old == ms)
                        {
                            if (!streamNeedReturn)
                            {
                                curMs = RequestBigStream(ref tempContentSize);
                            }
                            else
                            {
                                curMs = RequestBigStreamWithOldReturn(ms, ref tempContentSize);
                            }
                        }
                        else
                        {
                            curMs = RequestBigStreamWithOldReturn(ms, ref tempContentSize);
                        }

                        if (curMs != null)
                        {
                            ms = curMs;
                            buffer = ms.GetBuffer();
                            // Each retry restarts the body right after the header.
                            ms.Position = 8;
                            continue;
                        }

                        if (EncodeError != null)
                        {
                            EncodeError(new EncodeErrorEventArgs<T>()
                            {
                                Error = EncodeErrorType.OverMaxSize,
                                MarkSize = markSize,
                                RealSize = tempContentSize,
                                Message = message,
                            });
                        }

                        return -1;
                    }

                    break;
                }

                length = (int)(ms.Position);
            }

            buffer[0] = (byte)(length >> 24);
            buffer[1] = (byte)(length >> 16);
            buffer[2] = (byte)(length >> 8);
            buffer[3] = (byte)(length);

            //用于区分等等
            buffer[4] = (byte)(msgId >> 8);
            buffer[5] = (byte)(msgId);

            buffer[6] = message.Compress && true ? (byte)1 : (byte)0;

            // Byte 7 keeps whatever it held for uncompressed messages; the decoder reads it only
            // when byte 6 is 1.
            if (message.Compress)
            {
                buffer[7] = (byte)compressToSize;
            }

            return length;
        }
    }
}
