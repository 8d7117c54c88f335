/*
 * Hands out per-connection size quotas so that connections opened within one wall-clock second
 * share a per-second budget held in BandWidth. Each call to GetSizeForNewConnection works under a
 * lock on two second records. The current record accumulates granted sizes and a connection count.
 * Once a second has passed, the current record becomes the previous one, and its connection count
 * sets the next second's grant. DefaultPackageSize seeds the first grant and any grant after a gap
 * of two seconds or more.
 */
using System;
using Ixdenex.MiddleWare.Models;
using System.Runtime.CompilerServices;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public class BandWidthController :
        IBandWidthController
    {
        private class SecondRecord 
        {
            public DateTime StartTime { get; set; }

            public int Connections { get; set; }

            public int TotalSize { get; set; }

            public int EstimatedSize { get; set; }
        }

        /// <summary>
        /// The initial size is clamped so that 0 becomes 1 and anything above 80 becomes 80, e.g.
        /// 100 gives 80; negative values pass through unchanged.
        /// </summary>
        public BandWidthController(int initialDownloadSize) 
        {
            bandW = 256;
            locker = new object();

            initDownloadSize = initialDownloadSize;
            if (initDownloadSize == 0)
                initDownloadSize = 1;
            else if (initDownloadSize > 80)
                initDownloadSize = 80;
        }

        public const int Package_Prefix_Len = 6;

        public int BandWidth 
        {
            get { return bandW; }
            set 
            {
                if (bandW != value)
                    bandW = value;
            }
        }

        private int bandW;

        /// <summary>
        /// The two records are swapped at each rollover rather than reallocated, so after the first
        /// rollover one record object is reused.
        /// </summary>
        private SecondRecord prevSecond;

        private SecondRecord currentSecond;

        private readonly object locker;

        private int initDownloadSize;

        public int DefaultPackageSize 
        {
            get { return initDownloadSize; }
            set
            {
                if (initDownloadSize != value)
                {
                    if (value == 0)
                        value = 1;
                    else if (value > 80)
                        value = 80;
                    initDownloadSize = value;
                }
            }
        }

        public int GetSizeForNewConnection() 
        {
            // Unlimited mode skips the lock and the records entirely, so these calls are not
            // counted toward any second.
            if (UnLimitBandWidth)
                return 80;

            int estimaedSize = 0;
            System.Threading.Monitor.Enter(locker);
            try
            {
                if (currentSecond != null)
                {
                    DateTime now = DateTime.Now;
                    TimeSpan ts = now - currentSecond.StartTime;
                    double totalSeconds = ts.TotalSeconds;
                    if (totalSeconds >= 1)
                    {
                        SecondRecord recycled = prevSecond;
                        prevSecond = currentSecond;
                        currentSecond = recycled;
                        if (currentSecond == null)
                            currentSecond = new SecondRecord();
                        // The start advances by whole elapsed seconds, keeping second boundaries
                        // aligned to the first start; e.g. after 1.7 s the start moves forward by
                        // 1 s.
                        currentSecond.StartTime = prevSecond.StartTime.AddSeconds((int)totalSeconds);

                        // After two or more seconds the previous second's count is stale, so the
                        // new second restarts from the default size.
                        if (totalSeconds >= 2)
                        {
                            InitialDefault(currentSecond);
                            estimaedSize = currentSecond.EstimatedSize;
                        }
                        else
                        {
                            // The budget is split evenly among the previous second's connections,
                            // e.g. bandW 256 with 5 connections gives 51, while a single
                            // connection gets 80. The result is then clamped to 1..80 and capped
                            // at half of bandW, so bandW 100 turns 80 into 50.
                            if (prevSecond.Connections == 1)
                                estimaedSize = 80;
                            else
                                estimaedSize = bandW / prevSecond.Connections;

                            if (estimaedSize < 1)
                                estimaedSize = 1;
                            else if (estimaedSize > 80)
                                estimaedSize = 80;
                            if (estimaedSize > (bandW / 2))
                                estimaedSize = bandW / 2;

                            currentSecond.Connections = 1;
                            currentSecond.EstimatedSize = estimaedSize;
                            currentSecond.TotalSize = estimaedSize;
                        }
                    }
                    else
                    {
                        // With bandW 256 and an estimate of 80, the totals go 80, 160, 240; the
                        // next call would reach 320, so it gets 0 and the total stays unchanged.
                        estimaedSize = currentSecond.EstimatedSize;

                        if (estimaedSize + currentSecond.TotalSize > bandW)
                        {
                            estimaedSize = 0;
                        }

                        currentSecond.TotalSize = currentSecond.TotalSize + estimaedSize;
                        // A connection is counted even when it is granted 0, so refused callers
                        // still shrink the next second's share.
                        currentSecond.Connections++;
                    }
                }
                else 
                {
                    // The first limited call starts the first second at the default size.
                    currentSecond = new SecondRecord();
                    currentSecond.StartTime = DateTime.Now;
                    InitialDefault(currentSecond);
                    estimaedSize = currentSecond.EstimatedSize;
                }
            }
            finally 
            {
                System.Threading.Monitor.Exit(locker);
            }
            return estimaedSize;
        }

        private bool btb;

        public bool UnLimitBandWidth
        {
            get
            {
                return btb;
            }
            set
            {
                btb = value;
            }
        }

        /// <summary>
        /// Resets rec to a single connection granted the default size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitialDefault(SecondRecord rec)
        {
            rec.Connections = 1;
            rec.TotalSize = rec.EstimatedSize = initDownloadSize;
        }
    }
}
