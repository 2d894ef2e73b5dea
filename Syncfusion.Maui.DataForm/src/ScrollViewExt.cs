namespace Syncfusion.Maui.DataForm
{
    using Microsoft.Maui.Controls;

    /// <summary>
    /// Represents the scroll view of the <see cref="SfDataForm"/>, which holds its <see cref="DataFormLayout"/>.
    /// </summary>
    internal class ScrollViewExt : ScrollView
    {
    }
}
