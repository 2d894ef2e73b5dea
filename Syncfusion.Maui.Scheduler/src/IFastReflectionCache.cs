namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Variance lets a cache taking base-type keys serve derived keys and base-typed values.
    /// </summary>
    internal interface IFastReflectionCache<in TKey, out TValue>
    {
        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="key">Key which will be used to get the value. </param>
        /// <returns>value.</returns>
        TValue Get(TKey key);
    }
}
