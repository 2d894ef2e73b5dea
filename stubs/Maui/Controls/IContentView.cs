// Stand-in for Microsoft.Maui.IContentView: a view that presents one content view and measures and arranges
// it itself (the scheduler hands its layout pass to its root layout through it).
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui;

public interface IContentView : IView, IPadding
{
    object? Content { get; }

    IView? PresentedContent { get; }

    Size CrossPlatformMeasure(double widthConstraint, double heightConstraint);

    Size CrossPlatformArrange(Rect bounds);
}
