/*
 * Converts sync primary keys between comma-joined text and typed values. The supported key types
 * are String, Int32, Int16, Int64, Byte and Guid. The Get... methods parse text into keys, and
 * GetStringByKeys and GetKeyWithTenantIdByEntities build the same text back. Tenant-qualified keys
 * use the form "tenant&key", and entries are separated by commas. Any other key type throws
 * NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels.SyncModels
{
    /// <summary>
    /// 主键工具类
    /// </summary>
    public static class KeysUtility
    {
        /// <summary>
        /// Parser per key type, filled once by the static constructor. Only the two array-based
        /// GetKeys overloads read it; the other parsers use if chains.
        /// </summary>
        private static Dictionary<Type, Delegate> getKeyDelegates = new Dictionary<Type, Delegate>();

        static KeysUtility()
        {
            getKeyDelegates.Add(typeof(String), new Func<String, String>(text => text));
            getKeyDelegates.Add(typeof(Int32), new Func<String, Int32>(text => Int32.Parse(text)));
            getKeyDelegates.Add(typeof(Int16), new Func<String, Int16>(text => Int16.Parse(text)));
            getKeyDelegates.Add(typeof(Int64), new Func<String, Int64>(text => Int64.Parse(text)));
            getKeyDelegates.Add(typeof(Byte), new Func<String, Byte>(text => Byte.Parse(text)));
            getKeyDelegates.Add(typeof(Guid), new Func<String, Guid>(text => Guid.Parse(text)));
        }

        /// <summary>
        /// 解析主键字符串
        /// </summary>
        /// <param name="keyText">主键字符串</param>
        /// <returns>主键数组</returns>
        public static T[] GetKeys<T>(String keyText)
        {
            Type type = typeof(T);
            // Empty entries are dropped, so "3,,7" read as Int32 gives [3, 7]. A null keyText
            // throws NullReferenceException here.
            string[] keys = keyText.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            if (type == typeof(String))
            {
                // T is String here, so the string array itself is returned through the object
                // cast.
                return (T[])(Object)keys;
            }
            else if (type == typeof(Int32))
            {
                // Parsing can throw. For example, "x" raises FormatException, and for Byte a value
                // such as "300" raises OverflowException.
                return (T[])(Object)keys.Select(a => Int32.Parse(a)).ToArray();
            }
            else if (type == typeof(Int16))
            {
                return (T[])(Object)keys.Select(a => Int16.Parse(a)).ToArray();
            }
            else if (type == typeof(Int64))
            {
                return (T[])(Object)keys.Select(a => Int64.Parse(a)).ToArray();
            }
            else if (type == typeof(Byte))
            {
                return (T[])(Object)keys.Select(a => Byte.Parse(a)).ToArray();
            }
            else if (type == typeof(Guid))
            {
                return (T[])(Object)keys.Select(a => Guid.Parse(a)).ToArray();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 解析主键字符串
        /// </summary>
        /// <param name="key">主键字符串</param>
        /// <returns>主键</returns>
        public static T GetKey<T>(String key)
        {
            Type type = typeof(T);

            if (type == typeof(String))
            {
                return (T)(Object)key;
            }
            else if (type == typeof(Int32))
            {
                return (T)(Object)Int32.Parse(key);
            }
            else if (type == typeof(Int16))
            {
                return (T)(Object)Int16.Parse(key);
            }
            else if (type == typeof(Int64))
            {
                return (T)(Object)Int64.Parse(key);
            }
            else if (type == typeof(Byte))
            {
                return (T)(Object)Byte.Parse(key);
            }
            else if (type == typeof(Guid))
            {
                return (T)(Object)Guid.Parse(key);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 解析主键字符串
        /// </summary>
        /// <param name="keysText">主键字符串</param>
        /// <returns>带租户主键</returns>
        public static KeyValuePair<string, T>[] GetKeysWithTenantId<T>(String keysText)
        {
            // Each comma entry is split on '&' into a tenant part and a key part. This reads the
            // text that GetKeyWithTenantIdByEntities builds.
            var kvs = keysText.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Split('&')).ToArray();
            List<KeyValuePair<string, T>> result = new List<KeyValuePair<string, T>>();
            foreach (var kv in kvs)
            {
                var tent = kv[0];
                // An entry without '&' has no second part, so kv[1] throws
                // IndexOutOfRangeException. Any text after a second '&' is ignored. For example,
                // "t1&5,t2&9" as Int32 gives (t1,5) and (t2,9).
                var key = GetKey<T>(kv[1]);
                result.Add(new KeyValuePair<string, T>(tent, key));
            }
            return result.ToArray();
        }

        /// <summary>
        /// GetKeys
        /// </summary>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="keys"></param>
        /// <returns></returns>
        public static List<DeleteKey<TKey>> GetKeys<TKey>(DeleteRecStruct[] keys)
        {
            // A null array returns null instead of an empty list.
            if (keys == null)
                return null;

            Delegate tmpdelegate;
            getKeyDelegates.TryGetValue(typeof(TKey), out tmpdelegate);
            // An unregistered TKey has no delegate, so the as-cast yields null and the method
            // throws. This check runs before the loop, so even an empty array throws for such a
            // type.
            Func<String, TKey> func = tmpdelegate as Func<String, TKey>;
            if (func == null)
                throw new NotImplementedException();

            List<DeleteKey<TKey>> list = new List<DeleteKey<TKey>>(keys.Length);
            foreach (var key in keys)
            {
                // Each record's text key is parsed, and its TenantId is copied as it is.
                list.Add(new DeleteKey<TKey>()
                {
                    Key = func.Invoke(key.Key),
                    TenantId = key.TenantId
                });
            }

            return list;
        }

        /// <summary>
        /// GetKeys
        /// </summary>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="keys"></param>
        /// <returns></returns>
        public static List<TKey> GetKeys<TKey>(String[] keys)
        {
            // Null input returns null.
            if (keys == null)
                return null;

            Delegate tmpdelegate;
            getKeyDelegates.TryGetValue(typeof(TKey), out tmpdelegate);
            Func<String, TKey> func = tmpdelegate as Func<String, TKey>;
            if (func == null)
                throw new NotImplementedException();

            // Unlike the comma-text overload, entries here are not filtered, so an empty string
            // throws FormatException for numeric types and stays as is for String.
            List<TKey> list = new List<TKey>(keys.Length);
            foreach (var key in keys)
            {
                list.Add(func.Invoke(key));
            }

            return list;
        }

        /// <summary>
        /// 构建主键字符串
        /// </summary>
        /// <typeparam name="TKey">主键类型</typeparam>
        /// <param name="keys">主键IEnumerable</param>
        /// <returns>主键字符串</returns>
        public static String GetStringByKeys<TKey>(IEnumerable<TKey> keys)
        {
            // Null input gives null, and an empty sequence gives "".
            if (keys == null)
                return null;

            // Keys are written with ToString and joined with commas, so [3, 7] gives "3,7". A
            // String key that contains a comma would split into two keys when read back.
            return String.Join(",", keys.Select(a => a.ToString()));
        }

        /// <summary>
        /// 构建主键字符串
        /// </summary>
        /// <typeparam name="TEntity">实体类型</typeparam>
        /// <param name="entities">实体IEnumerable</param>
        /// <returns>主键字符串</returns>
        public static String GetKeyWithTenantIdByEntities<TEntity, TKey>(IEnumerable<TEntity> entities) where TEntity : ISyncEntity<TKey>
        {
            if (entities == null)
                return null;

            // Each entity becomes "tenant&key", for example "t1&5,t2&9". GetKeysWithTenantId reads
            // this form back.
            return String.Join(",", entities.Select(a => $"{a.GetTenantId()}&{a.GetKey()}"));
        }
    }
}
