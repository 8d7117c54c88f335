/*
 * Builds one shared Newtonsoft.Json serializer and one settings object once, in the static
 * constructor, and returns those same instances to every caller. Both use camel-case property
 * names, skip null values and format dates with the same fixed pattern, so JSON written through
 * either path looks alike.
 */
namespace GalriDex
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using Newtonsoft.Json.Serialization;

    using System.Globalization;

    /// <summary>
    /// TigerSocket统一使用的序列化/反序列化类工厂
    /// </summary>
    public static class SerializerFactory
    {
        /// <summary>
        /// TigerSocket统一使用的序列化类
        /// </summary>
        private static JsonSerializer serializer;

        /// <summary>
        /// TigerSocket统一使用的序列化类配置
        /// </summary>
        private static JsonSerializerSettings settings;

        /// <summary>
        /// 当前类的静态构造函数，初始化序列号与反序列化类
        /// </summary>
        static SerializerFactory()
        {
            serializer = new JsonSerializer();

            serializer.ContractResolver = new CamelCasePropertyNamesContractResolver();
            serializer.NullValueHandling = NullValueHandling.Ignore;

            serializer.Converters.Add(new IsoDateTimeConverter
            {
                DateTimeFormat = "yyyy-MM-ddTHH:mm:ssZ",
                DateTimeStyles = DateTimeStyles.AssumeLocal
            });

            settings = new JsonSerializerSettings();
            // The settings reuse the serializer's resolver instance, so property naming matches on
            // both paths.
            settings.ContractResolver = serializer.ContractResolver;

            // The settings keep their own converter list, separate from the serializer's, so an
            // equally configured date converter is added here too.
            settings.Converters.Add(new IsoDateTimeConverter
            {
                DateTimeFormat = "yyyy-MM-ddTHH:mm:ssZ",
                DateTimeStyles = DateTimeStyles.AssumeLocal
            });

            settings.NullValueHandling = NullValueHandling.Ignore;
        }

        /// <summary>
        /// 获取TigerSocket统一使用的序列化类
        /// </summary>
        /// <returns>TigerSocket统一使用的序列化类</returns>
        public static JsonSerializer GetSerializer()
        {
            // Every caller gets this one instance, so a change made to it affects all later
            // callers.
            return serializer;
        }

        /// <summary>
        /// 获取TigerSocket统一使用的序列化类配置
        /// </summary>
        /// <returns>TigerSocket统一使用的序列化类配置</returns>
        public static JsonSerializerSettings GetSerializerSettings()
        {
            return settings;
        }
    }
}
