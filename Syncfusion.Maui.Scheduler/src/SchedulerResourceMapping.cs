namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the SchedulerResourceMapping class that allows you to map properties of the resource data type (such as ID, name, background, and foreground) to resource-related properties in the scheduler.
    /// </summary>
    public class SchedulerResourceMapping
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SchedulerResourceMapping"/> class.
        /// </summary>
        public SchedulerResourceMapping()
        {
            // All four names start as empty strings, not null. Each one names a property on the
            // items in the resource source whose value feeds the resource's Id, Name, Background
            // or Foreground.
            this.Id = string.Empty;
            this.Name = string.Empty;
            this.Background = string.Empty;
            this.Foreground = string.Empty;
        }

        /// <summary>
        /// Gets or sets the string value that defines the property name in the binding source that corresponds to a specific property in the resource.
        /// </summary>
        /// <value> It accept and return <see cref="string"/> value.</value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the string value that defines the property name in the binding source that corresponds to a specific property in the resource.
        /// </summary>
        /// <value> It accept and return <see cref="string"/> value.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the string value that defines the property name in the binding source that corresponds to a specific property in the resource.
        /// </summary>
        /// <value> It accept and return <see cref="string"/> value.</value>
        public string Background { get; set; }

        /// <summary>
        /// Gets or sets the string value that defines the property name in the binding source that corresponds to a specific property in the resource.
        /// </summary>
        /// <value> It accept and return <see cref="string"/> value.</value>
        public string Foreground { get; set; }
    }
}
