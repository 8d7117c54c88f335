/*
 * Keeps a process-wide cache of width/height pairs, looked up first by serial number and then by
 * tag name. AddOrUpdate creates the inner dictionary the first time a serial appears, and
 * GetSizeMap returns null when either key is missing.
 */
using System.Collections.Generic;

namespace ObmeNia.Service.Request
{
    public static class PrintTemplateSizeMap
    {
        /// <summary>
        /// The outer key is serial_no and the inner key is tag_name; the cache is shared by all
        /// callers, so each read and write holds the lock on _obj.
        /// </summary>
        private static Dictionary<string, Dictionary<string, SizeMap>> _sizeMap;

        /// <summary>
        /// 线程锁
        /// </summary>
        private static object _obj;

        static PrintTemplateSizeMap()
        {
            _sizeMap = new Dictionary<string, Dictionary<string, SizeMap>>();

            _obj = new object();
        }
        
        public static void AddOrUpdate(string serial_no, string tag_name, SizeMap sizeMap)
        {
            lock (_obj)
            {
                if (_sizeMap.ContainsKey(serial_no))
                {
                    // Assigning through the indexer replaces an existing entry for the same tag,
                    // where Add would throw.
                    _sizeMap[serial_no][tag_name] = sizeMap;
                }
                else
                {
                    _sizeMap.Add(serial_no, new Dictionary<string, SizeMap>
                    {
                        {tag_name, sizeMap}
                    });
                }
            }

        }
        
        public static SizeMap GetSizeMap(string serial_no,string tag_name)
        {
            lock (_obj)
            {
                // Both levels are checked, so a known serial with an unknown tag gives null rather
                // than a KeyNotFoundException.
                if (_sizeMap.ContainsKey(serial_no) && _sizeMap[serial_no].ContainsKey(tag_name))
                {
                    return _sizeMap[serial_no][tag_name];
                }
            }

            return null;
        }

    }

    public class SizeMap
    {

        public int Width { get; set; }

        public int Height { get; set; }



    }
}
