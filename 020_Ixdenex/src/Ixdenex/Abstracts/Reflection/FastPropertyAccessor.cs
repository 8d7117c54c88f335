using System;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Reflection;

namespace Ixdenex.Abstracts.Reflection
{
    /// <summary>
    /// Compiles one getter delegate per property and reuses it, as FastMethodInvoker does for
    /// methods, so that sync entities are read without per-call reflection.
    /// </summary>
    public static class FastPropertyAccessor
    {
        private static readonly ConcurrentDictionary<PropertyInfo, IPropertyAccessor> cache = new ConcurrentDictionary<PropertyInfo, IPropertyAccessor>();

        public static IPropertyAccessor GetPropertyAccessor(PropertyInfo pi)
        {
            return cache.GetOrAdd(pi, p => new PropertyAccessor(p));
        }

        public interface IPropertyAccessor
        {
            object GetValue(object instance);
        }

        private class PropertyAccessor : IPropertyAccessor
        {
            private readonly Func<object, object> getter;

            public PropertyAccessor(PropertyInfo pi)
            {
                // (object o) => (object)((T)o).Property
                var instance = Expression.Parameter(typeof(object), "o");
                var body = Expression.Convert(Expression.Property(Expression.Convert(instance, pi.DeclaringType), pi), typeof(object));
                getter = Expression.Lambda<Func<object, object>>(body, instance).Compile();
            }

            public object GetValue(object instance) => getter(instance);
        }
    }
}
