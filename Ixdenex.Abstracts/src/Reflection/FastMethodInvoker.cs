/*
 * Calls a MethodInfo through a compiled delegate instead of reflection's Invoke. GetInvoker builds
 * one MethodInvoker per method and caches it in a shared dictionary, and FastInvoke runs it. The
 * delegate takes the target as object and the arguments as an object array, casting each one to
 * its declared type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Linq.Expressions;

namespace Ixdenex.Abstracts.Reflection
{
    public static class FastMethodInvoker
    {
        private static Dictionary<MethodInfo, IMethodInvoker> cache = new Dictionary<MethodInfo, IMethodInvoker>();


        public static object FastInvoke(this MethodInfo mi, object target, params object[] parameters)
        {
            return mi.GetInvoker().Invoke(target, parameters);
        }

        public static IMethodInvoker GetInvoker(this MethodInfo mi)
        {
            IMethodInvoker invoker;
            bool found;
            // Every dictionary access is under lock because Dictionary is not safe for concurrent
            // use. The lookup is repeated inside the second lock so that two threads missing at
            // the same time add only one invoker, and Add never sees a duplicate key.
            lock (cache)
            {
                found = cache.TryGetValue(mi, out invoker);
            }
            if (!found)
            {
                lock (cache)
                {
                    if (!cache.TryGetValue(mi, out invoker))
                    {
                        invoker = new MethodInvoker(mi);
                        cache.Add(mi, invoker);
                    }
                }
            }
            return invoker;
        }



        public interface IMethodInvoker
        {
            object Invoke(object instance, params object[] parameters);
        }

        internal class MethodInvoker : IMethodInvoker
        {
            public MethodInfo MethodInfo { get; private set; }
            private Func<object, object[], object> m_invoker;

            public MethodInvoker(MethodInfo methodInfo)
            {
                MethodInfo = methodInfo;
                m_invoker = CreateInvokeDelegate(methodInfo);
            }

            public object Invoke(object instance, params object[] parameters)
            {
                return m_invoker?.Invoke(instance, parameters);
            }

            /// <summary>
            /// Builds (instance, parameters) =&gt;
            /// (object)((ReflectedType)instance).Method((P0)parameters[0], ...). The call throws if
            /// the array is shorter than the parameter list, an argument has the wrong type, or a
            /// value-type parameter gets null. A null ReflectedType throws NotSupportedException;
            /// for static methods the instance is ignored.
            /// </summary>
            private static Func<object, object[], object> CreateInvokeDelegate(MethodInfo methodInfo)
            {
                ParameterExpression instanceParameter = Expression.Parameter(typeof(object), "instance");
                ParameterExpression parametersParameter = Expression.Parameter(typeof(object[]), "parameters");

                var parameterExpressions = new List<Expression>();

                ParameterInfo[] paramInfos = methodInfo.GetParameters();

                for (int i = 0; i < paramInfos.Length; i++)
                {
                    var arrayItem = Expression.ArrayIndex(parametersParameter, Expression.Constant(i));

                    //得到参数的类型
                    var converted = Expression.Convert(arrayItem, paramInfos[i].ParameterType);
                    parameterExpressions.Add(converted);
                }

                var instanceCast = Expression.Convert(instanceParameter, methodInfo.ReflectedType ?? throw new NotSupportedException());

                //调用此方法，传递参数
                var call = Expression.Call(methodInfo.IsStatic ? null : instanceCast, methodInfo, parameterExpressions);

                // Void methods compile to an Action that is wrapped so callers get null. Other
                // results are converted to object, which boxes value types.
                if (call.Type == typeof(void))
                {
                    var voidLambda = Expression.Lambda<Action<object, object[]>>(call, instanceParameter, parametersParameter);
                    Action<object, object[]> execute = voidLambda.Compile();
                    return (instance, parameters) =>
                    {
                        execute(instance, parameters);
                        return null;
                    };
                }
                else
                {
                    var castMethodCall = Expression.Convert(call, typeof(object));
                    var lambda = Expression.Lambda<Func<object, object[], object>>(castMethodCall, instanceParameter, parametersParameter);
                    return lambda.Compile();
                }
            }
        }
    }
}
