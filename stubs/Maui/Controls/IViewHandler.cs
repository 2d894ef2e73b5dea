// Stand-in for Microsoft.Maui.IViewHandler: what connects a view to its platform view. Headless no handler
// is ever made, so a view's Handler stays null.
namespace Microsoft.Maui;

public interface IViewHandler
{
    object? PlatformView { get; }

    void DisconnectHandler();
}
