/*
 * Collects named parameters, each held as a ParameterInfo keyed by name, and moves them across a
 * byte stream. Values come in under positional names, under explicit names with optional DbType,
 * direction, size, precision and scale, or in bulk from another container, a string-keyed
 * dictionary or any object whose public readable properties become parameters through getters
 * cached per type. Serialize and Deserialize carry the whole set as a count followed by one record
 * per parameter, so both sides must keep the same field order. After a call, SerializeOutputs
 * sends back only non-Input parameters, and DeserializeOutputs writes their values into the
 * matching entries of a container that already holds those names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Data;
using System.IO;
using GalriDex;
using static Ixdenex.Abstracts.Reflection.FastMethodInvoker;

namespace Ixdenex.eShop.Abstracts.Rpc
{
    /// <summary>
    /// Names are unique within one container: every Add path checks for an existing key and throws
    /// NotSupportedException rather than overwriting.
    /// </summary>
    public class ParameterContainer : IParameterContainer
    {



        /// <summary>
        /// Shared by every instance and thread. Each type's property getters are built once on
        /// first use and then reused, and all access is guarded by locking this dictionary.
        /// </summary>
        private static Dictionary<Type, ObjectMeta> objectMetasCache = new Dictionary<Type, ObjectMeta>();

        /// <summary>
        /// Builds the name-to-getter map for a type on its first request and returns the cached map
        /// afterwards, so reflection over a type's properties runs once per type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ObjectMeta GetObjectMeta(Type type)
        {

            ObjectMeta meta;

            // Both TryGetValue calls run under the lock, so no lookup reads the dictionary while
            // another thread adds to it, and two threads never add the same type, which would make
            // Add throw.
            lock (objectMetasCache)
            if (!objectMetasCache.TryGetValue(type, out meta))
            {
                try
                {
                    System.Threading.Monitor.Enter(objectMetasCache);
                    // Checked again after entering the monitor; a type already present returns its
                    // cached meta without being rebuilt.
                    if (objectMetasCache.TryGetValue(type, out meta)) return meta;

                    PropertyInfo[] propertyInfos = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
                    var membmerGetters = new Dictionary<string, IMethodInvoker>();
                    
                    for (int i = 0; i < propertyInfos.Length; i++)
                    {
                        PropertyInfo propertyInfo = propertyInfos[i];
                        // Write-only properties are skipped because there is no getter to read
                        // them.
                        if (!propertyInfo.CanRead)
                            continue;
                        // Properties whose type code is Object and whose type GetObjectType
                        // reports as NotSupport are left out, so such values never become
                        // parameters. Types such as int, string or DateTime have a type code other
                        // than Object and always pass this check.
                        if (Type.GetTypeCode(propertyInfo.PropertyType) == TypeCode.Object && propertyInfo.PropertyType.GetObjectType() == ObjectType.NotSupport)
                            continue;

                        IMethodInvoker getMethodInvoker = propertyInfo.GetGetMethod().GetInvoker();
                        // Keys are the property names as written, with no prefix, so an object
                        // with a property Id yields a parameter named Id.
                        membmerGetters.Add(propertyInfo.Name, getMethodInvoker);
                    }

                    meta = new ObjectMeta(membmerGetters);
                    objectMetasCache.Add(type, meta);
                }
                finally
                {
                    System.Threading.Monitor.Exit(objectMetasCache);
                }
            }
            return meta;
        }

        /// <summary>
        /// 无参数
        /// </summary>
        public static ParameterContainer Empty { [MethodImpl(MethodImplOptions.NoInlining)] get { return new ParameterContainer(); } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        Dictionary<string, ParameterInfo> IParameterContainer.GetParameters()
        {
            // Returns the live dictionary, not a copy, so changes made through it show up in this
            // container.
            return paramDic;
        }

        /// <summary>
        /// Holds each parameter under its name; Serialize writes records in the order this
        /// dictionary enumerates its values.
        /// </summary>
        private Dictionary<string, ParameterInfo> paramDic;

        /// <summary>
        /// 构造方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ParameterContainer(Dictionary<string, ParameterInfo> dic)
        {
            // Used only by Deserialize. The container keeps the passed dictionary itself, so later
            // Add or Clear calls change that same dictionary.
            paramDic = new Dictionary<string, ParameterInfo>();
            //内部构造方法,Dictionary直接赋值
            paramDic = dic;
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ParameterContainer()
        {
            paramDic = new Dictionary<string, ParameterInfo>();
        }

        /// <summary>
        /// 参数个数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetCount()
        {
            return paramDic.Count;
        }

        /// <summary>
        /// 添加参数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Add(object value)
        {
            // Positional names count from one: a container already holding two parameters names
            // the new one @3. If a parameter with that name was added earlier by name, the Add
            // below throws.
            var name = "@" + (paramDic.Count + 1);
            Add(name, value);
            return name;
        }

        /// <summary>
        /// 添加参数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(string name, object value)
        {
            ParameterInfo obj;

            if (paramDic.ContainsKey(name))
                throw new NotSupportedException("参数" + name + "不允许重复");

            // There are three cases. A provider IDbDataParameter is converted through
            // ParameterInfo.Create under the given name. An existing ParameterInfo is stored as
            // the same object and renamed, so the caller's instance changes. Anything else, null
            // included, is wrapped as a new Input parameter.
            if (value is IDbDataParameter)
            {
                var param = value as IDbDataParameter;

                obj = ParameterInfo.Create(param, name);
            }
            else
            {
                var info = value as ParameterInfo;
                if (info == null)
                {
                    obj = new ParameterInfo();
                    obj.Name = name;
                    obj.Value = value;
                    obj.ParameterDirection = ParameterDirection.Input;
                    
                }
                else
                {
                    // Because the instance itself is stored, later writes to its Value, for
                    // example from DeserializeOutputs, are visible to anyone else who holds it.
                    obj = info;
                    obj.Name = name;
                }
            }
            paramDic.Add(name, obj);
        }

        /// <summary>
        /// 添加参数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(string name, object value, DbType dbType, ParameterDirection direction = ParameterDirection.Input, int? size = null, byte? precision = null, byte? scale = null)
        {
            if (paramDic.ContainsKey(name))
                throw new NotSupportedException("参数" + name + "不允许重复");

            // Unlike the two-argument Add, this stores the value as given even when it is an
            // IDbDataParameter or a ParameterInfo.
            var parameterInfo = new ParameterInfo
            {
                Name = name
                , Value = value
                , DbType = dbType
                , ParameterDirection = direction
                , Precision = precision
                , Size = size
                , Scale = scale
            };
            paramDic.Add(name, parameterInfo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddParamObject(object parameters)
        {
            ParameterContainer objParam = null;
            IDictionary<string, object> dicParam = null;
            if (parameters == null)
                return;
            // Copying from another container passes each ParameterInfo to Add, which stores the
            // same instances rather than copies, so both containers share them.
            if ((objParam = parameters as ParameterContainer) != null)
            {
                foreach (var item in objParam.paramDic)
                    Add(item.Key, item.Value);
            }
            else if ((dicParam = parameters as IDictionary<string, object>) != null)
            {
                // Each dictionary value goes through the type checks in Add, so IDbDataParameter
                // and ParameterInfo values are converted or reused rather than stored as plain
                // values.
                foreach (var item in dicParam)
                    Add(item.Key, item.Value);
            }
            else
            {

                // Any other object adds one parameter per readable property, read through the
                // cached getters. A name already in this container makes Add throw partway
                // through, and the properties added before it stay.
                var getters = GetObjectMeta(parameters.GetType()).MemberGetters;
                foreach (var item in getters)
                {
                    // Property getters take no arguments, hence the empty array.
                    var val = item.Value.Invoke(parameters, new object[0]);
                    Add(item.Key, val);
                }
            }
        }

        /// <summary>
        /// 根据参数名称 获取一个参数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetValue(string name)
        {
            ParameterInfo parameterInfo;
            // A missing name throws rather than returning null; the value comes from
            // ParameterInfo.GetValue rather than from the Value property directly.
            if (!paramDic.TryGetValue(name, out parameterInfo))
                throw new KeyNotFoundException("参数" + name + "不存在");

            return parameterInfo.GetValue();
        }

        /// <summary>
        /// 根据参数名称 获取一个参数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T GetValue<T>(string name)
        {
            // This is a plain cast: a mismatched type throws InvalidCastException, and a null
            // result also throws when T is a non-nullable value type.
            return (T)GetValue(name);
        }

        /// <summary>
        /// 清除
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            paramDic.Clear();
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ParameterContainer(IDictionary<string, object> parameters)
        {
            paramDic = new Dictionary<string, ParameterInfo>();
            // A null dictionary leaves an empty container instead of throwing.
            if (parameters == null)
                return;
            foreach (var item in parameters)
                Add(item.Key, item.Value);
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ParameterContainer(object obj)
        {
            // Calls whose argument has the static type IDictionary<string, object> bind to the
            // other constructor. An object argument that happens to be such a dictionary still has
            // its entries added, through AddParamObject.
            paramDic = new Dictionary<string, ParameterInfo>();
            if (obj != null)
                AddParamObject(obj);
        }

        /// <summary>
        /// 序列化Input参数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        byte[] IParameterContainer.Serialize()
        {
            using (var ms = new MemoryStream())
            {
                // The count is written as Int16, so this layout holds at most 32767 parameters.
                // Every parameter is written here whatever its direction, and Deserialize reads
                // this count first.
                ms.WriteInt16((short)paramDic.Count());
                foreach (var p in paramDic.Values)
                    SerializeParam(ms, p);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Writes one record in a fixed order: name, value, a direction byte, then four optional
        /// fields, DbType, Size, Precision and Scale. Each optional field is preceded by a flag
        /// byte, 1 when present and 0 when null. For example, DbType set, Size 50 and no precision
        /// or scale gives flag 1, the DbType byte, flag 1, Int32 50, flag 0, flag 0.
        /// DeserializeParam reads fields back in exactly this order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SerializeParam(object ms, object p)
        {
            ((MemoryStream)ms).WriteString(((ParameterInfo)p).Name);
            ((MemoryStream)ms).WriteObject((object)((ParameterInfo)p).Value);

            ((MemoryStream)ms).WriteByte((byte)(int)((ParameterInfo)p).ParameterDirection);//写入方向
            if (((ParameterInfo)p).DbType != null)
            {
                ((Stream)ms).WriteByte((byte)1);
                ((MemoryStream)ms).WriteByte((byte)(int)((ParameterInfo)p).DbType);//写入DbType
            }
            else
            {
                ((Stream)ms).WriteByte((byte)0);
            }
            if (((ParameterInfo)p).Size != null)
            {
                ((Stream)ms).WriteByte((byte)1);
                ((MemoryStream)ms).WriteInt32((int)((ParameterInfo)p).Size);//写入Size
            }
            else
            {
                ((Stream)ms).WriteByte((byte)0);
            }
            if (((ParameterInfo)p).Precision != null)
            {
                ((Stream)ms).WriteByte((byte)1);
                ((MemoryStream)ms).WriteByte((byte)(int)((ParameterInfo)p).Precision);//写入Precision
            }
            else
            {
                ((Stream)ms).WriteByte((byte)0);
            }
            if (((ParameterInfo)p).Scale != null)
            {
                ((Stream)ms).WriteByte((byte)1);
                ((MemoryStream)ms).WriteByte((byte)(int)((ParameterInfo)p).Scale);//写入Scale
            }
            else
            {
                ((Stream)ms).WriteByte((byte)0);
            }
        }

        /// <summary>
        /// Mirrors SerializeParam field for field; when a flag byte is not 1, that property is left
        /// unset on the new ParameterInfo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ParameterInfo DeserializeParam(object ms)
        {

            ParameterInfo p;
            p = new ParameterInfo();
            p.Name = ((MemoryStream)ms).ReadString();
            p.Value = ((MemoryStream)ms).ReadObject();
            // A null value becomes DBNull.Value, so a parameter sent as null arrives as a database
            // null.
            if (p.Value == null)
            {
                p.Value = DBNull.Value;
            }
            p.ParameterDirection = (ParameterDirection)((Stream)ms).ReadByte();//读取方向
            if (((Stream)ms).ReadByte() == 1)
            {
                p.DbType = (DbType)((Stream)ms).ReadByte();//读取DbType
            }
            if (((Stream)ms).ReadByte() == 1)
            {
                p.Size = ((MemoryStream)ms).ReadInt32();//读取Size
            }
            if (((Stream)ms).ReadByte() == 1)
            {
                p.Precision = (byte)((Stream)ms).ReadByte();//读取Precision
            }
            if (((Stream)ms).ReadByte() == 1)
            {
                p.Scale = (byte)((Stream)ms).ReadByte();//读取Scale
            }

            return p;
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ParameterContainer Deserialize(byte[] buffer)
        {
            // Wraps the whole buffer read-only without copying it.
            var ms = new MemoryStream(buffer, 0, buffer.Length, false, true);

            short count = ms.ReadInt16();
            // A count of zero returns null rather than an empty container, so callers must check
            // for null.
            if (count == 0)
                return null;

            var paramDic = new Dictionary<string, ParameterInfo>();
            for (var i = 0; i < count; i++)
            {
                ParameterInfo p = DeserializeParam(ms);
                // Names read from the buffer must be unique; a repeated name makes Dictionary.Add
                // throw ArgumentException.
                paramDic.Add(p.Name, p);
            }
            return new ParameterContainer(paramDic);
        }

        /// <summary>
        /// 序列化Output参数到服务器
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IParameterContainer.SerializeOutputs(MemoryStream ms)
        {
            // Only parameters whose direction is not Input are sent back, which covers Output,
            // InputOutput and ReturnValue. They are written as a count followed by name and value
            // pairs, with each value taken from GetValue.
            ParameterInfo[] arrs = paramDic.Values.Where(m => m.ParameterDirection != ParameterDirection.Input).ToArray();
            ms.WriteInt16((short)arrs.Length);
            for (int i = 0; i < arrs.Length; i++)
            {
                var a = arrs[i];
                ms.WriteString(a.Name);
                ms.WriteObject(a.GetValue());
            }
        }

        /// <summary>
        /// 反序列化Output参数到本地
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IParameterContainer.DeserializeOutputs(MemoryStream ms)
        {
            // Reads the layout that SerializeOutputs writes. Each name must already exist in this
            // container, or the indexer throws KeyNotFoundException; a count of zero or less reads
            // nothing more.
            var count = (int)ms.ReadInt16();
            var name = string.Empty;
            object value = null;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    name = ms.ReadString();
                    value = ms.ReadObject();
                    // Only Value is replaced. The stored ParameterInfo keeps its other settings,
                    // and anyone holding that instance sees the new value.
                    paramDic[name].Value = value;
                }
            }
        }

        /// <summary>
        /// Holds one type's map from property name to getter, as built by GetObjectMeta.
        /// </summary>
        private class ObjectMeta
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ObjectMeta(Dictionary<string, IMethodInvoker> getters)
            {
                MemberGetters = getters;
            }

            public Dictionary<string, IMethodInvoker> MemberGetters { get; private set; }
        }
    }
}
