/*
 * Reads prefixed options with typed fallbacks, builds SQL filter fragments on P.PRICE_CLASS with
 * Dapper parameters, picks the upload endpoint, paces upload loops and converts millisecond epoch
 * timestamps. The static cache is shared state: the filter builders, GetHost and every sleep
 * helper read it, so it must be assigned before any of them is called. Both log helpers pass to
 * GlobalHelper.WriteLogs under one fixed source name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Linq.Expressions;
using System.Security.Cryptography;
using LitJson;
using System.Timers;

using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
using Dapper;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public static partial class TigerHiboosHelper
    {
        private static Dictionary<int, string> priceMap;

        private static HiboosCache cache;

        private static StringBuilder sb;

        private static MD5CryptoServiceProvider md5;

        private static Step CurrentStep;

        private static bool dbUpdatedFlag;

        /// <summary>
        /// Each option lookup in this class uses this prefixed form, so option keys must be stored
        /// with the same prefix to be found.
        /// </summary>
        static String AppendPrefix(Object key)
        {
            return (String)(("Hiboos-" + key));
        }

        /// <summary>
        /// A missing key returns defaultVal cast to String, so a default that is not a string
        /// throws InvalidCastException here.
        /// </summary>
        static String GetValue(IDictionary<String, String> options, Object key, Object defaultVal)
        {
            String val;
            if (options.TryGetValue(AppendPrefix(key), out val))
            {
                return val;
            }
            return (String)defaultVal;
        }

        static int GetValue(IDictionary<String, String> options, Object key, int defaultVal)
        {
            String val;
            int result;
            // A missing key and unparsable text both give defaultVal, so "12x" yields the default
            // rather than an error.
            if (!options.TryGetValue(AppendPrefix(key), out val) || !int.TryParse(val, out result))
            {
                return defaultVal;
            }
            return result;
        }

        static long GetValue(IDictionary<String, String> options, Object key, long defaultVal)
        {
            String val;
            long result;
            if (!options.TryGetValue(AppendPrefix(key), out val) || !long.TryParse(val, out result))
            {
                return defaultVal;
            }
            return result;
        }

        private static void WriteErrorLog(Object title, Object ex)
        {
            GlobalHelper.WriteLogs("TigerHiboosHelper",title, ex.ToString());
        }

        private static void csr(Object title, Object errMsg)
        {
            GlobalHelper.WriteLogs("TigerHiboosHelper",title, errMsg);
        }

        /// <summary>
        /// p must be a DynamicParameters. For labels {"A","B"} this returns " AND NOT (
        /// P.PRICE_CLASS LIKE :MW_EX_SKU_LABEL0 OR  P.PRICE_CLASS LIKE :MW_EX_SKU_LABEL1 )" and
        /// binds "A%" and "B%", so each label matches as a prefix. An empty label array returns ""
        /// and adds no parameters.
        /// </summary>
        private static String BuildExcludeFilter(Object p)
        {
            String excludeFilter = "";
            String excludeLabel;
            String paramName;
            for (int i = 0; i < cache.SkuExcludeLabels.Length; i++)
            {
                if (i > 0)
                {
                    excludeFilter = (String)(excludeFilter + " OR ");
                }
                excludeLabel = (String)cache.SkuExcludeLabels[i];
                paramName = (String)("MW_EX_SKU_LABEL" + i);
                // The opening " AND NOT (" is added only at index 0 and the closing " )" only at
                // the last index, so a single label still gives one closed group.
                excludeFilter = (String)(excludeFilter + ((i == 0 ? " AND NOT (" : "") + " P.PRICE_CLASS LIKE :" + paramName + (i == cache.SkuExcludeLabels.Length - 1 ? " )" : "")));
                ((DynamicParameters)p).Add(paramName, (String)((Object)excludeLabel + "%"), new System.Nullable<DbType>(DbType.String), new System.Nullable<ParameterDirection>(ParameterDirection.Input), new System.Nullable<int>(10));
            }
            return excludeFilter;
        }

        private static String BuildSpecialPriceClassFilter(Object p)
        {
            // Mode 0 adds no filter. Mode 2 puts a START_DATE condition in front of the group. Any
            // other nonzero mode gives only the grouped OR of prefix matches, each bound as
            // "class%".
            if (cache.SpecialPriceMode == 0)
            {
                return "";
            }
            String specialPriceClassFilter = (String)((cache.SpecialPriceMode == 2 ? "P.START_DATE < :MW_CURDATE<char[65535]>" + " AND " : "") + "( ");
            String priceClass;
            String paramName;
            for (int i = 0; i < cache.SpecialPriceClasses.Length; i++)
            {
                if (i > 0)
                {
                    specialPriceClassFilter = (String)(specialPriceClassFilter + " OR ");
                }
                priceClass = (String)cache.SpecialPriceClasses[i];
                paramName = (String)("MW_PCLS" + i);
                specialPriceClassFilter = (String)(specialPriceClassFilter + (" P.PRICE_CLASS LIKE :" + paramName));
                ((DynamicParameters)p).Add(paramName, (String)((Object)priceClass + "%"), new System.Nullable<DbType>(DbType.String), new System.Nullable<ParameterDirection>(ParameterDirection.Input), new System.Nullable<int>(10));
            }

            specialPriceClassFilter = (String)(specialPriceClassFilter + " )");
            return specialPriceClassFilter;
        }

        private static string GetHost()
        {
            // TestMode switches from the remote API endpoint to a local one.
            if (!cache.TestMode)
            {
                return "http://hiboosapp.hiboos.com/api/pos/v1/data";
            }
            return "http://localhost:7070/api/pos/v1/data";
        }

        /// <summary>
        /// Keeps each upload step at a minimum period: 200 ms in test mode and 50 ms otherwise,
        /// minus the time already spent. For example, elapsed 30 outside test mode sleeps 20 ms.
        /// Elapsed 46 or more skips the sleep, because less than 5 ms would remain.
        /// </summary>
        private static void SleepForUploadItems(int elapsed)
        {
            int sleepTime;
            if (cache.TestMode)
            {
                sleepTime = 200;
            }
            else
            {
                sleepTime = 50;
            }
            sleepTime = sleepTime - elapsed;
            if (sleepTime < 5)
            {
                return;
            }
            System.Threading.Thread.Sleep(sleepTime);
        }

        /// <summary>
        /// Same pacing as SleepForUploadItems, used for price uploads.
        /// </summary>
        private static void SleepForUploadPrices(int elapsed)
        {
            int sleepTime;
            if (cache.TestMode)
            {
                sleepTime = 200;
            }
            else
            {
                sleepTime = 50;
            }
            sleepTime = sleepTime - elapsed;
            if (sleepTime < 5)
            {
                return;
            }
            System.Threading.Thread.Sleep(sleepTime);
        }

        /// <summary>
        /// Same pacing as SleepForUploadItems, used for stock uploads.
        /// </summary>
        private static void SleepForUploadStocks(int elapsed)
        {
            int sleepTime;
            if (cache.TestMode)
            {
                sleepTime = 200;
            }
            else
            {
                sleepTime = 50;
            }
            sleepTime = sleepTime - elapsed;
            if (sleepTime < 5)
            {
                return;
            }
            System.Threading.Thread.Sleep(sleepTime);
        }

        private static bool RealtimeQueryBoolSysOption(Object key)
        {
            // Reads the global system option at call time, with no cache. Only the exact text
            // "True" counts, so "true" or a missing option gives false.
            return (String)GlobalHelper._Global.GetSysOptionValue("Hiboos-" + key, "False") == "True";
        }

        /// <summary>
        /// Splits the milliseconds into whole days plus the remainder, then adds both to the epoch
        /// already converted to local time. For example, 90,000,000 ms is 1 day plus 3,600,000 ms,
        /// so the result is local epoch plus 25 hours. The local offset used is the one in effect
        /// at the epoch, not at the target date.
        /// </summary>
        public static DateTime UnixTimeStampToDateTime(long unixTimeStamp)
        {
            long unixTimeDay = unixTimeStamp / 24 / 60 / 60 / 1000;
            DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            dateTime = dateTime.ToLocalTime();
            dateTime = dateTime.AddDays(unixTimeDay);
            dateTime = dateTime.AddMilliseconds(unixTimeStamp % (24 * 60 * 60 * 1000));
            return dateTime;
        }
    }
}
