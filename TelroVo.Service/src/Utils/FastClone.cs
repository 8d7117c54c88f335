/*
 * Deep-copies an object by serializing it with BinaryFormatter into a memory stream, rewinding,
 * and deserializing it back.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Runtime.Serialization.Formatters.Binary;

namespace TelroVo.Service.Utils
{
    public static class FastClone
    {
        public static T Clone<T>(T source)
        {
            // Checks the static type T before the null check, so a null source of a
            // non-Serializable type still throws.
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException("类型必须标记为 [Serializable]", nameof(source));
            }

            if (ReferenceEquals(source, null))
            {
                return default(T);
            }

            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, source);
                stream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
