namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The resource header of the timeline views: one row per scheduler resource (its layout is part 2's work).
/// </summary>
internal class ResourceHeaderLayout : ContentView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ResourceHeaderLayout"/> class.
    /// </summary>
    internal ResourceHeaderLayout(IResourceViewInfo resourceViewInfo)
    {
        // The header keeps no copy of the resources; it reads them through this object.
        this.ResourceViewInfo = resourceViewInfo;
    }

    /// <summary>
    /// Gets the resources the header shows.
    /// </summary>
    internal IResourceViewInfo ResourceViewInfo { get; }
}
