/*
 * Registers service objects under their interface name and runs calls on them by interface and
 * method name, taking either JSON text or an already-decoded argument array. AttachService walks
 * the interface methods, checks the ArgumentType and ReturnType attributes on the implementing
 * class, and stores one LocalMethodCache per method. GetMethodCache resolves the names, and the
 * three Invoke methods call the stored invoker; task results pass through InvokeWithResult<T>,
 * closed per result type, to become Task<object>. Static invoker and method caches are shared by
 * all executors under one lock, while the instances dictionary is used without one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using static Ixdenex.Abstracts.Reflection.FastMethodInvoker;
using Ixdenex.Abstracts.Reflection;
using Ixdenex.Abstracts;
using GalriDex.Models;

namespace GalriDex._Proxies
{
    internal class LocalServiceExecutor : ILocalService
    {
        /// <summary>
        /// The open generic InvokeWithResult&lt;T&gt;, found once when the type initializes; a
        /// missing method throws at that point. GetInvokerByResultType closes it per result type.
        /// </summary>
        static MethodInfo method = typeof(LocalServiceExecutor).GetMethod(nameof(InvokeWithResult), BindingFlags.Static | BindingFlags.Public) ?? throw new Exception();
        /// <summary>
        /// All three static caches are guarded by locking the same object, taskMethodInvokders, as
        /// GetInvokerByResultType, CreateMethodInvoker and GetMethods show.
        /// </summary>
        static Dictionary<MethodInfo, IMethodInvoker> methodInvokders = new Dictionary<MethodInfo, IMethodInvoker>();
        static Dictionary<Type, IMethodInvoker> taskMethodInvokders = new Dictionary<Type, IMethodInvoker>();
        static Dictionary<Type, MethodInfo[]> methodsCache = new Dictionary<Type, MethodInfo[]>();
        static object?[] EmptyArgs = new object?[0];
        /// <summary>
        /// Cleared by AttachService and set by GetRealInstances once it has built types, so a new
        /// registration forces the next collection.
        /// </summary>
        bool loadedInstances;

        _RealInstance[]? types;
        /// <summary>
        /// Keyed by the interface's simple Name, so two interfaces with the same name in different
        /// namespaces replace each other.
        /// </summary>
        Dictionary<string, LocalInterfaceCache> instances = new Dictionary<string, LocalInterfaceCache>();

        /// <summary>
        /// Builds one invoker per task result type; the lookup inside the lock keeps two
        /// threads from both building and storing an invoker for the same type.
        /// </summary>
        private static IMethodInvoker GetInvokerByResultType(Type type)
        {
            IMethodInvoker r;
            lock (taskMethodInvokders)
            {
                if (!taskMethodInvokders.TryGetValue(type, out r))
                {
                    // For an interface returning Task<int>, type is int, and the invoker wraps
                    // InvokeWithResult<int>.
                    r = FastMethodInvoker.GetInvoker(method.MakeGenericMethod(type));
                    taskMethodInvokders[type] = r;
                }
            }

            return r;
        }

        /// <summary>
        /// The invoker is built from the interface's MethodInfo, not from the implementing class's
        /// method, and is reused for every registration of that interface.
        /// </summary>
        private static IMethodInvoker CreateMethodInvoker(MethodInfo mi)
        {
            IMethodInvoker r;
            lock (taskMethodInvokders)
            {
                if (!methodInvokders.TryGetValue(mi, out r))
                {
                    r = FastMethodInvoker.GetInvoker(mi);
                    methodInvokders[mi] = r;
                }
            }

            return r;
        }

        /// <summary>
        /// Caches ProxyBuilder.GetInterfaceMethods per interface type, so repeated attaches of one
        /// interface do the reflection only once.
        /// </summary>
        private static MethodInfo[] GetMethods(Type type)
        {
            MethodInfo[] r;
            lock (taskMethodInvokders)
            {
                if (!methodsCache.TryGetValue(type, out r))
                {
                    r = ProxyBuilder.GetInterfaceMethods(type);
                    methodsCache[type] = r;
                }
            }

            return r;
        }

        public void AttachService(Type type, object instance, bool supportSynchronizeInvoke)
        {
            // Reset before anything can throw, so the cached collection is rebuilt even when this
            // attach fails part way.
            loadedInstances = false;
            var realType = instance.GetType();
            var ic = new LocalInterfaceCache(type.Name, realType, instance);
            foreach (var inf in GetMethods(type))
            {
                Type[]? requestRealTypes = null;
                Type? responseRealType = null;
                // Matched by name only; a null result, as for a method the class does not expose
                // publicly, skips both attribute checks below.
                var imp = realType.GetMethod(inf.Name);
                var parameters = inf.GetParameters();
                var requestTypes = new Type[parameters.Length];
                var args = new string[parameters.Length];
                for (var i = 0; i < parameters.Length; i++)
                {
                    requestTypes[i] = parameters[i].ParameterType;
                    args[i] = parameters[i].Name!;
                }

                if (requestTypes.Length > 0 && imp != null)
                {
                    var realParams = imp.GetParameters();
                    for (var i = 0; i < realParams.Length; i++)
                    {
                        // Implementation parameters are indexed against the interface parameters
                        // by position. An ArgumentType that differs from the declared type must
                        // implement it (interface) or derive from it (class), else the attach
                        // throws.
                        if (realParams[i].GetCustomAttributes(typeof(ArgumentTypeAttribute), false).FirstOrDefault() is ArgumentTypeAttribute argAttr && argAttr.RealType != requestTypes[i])
                        {
                            var intType = requestTypes[i];
                            if (intType.IsInterface)
                            {
                                if (!intType.IsAssignableFrom(argAttr.RealType))
                                    throw new NotSupportedException($"类型{realType}方法{inf.Name},参数{realParams[i].Name}定义了ArgumentType特征，其类型{argAttr.RealType}不是未实现自接口定义中参数类型{intType}");
                            }
                            else if (!argAttr.RealType.IsSubclassOf(intType))
                                throw new NotSupportedException($"类型{realType}方法{inf.Name},参数{realParams[i].Name}定义了ArgumentType特征，其类型{argAttr.RealType}不是继承自接口定义中参数类型{intType}");
                            // Allocated only when some parameter overrides its type, so it stays
                            // null otherwise and unannotated slots stay null.
                            if (requestRealTypes == null)
                                requestRealTypes = new Type[requestTypes.Length];
                            requestRealTypes[i] = argAttr.RealType;
                        }
                    }
                }

                var resultType = inf.ReturnType == typeof(void) ? null : inf.ReturnType;
                var isTask = true;
                // Anything that is not Task or derived from Task counts as synchronous, which is
                // allowed only when supportSynchronizeInvoke is set.
                if (resultType == null || (resultType != typeof(Task) && !resultType.IsSubclassOf(typeof(Task))))
                {
                    if (!supportSynchronizeInvoke)
                        throw new Exception($"接口方法必须返回Task");
                    isTask = false;
                }

                // Task<string> gives string, plain Task gives null; a synchronous int keeps int,
                // and void is already null.
                if (isTask)
                    resultType = resultType == typeof(Task) ? null : resultType!.GetGenericArguments()[0];
                else if (resultType == typeof(void))
                    resultType = null;

                var hasImpResultAttribute = false;
                if (resultType != null && imp != null)
                {
                    var attr = imp.ReturnParameter.GetCustomAttributes(typeof(ReturnTypeAttribute), false).FirstOrDefault() as ReturnTypeAttribute;
                    // Compared with the full interface return type, so an attribute of Task<Dog>
                    // on a Task<Animal> method is processed, while an identical type is ignored.
                    if (attr != null && attr.RealType != inf.ReturnType)
                    {
                        if (attr.RealType == typeof(Task))
                            throw new NotSupportedException($"类型{realType}方法{inf.Name}，返回值ReturnType特征类型{attr.RealType}与接口定义不一致.");

                        // A non-task attribute type is used as is; a task type contributes its
                        // first generic argument.
                        if (!attr.RealType.IsSubclassOf(typeof(Task)))
                            responseRealType = attr.RealType;
                        else
                            responseRealType = attr.RealType.GetGenericArguments()[0];//Task<TResult> 的特殊实现

                        // Example: interface Task<Animal>, attribute Task<Dog> with Dog deriving
                        // from Animal gives responseRealType Dog and no flag; an attribute type
                        // unrelated to Animal sets the flag.
                        if (responseRealType != resultType && !responseRealType.IsSubclassOf(resultType))
                        {
                            hasImpResultAttribute = true;
                        }
                        // An attribute of plain Animal on a Task<Animal> method resolves to the
                        // declared type, so no override is passed on.
                        if (responseRealType == resultType)
                            responseRealType = null;
                    }
                }

                // Without MethodAttribute both sizes default to SizeBasic4K and neither direction
                // is compressed.
                var methodAttr = inf.GetCustomAttributes(typeof(MethodAttribute), false).FirstOrDefault() as MethodAttribute;

                var requestSize = ContentSize.SizeBasic4K;
                var responseSize = ContentSize.SizeBasic4K;
                bool compressRequest = false, compressResponse = false;
                if (methodAttr != null)
                {
                    requestSize = methodAttr.RequestSize;
                    responseSize = methodAttr.ResponseSize;
                    compressRequest = methodAttr.CompressRequest;
                    compressResponse = methodAttr.CompressResponse;
                }

                var invoker = CreateMethodInvoker(inf);
                var methodCache = new LocalMethodCache(inf.Name, isTask, hasImpResultAttribute, args, requestTypes, resultType, invoker, requestSize, responseSize);
                methodCache.CompressRequest = compressRequest;
                methodCache.CompressResponse = compressResponse;
                methodCache.ApplyRealTypes(requestRealTypes, responseRealType);
                // Entries are keyed by method name alone.
                ic.Methods.Add(inf.Name, methodCache);
            }

            // Stored only after every method passed its checks, so a throw above leaves any
            // earlier registration under this name in place.
            instances[type.Name] = ic;
        }

        /// <summary>
        /// Looks up by typeof(T).Name; returns default when nothing is registered, and the cast
        /// throws when the stored instance is not a T.
        /// </summary>
        public T? GetService<T>()
        {
            string name = typeof(T).Name;
            if (instances.TryGetValue(name, out var realClazz))
            {
                return (T)realClazz.Instance;
            }
            return default;
        }



        /// <summary>
        /// Does nothing when either the interface or the method name is unknown.
        /// </summary>
        public void SetMethodReturnTypeUnload(string typeName, string methodName)
        {
            if (instances.TryGetValue(typeName, out var ic) && ic.Methods.TryGetValue(methodName, out var mc))
            {
                mc.SetReturnTypeUnload();
            }
        }
        /// <summary>
        /// Checks run in order: interface, method, then the JSON-only restriction, which can fail
        /// only when isJsonInvoke is false. That error still carries Interface and Method for the
        /// caller.
        /// </summary>
        public MethodCacheQueryResult GetMethodCache(string typeName, string methodName, bool isJsonInvoke)
        {
            if (!instances.TryGetValue(typeName, out var ic))
            {
                return new MethodCacheQueryResult { Error = MethodCacheQueryError.InterfaceNotFound };
            }

            if (!ic.Methods.TryGetValue(methodName, out var mc))
            {
                return new MethodCacheQueryResult { Error = MethodCacheQueryError.MethodNotFound };
            }

            if (!isJsonInvoke && mc.IsJsonInvokeOnly)
            {
                return new MethodCacheQueryResult
                {
                    Error = MethodCacheQueryError.MethodOnlyAllowJsonInvoke,
                    Interface = ic,
                    Method = mc
                };
            }

            return new MethodCacheQueryResult { Error = MethodCacheQueryError.Success, Interface = ic, Method = mc };
        }

        /// <summary>
        /// 执行Json方式调用,执行异常将通过InvokeJsonResponse.Error传递
        /// </summary>
        public Task<InvokeJsonResponse> InvokeJsonAsync(string typeName, string methodName, string json)
        {
            var r = GetMethodCache(typeName, methodName, true);
            if (r.Error != MethodCacheQueryError.Success)
            {
                // With isJsonInvoke true only InterfaceNotFound or MethodNotFound can reach here,
                // so everything else is reported as MethodNotFound.
                var s = r.Error == MethodCacheQueryError.InterfaceNotFound ? "找不到指定接口{0}" : "在接口{0}找不到指定的方法{1}";
                return Tasks.FromResult(new InvokeJsonResponse(new RpcException(r.Error == MethodCacheQueryError.InterfaceNotFound ? RpcError.InterfaceNotFound : RpcError.MethodNotFound, string.Format(s, typeName, methodName))));
            }

            var ic = r.Interface;
            var mc = r.Method;

            object?[]? args = null;
            mc.ParseParametersJson(json, out args);

            // The invoker runs synchronously, so an exception thrown before the task is returned
            // leaves this method instead of going into the response.
            var rj = mc.Invoker.Invoke(ic.Instance, args);
            if (rj == null)
                throw new NotSupportedException();
            var task = (Task)rj;
            // A null SourceReturnType means plain Task, so the response carries only success or
            // the task's exception.
            if (mc.SourceReturnType == null)
                return task.ContinueWith(t => t.IsFaulted ? new InvokeJsonResponse(t.Exception!) : new InvokeJsonResponse((string?)null));

            // Turns the Task<T> into Task<object> through the invoker built for T, so the
            // continuation can read Result without knowing T.
            var taskRet = GetInvokerByResultType(mc.SourceReturnType).Invoke(null!, new object[] { task }) as Task<object>;
            if (taskRet == null)
                throw new NotSupportedException();
            return taskRet.ContinueWith(t => t.IsFaulted ? new InvokeJsonResponse(t.Exception!) : new InvokeJsonResponse(JsonConvert.SerializeObject(t.Result, SerializerFactory.GetSerializerSettings())));
        }

        /// <summary>
        /// 执行Json方式调用,执行异常通过InvokeJsonResponse.Error传递
        /// </summary>
        public InvokeJsonResponse InvokeJson(string typeName, string methodName, string json)
        {
            var r = GetMethodCache(typeName, methodName, true);
            if (r.Error != MethodCacheQueryError.Success)
            {
                var s = r.Error == MethodCacheQueryError.InterfaceNotFound ? "找不到指定接口{0}" : "在接口{0}找不到指定的方法{1}";
                return new InvokeJsonResponse(new RpcException(r.Error == MethodCacheQueryError.InterfaceNotFound ? RpcError.InterfaceNotFound : RpcError.MethodNotFound, string.Format(s, typeName, methodName)));
            }

            var ic = r.Interface;
            var mc = r.Method;

            object?[]? args = null;
            // Parsing runs outside the try below, so malformed JSON throws to the caller instead
            // of being returned as an error.
            mc.ParseParametersJson(json, out args);

            try
            {
                var ret = mc.Invoker.Invoke(ic.Instance, args);

                // For methods with no result type the returned value is discarded and the response
                // carries null JSON.
                if (mc.SourceReturnType == null)
                    return new InvokeJsonResponse((string?)null);

                return new InvokeJsonResponse(JsonConvert.SerializeObject(ret, SerializerFactory.GetSerializerSettings()));
            }
            catch (Exception ex)
            {
                // Exceptions from both the call and the serialization end up in the response.
                return new InvokeJsonResponse(ex);
            }
        }

        /// <summary>
        /// 如果isAsync为false将在默认任务线程池执行这些方法
        /// </summary>
        public async Task<object?> InvokeAsync(IInvokeMessage msg, bool isAsync)
        {
            var mc = msg.MethodQuery.Method;
            var ic = msg.MethodQuery.Interface;

            if (!isAsync)
            {
                // Runs the call on the thread pool; a method without a result type yields null.
                return await Tasks.Run(() =>
                {
                    var ret = mc.Invoker.Invoke(ic.Instance, msg.Args);
                    if (mc.SourceReturnType == null)
                        return null;
                    return ret;
                });
            }

            // Runs on the caller's thread up to the method's first await.
            var rj = mc.Invoker.Invoke(ic.Instance, msg.Args);
            if (rj == null)
                throw new NotSupportedException();
            var task = (Task)rj;
            if (mc.SourceReturnType == null)
            {
                // Awaiting rethrows the task's exception to the caller.
                await task;
                return null;
            }

            var taskRet = GetInvokerByResultType(mc.SourceReturnType).Invoke(null!, new object[] { task }) as Task<object>;
            if (taskRet == null)
                throw new NotSupportedException();

            return (await taskRet)!;
        }


        /// <summary>
        /// Must stay public and static for the lookup in the static field to find it; it boxes the
        /// awaited T as object.
        /// </summary>
        public static async Task<object?> InvokeWithResult<T>(Task<T> task)
        {
            return await task;
        }

        /// <summary>
        /// Returns the cached array unless forceReload is set or an attach has happened since the
        /// last collection.
        /// </summary>
        public _RealInstance[]? GetRealInstances(bool forceReload, bool loadAllmethods)
        {
            if (forceReload || !loadedInstances)
            {
                List<_RealInstance>? r = null;
                foreach (var mi in instances.Values)
                {
                    // Caches whose Collect returns null are left out.
                    var t = mi.Collect(loadAllmethods);
                    if (t != null)
                    {
                        if (r == null)
                            r = new List<_RealInstance>();
                        r.Add(t);
                    }
                }

                // When nothing is collected, returns null without setting loadedInstances or
                // clearing types, so the next call collects again.
                if (r == null)
                    return null;

                types = r.ToArray();
                loadedInstances = true;
            }
            return types;
        }
    }
}
