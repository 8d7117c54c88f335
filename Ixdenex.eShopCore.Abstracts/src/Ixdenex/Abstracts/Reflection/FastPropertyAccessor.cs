using System.Collections.Concurrent;
using System.Reflection;

namespace Ixdenex.Abstracts.Reflection
{
    /// <summary>
    /// One getter per property, reused, so that sync entities are read without per-call
    /// reflection: the getter method's compiled invoker from FastMethodInvoker.
    /// </summary>
    public static class FastPropertyAccessor
    {
        private static readonly ConcurrentDictionary<PropertyInfo, IPropertyAccessor> cache = new ConcurrentDictionary<PropertyInfo, IPropertyAccessor>();

        public static IPropertyAccessor GetPropertyAccessor(PropertyInfo pi)
        {
            return cache.GetOrAdd(pi, p => new PropertyAccessor(p.GetGetMethod(true).GetInvoker()));
        }

        public interface IPropertyAccessor
        {
            object GetValue(object instance);
        }

        private class PropertyAccessor : IPropertyAccessor
        {
            private readonly FastMethodInvoker.IMethodInvoker getter;

            public PropertyAccessor(FastMethodInvoker.IMethodInvoker getter)
            {
                this.getter = getter;
            }

            public object GetValue(object instance) => getter.Invoke(instance);
        }
    }
}
