namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// Represents a provider of name based object sources.
    /// </summary>
    public interface IDataFormSourceProvider
    {
        /// <summary>
        /// Gets an object source of the specified name.
        /// </summary>
        /// <param name="sourceName">
        /// The name of the source to retrieve. This name is used to identify the desired data source.
        /// </param>
        /// <returns>
        /// Returns a collection of the specified source name.
        /// </returns>
        object GetSource(string sourceName);
    }
}
