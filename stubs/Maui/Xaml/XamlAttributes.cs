// Stand-in for the attributes of Microsoft.Maui.Controls.Xaml that code-behind files carry.
namespace Microsoft.Maui.Controls.Xaml;

[Flags]
public enum XamlCompilationOptions
{
    Skip = 1,
    Compile = 2
}

[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
public sealed class XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) : Attribute
{
    public XamlCompilationOptions XamlCompilationOptions { get; set; } = xamlCompilationOptions;
}

/// <summary>
/// Unlike MAUI's, lacks CallerFilePath, so an omitted path stays unfilled.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class XamlFilePathAttribute(string filePath = "") : Attribute
{
    public string FilePath { get; } = filePath;
}
