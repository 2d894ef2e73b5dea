/*
 * Declares internal contracts for a keyed cache that can be cleared, an untyped method invoker,
 * and an untyped property getter and setter.
 */
namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// The in and out variance lets one cache be used with more derived key types or more general
    /// value types.
    /// </summary>
    internal interface IFastReflectionCache<in TKey, out TValue>
    {
        TValue Get(TKey key);
        void ClearCache();
    }

    internal interface IMethodInvoker
    {
        object Invoke(object instance, params object[] parameters);
    }

    internal interface IPropertyAccessor
    {
        object GetValue(object instance);
        void SetValue(object instance, object value);
    }
}
