// Stand-in for Microsoft.Maui.Controls.Application: the running app and its main page.
namespace Microsoft.Maui.Controls;

public class Application
{
    public static Application? Current { get; set; }

    public Page? MainPage { get; set; }
}
