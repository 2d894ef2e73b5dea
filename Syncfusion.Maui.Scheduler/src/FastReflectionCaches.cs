using System.Collections.Concurrent;
using System.Reflection;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// Caches of reflection accessors, so that each mapped property is looked up once.
/// </summary>
internal static class FastReflectionCaches
{
    /// <summary>
    /// Gets the cache of property accessors.
    /// </summary>
    internal static IFastReflectionCache<PropertyInfo, IPropertyAccessor> PropertyAccessorCache { get; } = new PropertyAccessorCacheImpl();

    /// <summary>
    /// The property accessors by property.
    /// </summary>
    private sealed class PropertyAccessorCacheImpl : IFastReflectionCache<PropertyInfo, IPropertyAccessor>
    {
        private readonly ConcurrentDictionary<PropertyInfo, IPropertyAccessor> accessors = new ConcurrentDictionary<PropertyInfo, IPropertyAccessor>();

        public IPropertyAccessor Get(PropertyInfo key)
        {
            // On concurrent first calls, the factory may run more than once. Only one accessor is
            // stored, though, and every caller gets that one.
            return this.accessors.GetOrAdd(key, property => new PropertyAccessor(property));
        }
    }

    /// <summary>
    /// Gets and sets one property of an object.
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
            // A write-only property reads as null instead of throwing.
            return this.property.CanRead ? this.property.GetValue(instance)! : null!;
        }

        public void SetValue(object instance, object value)
        {
            // Setting a read-only property does nothing, and no error is raised.
            if (this.property.CanWrite)
            {
                this.property.SetValue(instance, value);
            }
        }
    }
}
