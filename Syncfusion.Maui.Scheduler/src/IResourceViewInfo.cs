using System.Collections.Generic;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the interface that provides information about resource view in the scheduler.
    /// </summary>
    internal interface IResourceViewInfo : ISchedulerCommon
    {
        #region Properties

        /// <summary>
        /// Gets <see cref="SchedulerResourceView"/>.
        /// </summary>
        SchedulerResourceView? ResourceView { get; }

        /// <summary>
        /// Gets the resources in scheduler.
        /// </summary>
        List<SchedulerResource> SchedulerResources { get; }

        /// <summary>
        /// Gets the height of the timeline appointment.
        /// </summary>
        double TimelineAppointmentHeight { get; }

        /// <summary>
        /// Holds the resource height info while calculating the grid column height dynamically
        /// </summary>
        Dictionary<object, double>? ResourceHeightInfo { get; }

        /// <summary>
        /// Holds the resource appointments count info dictionary while calculating the grid column height dynamically
        /// </summary>
        Dictionary<object, int>? ResourceAppointmentsCountInfo { get; }
        #endregion

        #region Methods

        /// <summary>
        /// Updates the resource's scroll change on vertical scroll change in timeline view.
        /// </summary>
        /// <param name="verticalOffset">Contains the current vertical scroll offset.</param>
        /// <param name="isHeaderScrolled">If set to <c>true</c> [is header scrolled].</param>
        void UpdateResourceScrollChange(double verticalOffset, bool isHeaderScrolled);

        /// <summary>
        /// Update the resource layout while timeilne view.
        /// </summary>
        /// <param name="oldSchedulerView">Old scheduler view</param>
        void UpdateResourceLayout(SchedulerView oldSchedulerView);

        /// <summary>
        /// Updates the resource view settings changed.
        /// </summary>
        /// <param name="layoutChangeRequired">if set to <c>true</c> [layout change required].</param>
        /// <param name="timeSlotsChangeRequired">if set to <c>true</c> [time slots change required].</param>
        /// <param name="isCollectionChanged">If resource collection property changed</param>
        void UpdateResourceViewSettingsChanged(bool layoutChangeRequired = false, bool timeSlotsChangeRequired = false, bool isCollectionChanged = false);

        /// <summary>
        /// Update the resource height info dictionary
        /// </summary>
        /// <param name="resourceHeightInfo">Resource height info</param>
        /// <param name="resourceAppointmentsCountInfo">Resource appointment count info</param>
        /// <param name="isLayoutRequired">Required layout need to be updated or not.</param>
        void UpdateResourceHeightInfo(Dictionary<object, double> resourceHeightInfo, Dictionary<object, int> resourceAppointmentsCountInfo, bool isLayoutRequired);

        /// <summary>
        /// Updates the parent while expanding/collapsing the resource view row.
        /// </summary>
        /// <param name="schedulerResource">Scheduler resource.</param>
        void UpdateParent(SchedulerResource schedulerResource);

        #endregion
    }
}
