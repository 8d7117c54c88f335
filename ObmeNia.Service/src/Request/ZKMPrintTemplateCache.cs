/*
 * Keeps print templates (a master with its detail list) in memory, keyed by serial number,
 * template type and tag name. AddOrUpdate stores an entry and stamps one shared last-update time,
 * while GetTemplateCache reads entries back under the same lock. Freshness is judged for the whole
 * cache, not per entry, so all entries expire together two minutes after the most recent store.
 */
using System;
using System.Collections.Generic;
using Tiger.Print.Converter;

namespace ObmeNia.Service.Request
{
    public static class ZKMPrintTemplateCache
    {
        static DateTime lastUpdate;
        private static Dictionary<TemplateKey, ZKMTemplate> _cache;
        private static object _obj;
        public static void AddOrUpdate(string serial_no, TemplateType template_type, string tag_name, TagMaster master, List<TagDetail> detail)
        {
            var key = new TemplateKey
            {
                serial_no = serial_no,
                template_type = template_type,
                tag_name = tag_name
            };
            // One lock guards both the dictionary and lastUpdate, so a reader never sees a new
            // entry with a stale timestamp.
            lock (_obj)
            {
                // The indexer overwrites any existing template for an equal key instead of
                // throwing on duplicates.
                _cache[key] = new ZKMTemplate
                {
                    Master = master,
                    Detail = detail,
                };
                // Refreshing this shared stamp renews every cached entry, not just the one stored
                // here.
                lastUpdate = DateTime.Now;
            }
        }
        public static ZKMTemplate GetTemplateCache(string serial_no, TemplateType template_type, string tag_name)
        {
            var now = DateTime.Now;
            lock (_obj)
            {
                var span = now.Subtract(lastUpdate);
                // For example, a span of 1.9 minutes returns the entry, but 2.0 returns null even
                // when the key is present.
                if (span.TotalMinutes >= 2) return null;
                TemplateKey key = new TemplateKey();
                key.serial_no = serial_no;
                key.template_type = template_type;
                key.tag_name = tag_name;
                // A missing key and an expired cache both return null, so callers cannot tell the
                // two apart.
                if (_cache.ContainsKey(key)) return _cache[key];
                return null;
            }
        }

        public enum TemplateType
        {
            TAG = 1,ZKM = 2
        }
        public class ZKMTemplate
        {
            public TagMaster Master { get; set; }
            public List<TagDetail> Detail { get; set; }
        }
        public struct TemplateKey : IEquatable<TemplateKey>
        {
            public string serial_no { get; set; }
            public TemplateType template_type { get; set; }
            public string tag_name { get; set; }

            /// <summary>
            /// All three fields must match; strings are compared by value with ==.
            /// </summary>
            public bool Equals(TemplateKey other)
            {
                return this.serial_no == other.serial_no
                    && this.template_type == other.template_type
                    && this.tag_name == other.tag_name;
            }
        }

        static ZKMPrintTemplateCache()
        {
            // MinValue makes the span huge, so every lookup before the first store returns null.
            lastUpdate = DateTime.MinValue;
            _cache = new Dictionary<TemplateKey, ZKMTemplate>();
            _obj = new object();
        }
    }
}
