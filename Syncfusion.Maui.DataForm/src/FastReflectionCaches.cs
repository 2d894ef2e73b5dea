namespace Syncfusion.Maui.DataForm
{
    using System.Collections.Concurrent;
    using System.Reflection;

    /// <summary>
    /// Holds the caches of the reflection accessors the data form uses.
    /// </summary>
    internal static class FastReflectionCaches
    {
        /// <summary>
        /// Gets the cache of the property accessors.
        /// </summary>
        internal static IFastReflectionCache<PropertyInfo, IPropertyAccessor> PropertyAccessorCache { get; } = new PropertyAccessorCacheCore();

        /// <summary>
        /// Caches one accessor per property.
        /// </summary>
        private sealed class PropertyAccessorCacheCore : IFastReflectionCache<PropertyInfo, IPropertyAccessor>
        {
            /// <summary>
            /// The cache is static and shared by every data form, so a concurrent dictionary lets
            /// lookups from more than one thread run without a lock.
            /// </summary>
            private readonly ConcurrentDictionary<PropertyInfo, IPropertyAccessor> cache = new ConcurrentDictionary<PropertyInfo, IPropertyAccessor>();

            public IPropertyAccessor Get(PropertyInfo key)
            {
                // Under a race, GetOrAdd may build more than one accessor for the same property.
                // Only one is stored, every caller gets that one, and the extras are dropped.
                return this.cache.GetOrAdd(key, property => new PropertyAccessor(property));
            }

            public void ClearCache()
            {
                // Accessors handed out earlier stay usable after a clear; only later Get calls
                // build new ones.
                this.cache.Clear();
            }
        }

        /// <summary>
        /// Reads and writes one property; the instance is ignored for a static property.
        /// </summary>
        private sealed class PropertyAccessor : IPropertyAccessor
        {
            private readonly PropertyInfo property;

            internal PropertyAccessor(PropertyInfo property)
            {
                this.property = property;
            }

            public object GetValue(object instance)
            {
                // A static getter is called with a null target. If the property has no getter,
                // GetMethod is null, the instance is passed, and reflection throws. The ! only
                // silences the compiler, so a null property value is still returned.
                return this.property.GetValue(this.property.GetMethod?.IsStatic == true ? null : instance)!;
            }

            public void SetValue(object instance, object value)
            {
                // The same rule as in GetValue applies to the setter: a static setter gets a null
                // target.
                this.property.SetValue(this.property.SetMethod?.IsStatic == true ? null : instance, value);
            }
        }
    }
}
