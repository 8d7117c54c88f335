/*
 * Keeps one print template per serial number in memory, storing a TagMaster together with its
 * TagDetail list. One lock guards the dictionary and a single timestamp shared by all entries.
 * AddOrUpdate replaces an entry and refreshes that timestamp. GetTemplateCache returns an entry
 * only while that timestamp is recent.
 */
using System;
using System.Collections.Generic;
using Tiger.Print.Converter;

namespace Ixdenex.Middleware.Plugins.ZenbeRia
{
    internal static class ZKMPrintTemplateCache
    {
        static DateTime lastUpdate = DateTime.MinValue;
        static Dictionary<string, ZKMTemplate> _cache = new Dictionary<string, ZKMTemplate>();
        static object _obj = new object();

        public static void AddOrUpdate(string serial_no, TagMaster master, List<TagDetail> detail)
        {
            lock (_obj)
            {
                // A repeated serial_no replaces the previous template instead of throwing.
                _cache[serial_no] = new ZKMTemplate()
                {
                    Master = master,
                    Detail = detail
                };
                // The timestamp is shared by all entries, so writing any one template makes every
                // cached entry readable again for the next two minutes.
                lastUpdate = DateTime.Now;
            }
        }

        public static ZKMTemplate GetTemplateCache(string serial_no)
        {
            // Reads take the same lock as writes. Once 2 minutes pass with no update, every lookup
            // returns null even though the entries stay in the dictionary.
            lock (_obj)
            {
                if (DateTime.Now.Subtract(lastUpdate).TotalMinutes < 2)
                {
                    if (_cache.ContainsKey(serial_no))
                    {
                        return _cache[serial_no];
                    }
                }
            }

            return null;
        }

        public class ZKMTemplate
        {
            public TagMaster Master { get; set; }

            public List<TagDetail> Detail { get; set; }
        }

    }
}
