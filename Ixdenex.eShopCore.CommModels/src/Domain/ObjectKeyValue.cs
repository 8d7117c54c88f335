/*
 * Generic key/value holder with a string Key defaulting to empty; the parameterless constructor
 * supports object initializers and serializers.
 */
namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 键值对象
    /// </summary>
    public class ObjectKeyValue<T>
    {
        /// <summary>
        /// 键
        /// </summary>
        public string Key { get; set; } = string.Empty;

        public ObjectKeyValue()
        {
        }

        public ObjectKeyValue(string key, T value)
        {
            Key = key;
            // Under the parameterless constructor, Value stays default(T), for example 0 for int
            // or null for a reference type.
            Value = value;
        }

        /// <summary>
        /// 值
        /// </summary>
        public T Value { get; set; }
    }
}
