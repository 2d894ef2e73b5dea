namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Arguments pass inline through params; callers cast the object result back.
    /// </summary>
    internal interface IMethodInvoker
    {
        /// <summary>
        /// Invokes the method.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <param name="parameters">The parameters.</param>
        object Invoke(object instance, params object[] parameters);
    }
}
