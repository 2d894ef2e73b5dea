using System.Windows.Input;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// The CLR properties of the scheduler's bindable properties that the other pieces do not wrap.
    /// </summary>
    public partial class SfScheduler
    {
        /// <summary>
        /// Gets or sets the look of the selected cell.
        /// </summary>
        public SchedulerCellSelectionView CellSelectionView
        {
            // The getter casts without checks, so the bindable property must only ever hold a
            // SchedulerCellSelectionView or null.
            get { return (SchedulerCellSelectionView)this.GetValue(CellSelectionViewProperty); }
            set { this.SetValue(CellSelectionViewProperty, value); }
        }

        /// <summary>
        /// Gets or sets the command run when the visible dates change, to load their appointments on demand.
        /// </summary>
        public ICommand? QueryAppointmentsCommand
        {
            // UpdateVisibleDates calls RaiseQueryAppointments on every update, not only when the
            // list of visible dates changes.
            get { return (ICommand?)this.GetValue(QueryAppointmentsCommandProperty); }
            set { this.SetValue(QueryAppointmentsCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the command run when the scheduler is tapped.
        /// </summary>
        public ICommand? TappedCommand
        {
            get { return (ICommand?)this.GetValue(TappedCommandProperty); }
            set { this.SetValue(TappedCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the command run when the scheduler is double tapped.
        /// </summary>
        public ICommand? DoubleTappedCommand
        {
            get { return (ICommand?)this.GetValue(DoubleTappedCommandProperty); }
            set { this.SetValue(DoubleTappedCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the command run when the scheduler is long pressed.
        /// </summary>
        public ICommand? LongPressedCommand
        {
            get { return (ICommand?)this.GetValue(LongPressedCommandProperty); }
            set { this.SetValue(LongPressedCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the command run when the selected date changes.
        /// </summary>
        public ICommand? SelectionChangedCommand
        {
            get { return (ICommand?)this.GetValue(SelectionChangedCommandProperty); }
            set { this.SetValue(SelectionChangedCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the command run when the visible dates or the view change.
        /// </summary>
        public ICommand? ViewChangedCommand
        {
            // The view-changed arguments built in UpdateVisibleDates carry a null OldVisibleDates
            // when no dates were visible before, so handlers must accept a null old range.
            get { return (ICommand?)this.GetValue(ViewChangedCommandProperty); }
            set { this.SetValue(ViewChangedCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the template of the busy indicator shown while appointments are loaded on demand.
        /// </summary>
        public DataTemplate? BusyIndicatorTemplate
        {
            get { return (DataTemplate?)this.GetValue(BusyIndicatorTemplateProperty); }
            set { this.SetValue(BusyIndicatorTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the resources of the scheduler and their look.
        /// </summary>
        public SchedulerResourceView ResourceView
        {
            get { return (SchedulerResourceView)this.GetValue(ResourceViewProperty); }
            set { this.SetValue(ResourceViewProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the reminders of the appointments raise <see cref="ReminderAlertOpening"/>.
        /// </summary>
        public bool EnableReminder
        {
            // The getter unboxes the stored value, so the property must always hold a bool. A null
            // stored value would throw instead of reading as false.
            get { return (bool)this.GetValue(EnableReminderProperty); }
            set { this.SetValue(EnableReminderProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether appointments can be dragged to another time.
        /// </summary>
        public bool AllowAppointmentDrag
        {
            // Same unboxing rule as EnableReminder: only a bool may be stored.
            get { return (bool)this.GetValue(AllowAppointmentDragProperty); }
            set { this.SetValue(AllowAppointmentDragProperty, value); }
        }

        /// <summary>
        /// Gets or sets the options of appointment drag and drop.
        /// </summary>
        public DragDropSettings DragDropSettings
        {
            // Handed to drag and drop code through IDragAndDropInfo.DragDropSettings.
            get { return (DragDropSettings)this.GetValue(DragDropSettingsProperty); }
            set { this.SetValue(DragDropSettingsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the colour of a hovered cell.
        /// </summary>
        internal Color SchedulerHoverColor
        {
            // The scheduler's parts read this through ISchedulerCommon.SchedulerHoverColor rather
            // than directly.
            get { return (Color)this.GetValue(SchedulerHoverColorProperty); }
            set { this.SetValue(SchedulerHoverColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text colour of the agenda view appointments.
        /// </summary>
        internal Color AgendaViewAppointmentTextColor
        {
            get { return (Color)this.GetValue(AgendaViewAppointmentTextColorProperty); }
            set { this.SetValue(AgendaViewAppointmentTextColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the colour of the more-appointments indicator of the month view.
        /// </summary>
        internal Color MoreAppointmentIndicatorColor
        {
            // The scheduler's parts read this through
            // ISchedulerViewInfo.MoreAppointmentIndicatorColor.
            get { return (Color)this.GetValue(MoreAppointmentIndicatorColorProperty); }
            set { this.SetValue(MoreAppointmentIndicatorColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether appointment changes wait until the update resumes.
        /// </summary>
        internal bool SuspendAppointmentUpdate
        {
            // Set outright by SuspendAppointmentViewUpdate and ResumeAppointmentViewUpdate.
            // Suspends do not nest, so a single resume ends any number of earlier suspends.
            get { return (bool)this.GetValue(SuspendAppointmentUpdateProperty); }
            set { this.SetValue(SuspendAppointmentUpdateProperty, value); }
        }
    }
}
