namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The resource rules of the scheduler's views.
/// </summary>
internal static class ResourceViewHelper
{
    /// <summary>
    /// Checks whether the scheduler shows resources: it has resources and shows a timeline view (one row per resource).
    /// </summary>
    internal static bool CanShowResourceView(SfScheduler scheduler)
    {
        var resources = ((IResourceViewInfo)scheduler).SchedulerResources;
        // Non-timeline views show no resources, even when resources exist.
        return resources != null && resources.Count > 0 && SchedulerViewHelper.IsTimelineView(scheduler.View);
    }

    /// <summary>
    /// Gets the index of the resource with the id, -1 when there is none.
    /// </summary>
    internal static int GetResourceIndex(List<SchedulerResource>? resources, object id)
    {
        // Resources without an Id never match. Equals compares boxed values by value, so an id of
        // 1 matches a resource whose Id is the int 1.
        return resources == null ? -1 : resources.FindIndex(resource => resource.Id != null && resource.Id.Equals(id));
    }
}
