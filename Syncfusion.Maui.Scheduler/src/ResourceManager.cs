using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// Makes the scheduler resources of <see cref="SchedulerResourceView.Resources"/>: the scheduler resources
/// themselves, or business objects through <see cref="SchedulerResourceView.Mapping"/>. It follows the
/// changes of the resource collection and of the business objects.
/// </summary>
internal class ResourceManager
{
    private readonly SfScheduler scheduler;
    /// <summary>
    /// The collection last wired is kept, so the next rebuild can unwire it.
    /// </summary>
    private INotifyCollectionChanged? resourceCollection;

    /// <summary>
    /// Initializes a new instance of the <see cref="ResourceManager"/> class and makes the resources.
    /// </summary>
    internal ResourceManager(SfScheduler scheduler)
    {
        this.scheduler = scheduler;
        this.CreateSchedulerResources();
    }

    /// <summary>
    /// Gets the scheduler resources.
    /// </summary>
    internal List<SchedulerResource> Resources { get; private set; } = new List<SchedulerResource>();

    /// <summary>
    /// Makes the scheduler resources of the resource view's resources again.
    /// </summary>
    internal void CreateSchedulerResources()
    {
        // Unwiring has to run before Resources is replaced, because it walks the old list to reach
        // the business objects.
        this.UnwireResourceEvents(this.resourceCollection);
        this.Resources = new List<SchedulerResource>();
        var resourceView = this.scheduler.ResourceView;
        // Without a resource view or resources the list stays empty and nothing is wired.
        if (resourceView?.Resources is not IEnumerable items)
        {
            return;
        }

        foreach (var item in items)
        {
            // Scheduler resources are used as they are. Other items need a mapping, and without
            // one they are skipped.
            var resource = item as SchedulerResource ?? this.CreateResource(item, resourceView.Mapping);
            if (resource == null)
            {
                continue;
            }

            ((IResourceViewInfo)this.scheduler).UpdateParent(resource);
            this.Resources.Add(resource);
            if (resource.DataItem is INotifyPropertyChanged dataItem)
            {
                dataItem.PropertyChanged += this.OnResourcePropertyChanged;
            }
        }

        // Only an observable collection is followed. Changes to any other collection need
        // CreateSchedulerResources again.
        this.resourceCollection = resourceView.Resources as INotifyCollectionChanged;
        if (this.resourceCollection != null)
        {
            this.resourceCollection.CollectionChanged += this.OnResourcesCollectionChanged;
        }
    }

    /// <summary>
    /// Stops listening to the resource collection and its business objects.
    /// </summary>
    internal void UnwireResourceEvents(object? resources)
    {
        if (resources is INotifyCollectionChanged collection)
        {
            collection.CollectionChanged -= this.OnResourcesCollectionChanged;
        }

        foreach (var dataItem in this.Resources.Select(resource => resource.DataItem).OfType<INotifyPropertyChanged>())
        {
            dataItem.PropertyChanged -= this.OnResourcePropertyChanged;
        }
    }

    /// <summary>
    /// Makes the scheduler resource of a business object through the mapping.
    /// </summary>
    private SchedulerResource? CreateResource(object item, SchedulerResourceMapping? mapping)
    {
        if (mapping == null)
        {
            return null;
        }

        var resource = new SchedulerResource() { DataItem = item };
        this.UpdateResource(resource, item, mapping);
        return resource;
    }

    /// <summary>
    /// Takes the mapped values of a business object into its scheduler resource.
    /// </summary>
    private void UpdateResource(SchedulerResource resource, object item, SchedulerResourceMapping mapping)
    {
        var type = item.GetType();
        // An unmapped property, a missing one or a null value keeps the resource's own value.
        if (GetValue(type, item, mapping.Id) is object id)
        {
            resource.Id = id;
        }

        if (GetValue(type, item, mapping.Name) is object name)
        {
            resource.Name = name.ToString() ?? string.Empty;
        }

        if (GetBrush(GetValue(type, item, mapping.Background)) is Brush background)
        {
            resource.Background = background;
        }

        if (GetBrush(GetValue(type, item, mapping.Foreground)) is Brush foreground)
        {
            resource.Foreground = foreground;
        }
    }

    private static object? GetValue(Type type, object item, string propertyName)
    {
        return string.IsNullOrEmpty(propertyName) ? null : type.GetProperty(propertyName)?.GetValue(item);
    }

    private static Brush? GetBrush(object? value)
    {
        // A brush, a color or a hex string such as "#FF0000" is accepted. Anything else gives null
        // and keeps the resource's brush.
        return value switch
        {
            Brush brush => brush,
            Color color => new SolidColorBrush(color),
            string text when !string.IsNullOrEmpty(text) => new SolidColorBrush(Color.FromArgb(text)),
            _ => null,
        };
    }

    private void OnResourcesCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Any collection change rebuilds the whole list and rewires every item.
        this.CreateSchedulerResources();
        ((IResourceViewInfo)this.scheduler).UpdateResourceViewSettingsChanged(true, true, true);
    }

    private void OnResourcePropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // A property change updates its resource in place, without a rebuild.
        var resource = this.Resources.FirstOrDefault(res => res.DataItem == sender);
        var mapping = this.scheduler.ResourceView?.Mapping;
        if (resource == null || sender == null || mapping == null)
        {
            return;
        }

        this.UpdateResource(resource, sender, mapping);
        ((IResourceViewInfo)this.scheduler).UpdateResourceViewSettingsChanged();
    }
}
