/*
 * Pools fixed-size MemoryStream buffers in seven size tiers, from 4 KB up to 12 MB, that line up
 * one-to-one with the ContentSize values. GetContentSize picks the smallest tier that fits a byte
 * count, and GetMemory hands out a stream of a given tier. GetBigMemory and
 * ReturnBigMemoryWithOldReturn step a caller up one tier when its buffer is too small. Return puts
 * a stream back into the bag for its tier, or disposes it when that bag is full. The shared
 * MinimumFactory does no pooling and allocates a new buffer for each request.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;

namespace GalriDex
{
    /// <summary>
    /// 不同内容大小
    /// </summary>
    public enum ContentSize
    {
        /// <summary>
        /// 4k基本包，当发送和接收消息均小于4k时，消息只占用4k的空间
        /// </summary>
        SizeBasic4K,
        /// <summary>
        /// 占用20k空间
        /// </summary>
        Size20K,
        /// <summary>
        /// 占用65k的空间
        /// </summary>
        Size65K,
        /// <summary>
        /// 占用200k的空间
        /// </summary>
        Size200K,
        /// <summary>
        /// 占用650k的空间
        /// </summary>
        Size650K,
        /// <summary>
        /// 占用5m的空间
        /// </summary>
        Size5M,
        /// <summary>
        /// 占用12M的空间
        /// </summary>
        Size12M,
    }
}

namespace GalriDex.Models
{
    /// <summary>
    /// 内存工厂
    /// </summary>
    public class MemoryFactory : IDisposable
    {
        /// <summary>
        /// 4k大小
        /// </summary>
        public const int Size4K = 4 * 1024;
        /// <summary>
        /// 20k大小
        /// </summary>
        public const int Size20K = 20 * 1024;
        /// <summary>
        /// 65k大小
        /// </summary>
        public const int Size65K = 65 * 1024;
        /// <summary>
        /// 200k大小
        /// </summary>
        public const int Size200K = 200 * 1024;
        /// <summary>
        /// 650k大小
        /// </summary>
        public const int Size650K = 650 * 1024;
        /// <summary>
        /// 5m大小
        /// </summary>
        public const int Size5M = 5 * 1024 * 1024;
        /// <summary>
        /// 12m大小
        /// </summary>
        public const int Size12M = 12 * 1024 * 1024;

        /// <summary>
        /// Indexed by the ContentSize ordinal, so the enum order must stay in step with this array,
        /// sizeDic and both queue size arrays.
        /// </summary>
        private static int[] streamSizes = new int[]
                {
            Size4K,Size20K,Size65K,Size200K,Size650K,Size5M,Size12M
                };

        /// <summary>
        /// Maps a buffer's byte length back to its tier index, which is how Return finds the bag
        /// for a stream.
        /// </summary>
        private static Dictionary<int, int> sizeDic = new Dictionary<int, int>()
                {
                    { Size4K,0 },
                    { Size20K,1 },
                    { Size65K,2 },
                    { Size200K,3 },
                    { Size650K,4 },
                    { Size5M,5 },
                    { Size12M,6 }
                };

        /// <summary>
        /// 获取指定长度的内容枚举类型
        /// </summary>
        public static ContentSize GetContentSize(int size)
        {
            // Each check picks the smallest tier that still holds size; for example 5000 bytes is
            // over 4096 but within 20480, giving Size20K, while zero or negative sizes give
            // SizeBasic4K.
            if (size <= Size4K)
            {
                return ContentSize.SizeBasic4K;
            }
            if (size <= Size20K)
            {
                return ContentSize.Size20K;
            }
            if (size <= Size65K)
            {
                return ContentSize.Size65K;
            }
            if (size <= Size200K)
            {
                return ContentSize.Size200K;
            }
            if (size <= Size650K)
            {
                return ContentSize.Size650K;
            }
            if (size <= Size5M)
            {
                return ContentSize.Size5M;
            }
            if (size <= Size12M)
            {
                return ContentSize.Size12M;
            }
            // Anything above 12 MB has no tier.
            throw new NotSupportedException();
        }

        /// <summary>
        /// 获取指定内容大小的字节数
        /// </summary>
        public static int GetSize(ContentSize size)
        {
            // Guards the array lookup so that an out-of-range value cast to ContentSize cannot
            // index past streamSizes.
            if ((int)size < 0 || (int)size > 6)
            {
                throw new ArgumentOutOfRangeException(nameof(size));
            }
            return streamSizes[(int)size];
        }

        /// <summary>
        /// Number of streams created up front per tier: 50 of 4 KB, 10 of 20 KB, 2 of 65 KB, 1 of
        /// 200 KB and none above.
        /// </summary>
        private int[] initQueueSizes = new int[] { 50, 10, 2, 1, 0, 0, 0 };
        /// <summary>
        /// Most streams each tier's bag keeps on Return; a zero cap, as for 12 MB by default, means
        /// returned streams of that tier are disposed instead of kept.
        /// </summary>
        private int[] maxQueueSizes = new int[] { 1000, 500, 200, 100, 20, 5, 0 };

        private MemoryFactory(bool isminimum = false, Dictionary<ContentSize, int> maxMemoryPoolSize = null)
        {
            // The minimum factory leaves every bag null; its Get methods and Return never touch
            // the bags, and Dispose skips null entries.
            isMinimumMemory = isminimum;
            queues = new ConcurrentBag<MemoryStream>[7];
            if (!isminimum)
            {
                if (maxMemoryPoolSize != null)
                {
                    foreach (var item in maxMemoryPoolSize)
                    {
                        int index = (int)item.Key;
                        if (index <= queues.Length)
                        {
                            // Only positive overrides replace a default cap, so zero or negative
                            // values in maxMemoryPoolSize are ignored.
                            if (item.Value > 0)
                            {
                                maxQueueSizes[index] = item.Value;
                            }
                        }
                    }
                }
                for (int i = 0; i < queues.Length; i++)
                {
                    int size = initQueueSizes[i];
                    int bufferSize = streamSizes[i];
                    MemoryStream[] stms = new MemoryStream[size];
                    for (int j = 0; j < size; j++)
                    {
                        byte[] buffers = new byte[bufferSize];
                        // Streams wrap a buffer of exactly the tier size with publiclyVisible set,
                        // so Length equals the tier size for Return and GetBuffer can reach the
                        // array.
                        stms[j] = new MemoryStream(buffers, 0, bufferSize, true, true);
                    }
                    queues[i] = new ConcurrentBag<MemoryStream>(stms);
                }
            }
        }

        private bool isMinimumMemory;
        private ConcurrentBag<MemoryStream>[] queues;
        private static MemoryFactory mininum;
        /// <summary>
        /// 获取内存不足的可用工厂。最小化内存缓冲，所有缓冲块长度使用最小包大小。
        /// </summary>
        public static MemoryFactory MinimumFactory
        {
            get
            {
                // Created on first access and reused afterwards.
                if (mininum == null)
                {
                    mininum = new MemoryFactory(true);
                }
                return mininum;
            }
        }

        /// <summary>
        /// 创建一个内存工厂对象。
        /// </summary>
        public static MemoryFactory Create()
        {
            return new MemoryFactory();
        }

        /// <summary>
        /// 释放使用的内存
        /// </summary>
        public void Dispose()
        {
            // Only streams currently sitting in the bags are disposed; streams handed out and not
            // returned are not tracked here.
            if (queues != null)
            {
                foreach (var item in queues)
                {
                    if (item == null) continue;
                    while (true)
                    {
                        if (!item.TryTake(out var ms))
                        {
                            break;
                        }
                        ms.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// 归还旧缓冲区并获取指定大小的内存
        /// </summary>
        public MemoryStream ReturnBigMemoryWithOldReturn(MemoryStream old, ref ContentSize contentSize)
        {
            // Steps to the next tier; at the top tier, Size12M, it returns null before touching
            // old or contentSize, so the caller still owns old.
            int key = (int)contentSize + 1;
            if (key < 0 || key >= queues.Length)
            {
                return null;
            }

            Return(old);

            // The caller's tier is advanced through ref, for example Size20K becomes Size65K and
            // the new stream has 65 × 1024 bytes.
            contentSize = (ContentSize)((int)contentSize + 1);

            MemoryStream ms;
            if (!isMinimumMemory)
            {
                if (!queues[key].TryTake(out ms))
                {
                    var bufferSize = streamSizes[key];
                    ms = new MemoryStream(new byte[bufferSize], 0, bufferSize, true, true);
                }
                // A pooled stream that no longer reports CanWrite has its array rewrapped in a new
                // writable stream and the old wrapper disposed.
                if (!ms.CanWrite)//如果已经被释放了
                {
                    var old_1 = ms;
                    var buffers = ms.GetBuffer();
                    ms = new MemoryStream(buffers, 0, buffers.Length, true, true);
                    old_1.Dispose();
                }
            }
            else
            {
                // Without pooling a fresh buffer of the tier size is allocated each time.
                var bufferSize = streamSizes[key];
                ms = new MemoryStream(new byte[bufferSize], 0, bufferSize, true, true);
            }
            return ms;
        }

        /// <summary>
        /// 获取指定大小的内存
        /// </summary>
        public MemoryStream GetMemory(ContentSize contentSize)
        {
            int key = (int)contentSize;
            if (key < 0 || key >= queues.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(contentSize));
            }

            MemoryStream ms;
            if (!isMinimumMemory)
            {
                // An empty bag is not an error; a new stream of the tier size is allocated
                // instead.
                if (!queues[key].TryTake(out ms))
                {
                    var size = streamSizes[key];
                    ms = new MemoryStream(new byte[size], 0, size, true, true);
                }
                if (!ms.CanWrite)//如果已经被释放了
                {
                    var old = ms;
                    var buffers = ms.GetBuffer();
                    ms = new MemoryStream(buffers, 0, buffers.Length, true, true);
                    old.Dispose();
                }
            }
            else
            {
                var size = streamSizes[key];
                ms = new MemoryStream(new byte[size], 0, size, true, true);
            }
            return ms;
        }

        /// <summary>
        /// 获取更大的内存
        /// </summary>
        public MemoryStream GetBigMemory(ref ContentSize contentSize)
        {
            // Same tier step as ReturnBigMemoryWithOldReturn without returning an old stream; null
            // and an unchanged contentSize at the top tier.
            int key = (int)contentSize + 1;
            if (key < 0 || key >= queues.Length)
            {
                return null;
            }

            contentSize = (ContentSize)((int)contentSize + 1);

            MemoryStream ms;
            if (!isMinimumMemory)
            {
                if (!queues[key].TryTake(out ms))
                {
                    var bufferSize = streamSizes[key];
                    ms = new MemoryStream(new byte[bufferSize], 0, bufferSize, true, true);
                }
                if (!ms.CanWrite)//如果已经被释放了
                {
                    var old = ms;
                    var buffers = ms.GetBuffer();
                    ms = new MemoryStream(buffers, 0, buffers.Length, true, true);
                    old.Dispose();
                }
            }
            else
            {
                var bufferSize = streamSizes[key];
                ms = new MemoryStream(new byte[bufferSize], 0, bufferSize, true, true);
            }
            return ms;
        }

        /// <summary>
        /// 归还内存块
        /// </summary>
        public void Return(MemoryStream ms)
        {
            // The minimum factory ignores returned streams, and null is accepted as a no-op.
            if (isMinimumMemory)
            {
                return;
            }
            if (ms == null)
            {
                return;
            }
            // Only streams whose length matches a tier, as those built here do, can be returned;
            // any other length throws.
            if (!sizeDic.TryGetValue((int)ms.Length, out int index))
            {
                throw new ArgumentOutOfRangeException(nameof(ms), "归还的MemoryStream长度不正确");
            }
            var queue = queues[index];
            int maxSize = maxQueueSizes[index];
            // Once the bag holds its cap the stream is disposed rather than kept, bounding pooled
            // memory per tier.
            if (queue.Count < maxSize)
            {
                queue.Add(ms);
            }
            else
            {
                ms.Dispose();
            }
        }
    }
}
