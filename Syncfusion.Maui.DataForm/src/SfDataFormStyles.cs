namespace Syncfusion.Maui.DataForm
{
    using Microsoft.Maui.Controls;

    /// <summary>
    /// Represents the theme resources of the <see cref="SfDataForm"/>. It holds no keys: the form and its items
    /// take their default colors where a theme key is missing.
    /// </summary>
    internal class SfDataFormStyles : ResourceDictionary
    {
    }
}
