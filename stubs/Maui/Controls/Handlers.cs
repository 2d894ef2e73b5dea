// Stand-in for MAUI's handlers (Microsoft.Maui.IElementHandler/IViewHandler): the platform part of an element.
// Headless the element shown in a window gets a handler with no platform view when it reaches the window,
// which calls OnHandlerChanged as MAUI does when the platform part is made; DisconnectHandler takes it off.
namespace Microsoft.Maui
{
    public interface IElementHandler
    {
        object? PlatformView { get; }

        void DisconnectHandler();
    }

    public interface IViewHandler : IElementHandler
    {
    }

    /// <summary>The handler a shown element gets headless: no platform view.</summary>
    public sealed class ElementHandler(Microsoft.Maui.Controls.Element element) : IViewHandler
    {
        /// <summary>
        /// Always null in this stub, unlike a MAUI handler, which gives its platform view.
        /// </summary>
        public object? PlatformView => null;

        public void DisconnectHandler()
        {
            if (element.Handler == this)
            {
                element.Handler = null;
            }
        }
    }
}

namespace Microsoft.Maui.Platform
{
    /// <summary>Marks the namespace of MAUI's platform helpers (none are called headless).</summary>
    internal static class PlatformNamespace
    {
    }
}
