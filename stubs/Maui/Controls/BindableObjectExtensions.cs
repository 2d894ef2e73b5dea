// Stand-in for Microsoft.Maui.Controls.BindableObjectExtensions: binding by path and theme values from code.
namespace Microsoft.Maui.Controls;

public static class BindableObjectExtensions
{
    public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path,
        BindingMode mode = BindingMode.Default, IValueConverter? converter = null, string? stringFormat = null) =>
        self.SetBinding(targetProperty, new Binding(path, mode, converter, stringFormat: stringFormat));

    public static void SetAppTheme<T>(this BindableObject self, BindableProperty targetProperty, T light, T dark) =>
        self.SetBinding(targetProperty, new AppThemeBinding { Light = light, Dark = dark });
}
