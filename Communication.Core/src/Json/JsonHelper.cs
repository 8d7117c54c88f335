/*
 * Converts objects to and from JSON with Newtonsoft.Json, writing dates in the fixed format set up
 * by the lazily built Converter.
 */
namespace Communication.Core.Json
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Runtime.CompilerServices;

    public static class JsonHelper
    {
        /// <summary>
        /// Backing array for Converter, which stays null until the first non-null object is
        /// serialized.
        /// </summary>
        private static JsonConverter[] converter;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToJson(object obj) => 
            ((obj != null) ? JsonConvert.SerializeObject(obj, Converter) : string.Empty);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetObject<T>(string json) => 
            JsonConvert.DeserializeObject<T>(json);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object GetObject(string json, Type type) => 
            JsonConvert.DeserializeObject(json, type);

        private static JsonConverter[] Converter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The array is built once on first use and reused by every later call.
                if (converter == null)
                {
                    IsoDateTimeConverter item = new IsoDateTimeConverter {
                        DateTimeFormat = "yyyy-MM-dd HH:mm:ss"
                    };
                    converter = new JsonConverter[] { item };
                }
                return converter;
            }
        }
    }
}
