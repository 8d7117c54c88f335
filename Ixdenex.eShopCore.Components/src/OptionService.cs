/*
 * Turns the constant keys declared on OptionKeys into a lazily built, shared lookup of option
 * metadata, and uses that lookup to convert stored option strings into typed front-end values. The
 * OptionFields property builds the dictionary once under a lock through GetOptionFields.
 * GetFrontEndOption, GetFrontEndOpiontValue and CreateOption then read from that cache by option
 * key. An empty stored value falls back to the field's DefaultValue, and the result is parsed by
 * comparing the field's FrontEndType against the static Type fields at the end of the class.
 * CreateOption builds a new Option record from the metadata, and InsertOptionSql supplies the
 * parameterized statement for persisting such a record.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Newtonsoft.Json;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;

namespace Ixdenex.eShopCore.Components
{
    public static class OptionService
    {
        /// <summary>
        /// 选项的字段(用于属性读取)
        /// </summary>
        public static ConcurrentDictionary<string, OptionField> OptionFields
        {
            // Built on first access and then reused by every caller, so the metadata reflects
            // OptionKeys as it was at that moment.
            get
            {
                // Double-checked: the outer test skips the lock once the cache exists, and the
                // inner test stops a second thread that waited on the lock from rebuilding it.
                if (dic == null)
                {
                    lock (obj)
                    {
                        if (dic == null)
                        {
                            dic = GetOptionFields();
                        }
                    }
                }
                return dic;
            }
        }

        /// <summary>
        /// 获取选项的字段(用于属性读取)
        /// </summary>
        /// <returns></returns>
        private static ConcurrentDictionary<string, OptionField> GetOptionFields()
        {
            // GetFields returns only public fields of OptionKeys; each field is expected to be a
            // string constant whose value serves as the option key.
            var fields = typeof(OptionKeys).GetFields();
            var dic = new ConcurrentDictionary<string, OptionField>();
            foreach (var item in fields)
            {
                // Only the first OptionAttribute found is used, and fields without one are
                // skipped.
                var attributes = item.GetCustomAttributes(typeof(OptionAttribute), true);
                if (attributes == null || attributes.Length == 0)
                {
                    continue;
                }
                var attr = attributes[0] as OptionAttribute;
                if (attr == null)
                {
                    continue;
                }
                // GetRawConstantValue reads the literal value of the field, so the dictionary is
                // keyed by the constant's text, not by the field's name.
                var field = item.GetRawConstantValue() as string;
                if (string.IsNullOrEmpty(field))
                {
                    continue;
                }
                // If two fields share the same constant value, TryAdd keeps the first one and
                // silently drops the later one.
                dic.TryAdd(field, new OptionField(field, attr.Name, attr.FrontEndType, attr.OptionType, attr.Desc, attr.DefaultValue));
            }
            return dic;
        }

        /// <summary>
        /// 获取类型字段的属性(MSDN中有示例)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="type"></param>
        /// <returns></returns>
        public static ConcurrentDictionary<string, T> GetFieldAttributes<T>(Type type) where T : class
        {
            // Despite the method name, this reads public properties rather than fields, and it
            // keys the result by property name.
            var fields = type.GetProperties();
            var dic = new ConcurrentDictionary<string, T>();
            foreach (var item in fields)
            {
                var attributes = item.GetCustomAttributes(typeof(T), true);
                if (attributes == null || attributes.Length == 0)
                {
                    continue;
                }
                var attr = attributes[0] as T;
                if (attr == null)
                {
                    continue;
                }
                // Each property maps to its first attribute of type T; properties without one are
                // left out, so the dictionary can be empty.
                dic.TryAdd(item.Name, attr);
            }
            return dic;
        }

        /// <summary>
        /// 获取前台选项
        /// </summary>
        /// <param name="optKey">选项Key</param>
        /// <param name="optVal">后台存储的选项值</param>
        /// <returns></returns>
        public static FrontEndOption GetFrontEndOption(string optKey, string optVal)
        {
            object val = null;
            OptionField field;
            // An unknown key, or a null entry, leaves val null, so the caller still gets a
            // FrontEndOption carrying the key with a null Value.
            if (OptionFields.TryGetValue(optKey, out field) && field != null)
            {
                // An empty stored value falls back to the default. For example, an int option with
                // optVal "" and DefaultValue "5" gets tmpOptVal "5", which is then converted to 5.
                string tmpOptVal = string.IsNullOrEmpty(optVal) ? field.DefaultValue : optVal;
                if (string.IsNullOrEmpty(tmpOptVal))
                {
                    // When both the stored value and the default are empty, value types get their
                    // zero value (0, false, 0m or DateTime.MinValue) and reference types get null.
                    val = field.FrontEndType.IsValueType ? Activator.CreateInstance(field.FrontEndType) : null;
                }
                else
                {
                    if (field.FrontEndType == FrontEndString)
                    {
                        val = tmpOptVal;
                    }
                    else if (field.FrontEndType == FrontEndStringArray || field.FrontEndType == FrontEndIntArray || field.FrontEndType == FrontEndDecimalArray)
                    {
                        // Array options are stored as JSON text, for example "[1,2,3]" for an
                        // int[] option.
                        val = JsonConvert.DeserializeObject(tmpOptVal, field.FrontEndType);
                    }
                    else if (field.FrontEndType == FrontEndSwitch)
                    {
                        val = Convert.ToBoolean(tmpOptVal);
                    }
                    else if (field.FrontEndType == FrontEndInt)
                    {
                        val = Convert.ToInt32(tmpOptVal);
                    }
                    else if (field.FrontEndType == FrontEndDecimal)
                    {
                        val = Convert.ToDecimal(tmpOptVal);
                    }
                    else if (field.FrontEndType == FrontEndDateTime)
                    {
                        // DateTime is parsed with the type's TypeDescriptor converter rather than
                        // Convert.
                        val = TypeDescriptor.GetConverter(field.FrontEndType).ConvertFromString(tmpOptVal);
                    }
                    else
                    {
                        val = optVal;
                    }
                }
            }
            // The result is always a new object, even when the key is unknown.
            return new FrontEndOption { Key = optKey, Value = val };
        }

        /// <summary>
        /// 获取前台选项值（类型与选项前台类型不一致时会抛出异常）
        /// </summary>
        /// <param name="optKey">选项Key</param>
        /// <param name="optVal">后台存储的选项值</param>
        /// <returns></returns>
        public static TResult GetFrontEndOpiontValue<TResult>(string optKey, string optVal)
        {
            Type type = typeof(TResult);
            OptionField field;
            var result = OptionService.OptionFields.TryGetValue(optKey, out field);
            if (result && field != null)
            {
                // TResult must exactly match the option's FrontEndType; for example, asking for
                // long on an int option throws, and no widening is done.
                if (type != field.FrontEndType)
                {
                    throw new NotSupportedException("不合法的参数类型");
                }
                string tmpOptVal = string.IsNullOrEmpty(optVal) ? field.DefaultValue : optVal;
                if (string.IsNullOrEmpty(tmpOptVal))
                {
                    // Uses the same empty fallback as GetFrontEndOption, giving the zero value for
                    // value types and default(TResult) for reference types.
                    return field.FrontEndType.IsValueType ? (TResult)Activator.CreateInstance(field.FrontEndType) : default(TResult);
                }
                else
                {
                    if (field.FrontEndType == FrontEndStringArray || field.FrontEndType == FrontEndIntArray || field.FrontEndType == FrontEndDecimalArray)
                    {
                        return (TResult)JsonConvert.DeserializeObject(tmpOptVal, field.FrontEndType);
                    }
                    else if (field.FrontEndType == FrontEndDateTime)
                    {
                        return (TResult)TypeDescriptor.GetConverter(field.FrontEndType).ConvertFromString(tmpOptVal);
                    }
                    else if (field.FrontEndType == FrontEndString)
                    {
                        return (TResult)Convert.ChangeType(tmpOptVal, type);
                    }
                    else
                    {
                        // Remaining types (int, decimal, bool) go through JSON deserialization, so
                        // "12" becomes 12 and "true" becomes true.
                        return (TResult)JsonConvert.DeserializeObject(tmpOptVal, field.FrontEndType);
                    }
                }
            }
            // An unknown key returns the zero value for value types or default(TResult) otherwise,
            // without checking the type.
            return type.IsValueType ? (TResult)Activator.CreateInstance(type) : default(TResult);
        }

        /// <summary>
        /// 插入选项的语句
        /// </summary>
        public static string InsertOptionSql
        {
            get
            {
                // CreateTime and ModifyTime are set by the database's getdate(), so the matching
                // values on the Option object are not bound by this statement.
                return @"insert into esc_option (TenantId,OptKey,OptName,OptType,OptVal,OptDesc,CreatorId,CreateTime,ModifierId,ModifyTime) 
                                                    values (@TenantId,@OptKey,@OptName,@OptType,@OptVal,@OptDesc,@CreatorId,getdate(),@ModifierId,getdate())";
            }
        }

        /// <summary>
        /// 创建Option
        /// </summary>
        /// <param name="key"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        public static Option CreateOption(string tenantId, string key, string operId)
        {
            OptionField field;
            // The key must be present in OptionFields, because the field's properties are read
            // below without a null check; a missing DefaultValue becomes an empty string.
            OptionFields.TryGetValue(key, out field);
            return new Option
            {
                OptKey = key,
                OptVal = field.DefaultValue ?? string.Empty,
                TenantId = tenantId,
                OptDesc = field.Desc,
                OptName = field.Name,
                OptType = field.OptionType,
                CreatorId = operId,
                ModifierId = operId,
                CreateTime = DateTime.Now,
                ModifyTime = DateTime.Now,
            };
        }

        /// <summary>
        /// Cache for OptionFields; it stays null until the first read of that property, and obj is
        /// the lock guarding that first build.
        /// </summary>
        private static ConcurrentDictionary<string, OptionField> dic = null;
        private static readonly object obj = new object();

        /// <summary>
        /// These Type values are the only front-end types the parsing methods recognize; they are
        /// compared by reference equality against OptionField.FrontEndType.
        /// </summary>
        static Type FrontEndDateTime = typeof(DateTime);
        static Type FrontEndString = typeof(string);
        static Type FrontEndStringArray = typeof(string[]);
        static Type FrontEndInt = typeof(int);
        static Type FrontEndIntArray = typeof(int[]);
        static Type FrontEndDecimal = typeof(decimal);
        static Type FrontEndDecimalArray = typeof(decimal[]);
        static Type FrontEndSwitch = typeof(bool);
    }
}
