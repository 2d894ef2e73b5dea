using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.Maui.Controls.Shapes;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Calendar;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// A control that organizes the appointments based on each hour and its duration. In addition to calendar system, appointments such as Gregorian and Hijri the scheduler control also accommodates different time zones. 
    /// </summary>
    /// <remarks>
    /// <para>
    /// The Syncfusion Scheduler enables users to organize their appointments effectively and schedule them by hour, based on the duration. In addition to the standard Gregorian calendar system, appointments can also be set in other calendar systems such as Hijri, Umm Alqura, and Persian. Moreover, the Scheduler control accommodates different time zones for event scheduling.
    /// The .NET MAUI Scheduler control provides appointment recurrence patterns, which enable users to create appointments that occur at regular intervals. These patterns allow users to schedule appointments on a daily, weekly, monthly, or yearly basis. By using recurring appointments, users can manage their schedule more efficiently and consistently.
    /// </para>
    /// <para>
    /// The .NET MAUI Scheduler control provides options to customize its UI, including appointment colors and background colors, to match the desired UI. Users can also change the first day of the week and hide or show non-working days.
    /// </para>
    /// <para>
    /// The .NET MAUI Scheduler control is feature-rich, allowing users to manage their appointments with ease. Users can view appointments in either the Timeline or month, which includes the agenda along with it. They can also switch between different time slots for appointments by using the navigation buttons. The Scheduler control displays a dialog from which users can set the time range and recurrence options when scheduling appointments. Additionally, users can modify the duration of their appointments directly on the Scheduler by dragging the sides of the appointment until it reaches the desired duration.
    /// The control also provides the ability to reschedule appointments between different days or time slots. Moreover, the Scheduler allows users to view the dates before the current date without restriction.
    /// </para>
    /// </remarks>
    /// <example>
    /// <para>
    /// Here, the <see cref="SfScheduler"/> UI will be defined as following.
    /// </para>
    /// <code lang="XAML">
    /// <![CDATA[
    /// <scheduler:SfScheduler />
    /// ]]>
    /// </code>
    ///  <para>
    /// Here, the <see cref="SfScheduler"/> UI will be defined as following.
    /// </para>
    /// <code lang="C#">
    /// <![CDATA[
    /// SfScheduler scheduler = new SfScheduler();
    /// ]]>
    /// </code>
    /// </example>
    /// <seealso cref="SchedulerView"/>
    public partial class SfScheduler : View, IScheduler
    {
        /// <summary>
        /// Call this method when user changed the appointment resource collection.
        /// </summary>
        private void UnWireApponitmentResourceIdsChangedEvent(object item)
        {
            // A plain SchedulerAppointment is tracked by itself when no mapping is set. Otherwise
            // the item is a custom data object, and its resource list is reached through the
            // mapped property name.
            if (item is SchedulerAppointment app && AppointmentMapping == null && app.ResourceIds != null)
            {
                // If syncfusion scheduler appointment is used.
                this.appResourceCollection.Remove(app);
                // After this, changes to this ResourceIds list no longer reach
                // OnAppointmentResourceIDCollectionChanged.
                app.ResourceIds.CollectionChanged -= this.OnAppointmentResourceIDCollectionChanged;
            }
            else
            {
                // if customappointment is used
                if (this.AppointmentMapping != null && this.appointments != null)
                {
                    // The generated appointment that wraps this data item loses its resource ids
                    // along with the tracking.
                    var schedulerAppointment = this.appointments.FirstOrDefault(x => x.DataItem == item);
                    schedulerAppointment?.ResourceIds?.Clear();

                    ObservableCollection<object> resourceColl = null;
                    if (!string.IsNullOrEmpty(this.AppointmentMapping.ResourceIds))
                    {
                        var propInfo = item.GetType().GetProperty(this.AppointmentMapping.ResourceIds);
                        if (propInfo != null)
                        {
                            // Only a mapped property typed as ObservableCollection<object> is
                            // tracked. Any other type leaves resourceColl null, and nothing is
                            // removed or unhooked.
                            resourceColl = propInfo.GetValue(item) as ObservableCollection<object>;
                        }
                    }

                    if (resourceColl != null)
                    {
                        this.appResourceCollection.Remove(item);
                        resourceColl.CollectionChanged -= this.OnAppointmentResourceIDCollectionChanged;
                    }
                }
            }
        }
        /// <summary>
        /// Call this method when user changed the items from the appointmentCollection.
        /// </summary>
        private void OnAppointmentResourceIDCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            var resourceColl = sender as ObservableCollection<object>;

            // One handler serves every tracked resource collection, so the owning item is found by
            // reference to the sender in appResourceCollection. If nothing matches, Key is the
            // default value, the lookups below yield null and the method returns.
            var editedAppointment = this.appResourceCollection.FirstOrDefault(x => x.Value == resourceColl).Key;

            SchedulerAppointment? appointment = null;

            if (editedAppointment is SchedulerAppointment)
            {
                appointment = editedAppointment as SchedulerAppointment;
            }
            else
            {
                // For custom data objects, the change is copied onto the SchedulerAppointment
                // generated from that object.
                appointment = this.appointments?.FirstOrDefault(app => app.DataItem == editedAppointment);
            }

            if (appointment?.ResourceIds == null)
            {
                return;
            }

            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems != null)
                {
                    foreach (var item in e.NewItems)
                    {
                        // The Contains check keeps each resource id at most once in the
                        // appointment's list.
                        if (!appointment.ResourceIds.Contains(item))
                        {
                            appointment.ResourceIds.Add(item);
                        }
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                if (e.OldItems != null && e.OldItems[0] != null)
                {
                    var item = e.OldItems[0];
                    if (item != null && appointment.ResourceIds.Contains(item))
                    {
                        appointment.ResourceIds.Remove(item);
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                if (e.NewItems != null && e.NewItems[0] != null)
                {
                    var item = e.NewItems[0];
                    if (item != null && !appointment.ResourceIds.Contains(item))
                    {
                        // The new id goes to the same index it had in the source list, so both
                        // lists must keep the same order for the right id to be replaced.
                        appointment.ResourceIds[e.OldStartingIndex] = item;
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                if (appointment.ResourceIds != null)
                {
                    if (appointment.ResourceIds.Count > 0)
                    {
                        appointment.ResourceIds.Clear();
                    }

                    if (appointment.ResourceIds != null && appointment.ResourceIds.Count > 0)
                    {
                        appointment.ResourceIds.Clear();
                    }
                }
            }

            // Resource changes are pushed to the view only when CanShowResourceView allows a
            // resource view.
            if (ResourceViewHelper.CanShowResourceView(this))
            {
                if (!string.IsNullOrEmpty(appointment.RecurrenceRule))
                {
                    // A recurring appointment triggers a full rebuild of the visible appointments
                    // only when at least one occurrence falls between the first and last visible
                    // date.
                    var occurrenceDates = SchedulerRecurrenceManager.GetDateTimeOccurrences(appointment.RecurrenceRule, appointment.ActualStartTime, visibleDates.FirstOrDefault(), visibleDates.LastOrDefault(), null, this.FirstDayOfWeek);
                    if (occurrenceDates != null && occurrenceDates.Count() > 0)
                    {
                        ((IScheduler)this).UpdateVisibleAppointment();
                    }
                }
                else if (AppointmentHelper.IsAppointmentWithinVisibleDates(appointment, visibleDates.FirstOrDefault(), visibleDates.Last().AddHours(23).AddMinutes(59).AddSeconds(59)))
                {
                    // The visible range ends at 23:59:59 of the last visible date, so appointments
                    // on that day count. For example, a last date of 12 May gives a bound of 12
                    // May 23:59:59.
                    this.customScrollLayout?.UpdateVisibleAppointment(this.visibleAppointments);
                }
            }
        }
        /// <summary>
        /// Call this method if the <paramref name="item"/> recurrence is not <see cref="SchedulerAppointmentType.RecurrenceException"/> type.
        /// </summary>
        private void ResetRRuleForRecurrenceExceptionAppointment(SchedulerAppointment item)
        {
            // DataItem is null only for appointments that were not built from a custom object.
            // These are edited directly, while custom ones are edited through their mapped
            // properties.
            var app = item.DataItem == null ? item : null;
            // A direct appointment carrying both a RecurrenceId and a RecurrenceRule has its rule
            // cleared, so an exception occurrence does not hold a rule of its own.
            if (AppointmentMapping == null && app != null && app.RecurrenceId != null && !string.IsNullOrEmpty(app.RecurrenceRule))
            {
                app.RecurrenceRule = String.Empty;
            }
            else if (AppointmentMapping != null && app == null)
            {
                var currentAppointmentItem = item.DataItem;
                object? occurrenceId = null;
                if (!string.IsNullOrEmpty(AppointmentMapping.RecurrenceId))
                {
                    occurrenceId = currentAppointmentItem?.GetType().GetProperty(AppointmentMapping.RecurrenceId)?.GetValue(currentAppointmentItem);
                }

                var occurrenceRule = string.Empty;
                if (!string.IsNullOrEmpty(AppointmentMapping.RecurrenceRule))
                {
                    occurrenceRule = currentAppointmentItem?.GetType().GetProperty(AppointmentMapping.RecurrenceRule)?.GetValue(currentAppointmentItem) as string;
                }

                // This is the same rule for custom objects: the mapped rule is emptied only when
                // both the mapped id and the mapped rule have values.
                if (occurrenceId != null && !string.IsNullOrEmpty(occurrenceRule))
                {
                    // GetRuntimeProperty returns null when the type has no such property, and the
                    // null-conditional then skips the write.
                    currentAppointmentItem?.GetType().GetRuntimeProperty(AppointmentMapping.RecurrenceRule)?.SetValue(currentAppointmentItem, string.Empty);
                }
            }
        }

        /// <summary>
        /// Updates the appointment mapping values to property accessor information.
        /// </summary>
        /// <param name="obj">The appointments source items</param>
        private void UpdatePropertyAccessorInfo(object obj, SchedulerAppointmentMapping appointmentMapping)
        {
            if (obj == null || appointmentMapping == null)
            {
                return;
            }

            // Accessors are built from the runtime type of this one item, so every later item in
            // the source is read with accessors made for that type.
            this.UpdatePropertyInfoCache(obj.GetType(), appointmentMapping);
        }

        /// <summary>
        /// Updates <see cref="PropertyInfoCache"/> with of custom and default appointment type info. 
        /// </summary>
        private void UpdatePropertyInfoCache(Type customobjectType, SchedulerAppointmentMapping appointmentMapping)
        {
            // Each mapping property is paired with the SchedulerAppointment property of the same
            // name.
            var resultList = typeof(SchedulerAppointment).GetProperties().ToList();

            var mappingPropertyInfoArr = typeof(SchedulerAppointmentMapping).GetProperties();
            foreach (var sourceProperty in mappingPropertyInfoArr)
            {
                var customPropertyValue = sourceProperty.GetValue(appointmentMapping) as string;
                // Mapping properties left null are not mapped and get no cache entry.
                if (customPropertyValue == null)
                {
                    continue;
                }

                // A mapping that names a property the custom type lacks is skipped without error.
                var customObjectPropInfo = customobjectType.GetProperty(customPropertyValue);

                if (customObjectPropInfo == null)
                {
                    continue;
                }

                var objectAccessor = FastReflectionCaches.PropertyAccessorCache.Get(customObjectPropInfo);

                var appointmentPropInfo = resultList.FirstOrDefault(x => x.Name == sourceProperty.Name);
                // For the TextColorMapping, we have mapped the TextColorMapping Property in SchedulerAppointmentmapping but here, we assigned the PropertyInfo as "TextColor".
                if (sourceProperty.Name == "TextColorMapping")
                {
                    // TextColorMapping is the one mapping whose name differs from its appointment
                    // property, so it is paired with TextColor here.
                    appointmentPropInfo = resultList.FirstOrDefault(x => x.Name == "TextColor");
                }

                if (appointmentPropInfo != null)
                {
                    var appAccessor = FastReflectionCaches.PropertyAccessorCache.Get(appointmentPropInfo);
                    // The cache key is the mapping property name, such as "ResourceIds" or
                    // "Reminders", which CreateAppointment and GetValue look up.
                    this.PropertyInfoCache?.Add(sourceProperty.Name, new AppointmentPropertyInfo(appAccessor, objectAccessor));
                }
            }
        }

        /// <summary>
        /// Create <see cref="SchedulerAppointment"/> from <paramref name="appointmentObject"/> with specified mapping values.
        /// </summary>
        private SchedulerAppointment CreateAppointment(object appointmentObject)
        {
            var schedulerTimeZone = this.TimeZone;
            SchedulerAppointment appointment = new SchedulerAppointment();

            // Without a cache, the appointment comes back with default values and no DataItem.
            if (PropertyInfoCache == null)
            {
                return appointment;
            }

            foreach (var info in PropertyInfoCache)
            {
                // While creating, Mapping value will be assigned
                if (info.Value.ObjectInfo == null || info.Value.AppointmentInfo == null)
                {
                    continue;
                }

                var appointmentObjectPropValue = info.Value.ObjectInfo.GetValue(appointmentObject);
                if (appointmentObjectPropValue != null)
                {
                    // Reminders are not copied as a value; the reminder manager builds them from
                    // the source list onto the appointment.
                    if (info.Key == "Reminders")
                    {
                        this.ReminderManager?.GenerateReminders((IList)appointmentObjectPropValue, appointment);
                        continue;
                    }

                    if (info.Key == "ResourceIds")
                    {
                        // ResourceIds are copied into a new ObservableCollection, so adding to or
                        // removing from the source list does not change this appointment's list
                        // directly.
                        var collection = ((IEnumerable)appointmentObjectPropValue).Cast<object>().ToList();
                        info.Value.AppointmentInfo.SetValue(appointment, new ObservableCollection<object>(collection));
                        continue;
                    }

                    info.Value.AppointmentInfo.SetValue(appointment, appointmentObjectPropValue);
                }

                // When the source item has no id, the appointment's own Id is written back to it,
                // so the source item and the appointment share one id.
                if (info.Key == "Id" && appointmentObjectPropValue == null)
                {
                    var sourceId = info.Value.AppointmentInfo.GetValue(appointment);
                    info.Value.ObjectInfo?.SetValue(appointmentObject, sourceId);
                }
            }

            // Missing times are filled in before the conversion below, which would otherwise run
            // on DateTime.MinValue.
            UpdateInvalidStartAndEndTime(appointment);

            // All-day appointments keep their wall-clock times. Only timed appointments are
            // shifted from their own time zones into the scheduler's TimeZone.
            appointment.ActualStartTime = !appointment.IsAllDay ? AppointmentHelper.ConvertTimeToAppointmentTimeZone(appointment.StartTime, appointment.StartTimeZone, schedulerTimeZone) : appointment.StartTime;
            appointment.ActualEndTime = !appointment.IsAllDay ? AppointmentHelper.ConvertTimeToAppointmentTimeZone(appointment.EndTime, appointment.EndTimeZone, schedulerTimeZone) : appointment.EndTime;
            // This runs after the conversion because it compares converted times, and these can
            // fall out of order when the start and end time zones differ.
            UpdateTimeForInvalidEndTime(appointment);
            // DataItem links the generated appointment to its source object. The resource and
            // exception handlers find the appointment through this reference.
            appointment.DataItem = appointmentObject;

            return appointment;
        }

        /// <summary>
        /// Wire the CollectionChanged listener to the <paramref name="appointmentsSource"/>
        /// </summary>
        private void WireAppointmentsSourceCollectionChanged(IEnumerable appointmentsSource)
        {
            if (appointmentsSource is INotifyCollectionChanged notifyingSource)
            {
                // Removing before adding keeps a single subscription when the same source is wired
                // more than once.
                notifyingSource.CollectionChanged -= AppointmentsSourceCollectionChanged;
                notifyingSource.CollectionChanged += AppointmentsSourceCollectionChanged;
            }
        }

        /// <summary>
        /// Wire INotifyPropertyChanged listener to object's PropertyChanged event.
        /// </summary>
        private void WireCustomAppointmentEvents(INotifyPropertyChanged item)
        {
            if (item != null)
            {
                item.PropertyChanged += OnCustomAppointmentPropertyChanged;
            }
        }

        /// <summary>
        /// Wire SchedulerPropertyChanged listener to <see cref="SchedulerAppointment"/>
        /// </summary>
        /// <param name="appointment">Provides the appointment object</param>
        private void WireSchedulerAppointmentEvents(SchedulerAppointment appointment)
        {
            if (appointment != null)
            {
                appointment.SchedulerPropertyChanged += OnSchedulerAppointmentPropertyChanged;
            }
        }

        /// <summary>
        /// Unwire the PropertyChanged event for the corresponding object.
        /// </summary>
        private void UnwireEvents(INotifyPropertyChanged item)
        {
            if (item != null)
            {
                if (item is SchedulerAppointment)
                {
                    (item as SchedulerAppointment)!.SchedulerPropertyChanged -= OnSchedulerAppointmentPropertyChanged;
                }
                // Removing a handler that was never added is a no-op for .NET events, so this is
                // done for every item.
                item.PropertyChanged -= OnCustomAppointmentPropertyChanged;
            }
        }

        /// <summary>
        /// This method gets called while <see cref="SchedulerAppointment.RecurrenceExceptionDates"/> collection is changed in the Appointment Source.
        /// </summary>
        /// <param name="sender">The notify collection changed object</param>
        /// <param name="e">The provider to provide changed items</param>
        private void OnRecurrenceExceptionDatesCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            var exceptionDates = sender as ObservableCollection<DateTime>;
            // Both dates keep DateTime's default value when the event carries no items, as with a
            // Reset.
            DateTime? newExceptionDate = new DateTime();
            DateTime? oldExceptionDate = new DateTime();

            if (this.recurrenceAppointmentExceptionDates == null)
            {
                return;
            }

            if (e.NewItems != null && e.NewItems.Count > 0)
            {
                newExceptionDate = (DateTime?)e.NewItems[0];
            }

            if (e.OldItems != null && e.OldItems.Count > 0)
            {
                oldExceptionDate = (DateTime?)e.OldItems[0];
            }

            if (exceptionDates == null)
            {
                return;
            }

            // The owning recurring appointment is found by reference to the changed exception-date
            // collection.
            var occurrence = this.recurrenceAppointmentExceptionDates.FirstOrDefault(x => x.Value == exceptionDates).Key;
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                if (this.recurrenceAppointmentExceptionDates.ContainsKey(occurrence))
                {
                    UpdateExceptionDatesAppointments(occurrence, newExceptionDate, null, e.Action);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                UpdateExceptionDatesAppointments(occurrence, newExceptionDate, oldExceptionDate, e.Action);
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                UpdateExceptionDatesAppointments(occurrence, null, oldExceptionDate, e.Action);
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                UpdateExceptionDatesAppointments(occurrence, null, null, e.Action);
            }
        }

        /// <summary>
        /// This method gets called while Appointment Source collection is changed.
        /// </summary>
        /// <param name="sender">The notify collection changed object</param>
        /// <param name="e">The provider to provide changed items</param>
        private void AppointmentsSourceCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            // We are saving the appointments when observable collection is changed instead of rebuilding the appointments from
            // Appointments source. But it will result in performance issue in initial stage and also some appointment properties 
            // gets modified. So, we maintained a local collection type called AppointmentCollection to avoid appointment recreation 
            // instead of ObservableCollection.
            if ((e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace) && e.NewItems != null && e.NewItems.Count > 0)
            {
                // Only the first new item is processed per event.
                var newapp = e.NewItems[0]!;
                if (e.Action == NotifyCollectionChangedAction.Replace)
                {
                    var newAppointment = OnAppointmentsSourceCollectionChanged(newapp, e.Action) as SchedulerAppointment;
                    SchedulerAppointment? existApp = null;
                    if (appointments != null && newAppointment != null)
                    {
                        // The local appointments list is kept index-aligned with the source, so
                        // OldStartingIndex finds the appointment generated from the replaced item.
                        existApp = appointments[e.OldStartingIndex];
                        // Listeners on the replaced appointment are removed before it is
                        // overwritten in the list; otherwise it would still report its changes to
                        // the scheduler.
                        this.UnWireExceptionDateCollectionChangedEvent(existApp);
                        this.UnWireApponitmentResourceIdsChangedEvent(existApp);
                        this.ReminderManager?.UnWireReminderEvents(existApp);
                        this.UnwireEvents(existApp);
                        appointments[e.OldStartingIndex] = newAppointment;
                    }

                    AppointmentCollectionChanged(newAppointment, e.Action, existApp);
                }
                else
                {
                    OnAppointmentsSourceCollectionChanged(newapp, e.Action);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                if (appointments != null && e.OldItems != null)
                {
                    // Events are unhooked by index before OnAppointmentsSourceCollectionChanged
                    // removes the appointment, while that index still points at it.
                    this.UnwireEvents(appointments[e.OldStartingIndex]);
                    OnAppointmentsSourceCollectionChanged(e.OldItems[0]!, e.Action);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                if (appointments != null && appointments.Count > 0)
                {
                    // Listeners are unhooked before the clear, so cleared appointments no longer
                    // report changes.
                    UnwireAppointmentsEvents(appointments);
                    appointments.Clear();
                    // When SuspendAppointmentUpdate is set, the data is cleared but the views are
                    // not updated here.
                    if (!this.SuspendAppointmentUpdate)
                    {
                        if (VisibleAppointments.Count > 0)
                        {
                            VisibleAppointments = new List<SchedulerAppointment>();
                        }

                        if (View == SchedulerView.Agenda)
                        {
                            this.AgendaAppointmentCollectionChanged(null, e.Action, null);
                            // The agenda view handles the reset itself. This return also skips the
                            // TriggerReminder call at the end of the method.
                            return;
                        }

                        if (View == SchedulerView.Month && this.MonthView.CellTemplate != null)
                        {
                            // Only a month view that has a CellTemplate is told of the reset at
                            // this point.
                            this.customScrollLayout?.UpdateMonthAppointmentChange(null, null, e.Action.ToString(), true, null, null);
                        }
                    }
                }
            }

            if (this.ReminderManager != null)
            {
                // This runs after every source change, except the agenda reset, so reminders
                // follow the current appointments.
                ReminderManager.TriggerReminder();
            }
        }

        /// <summary>
        /// This method calls while a property is changed in <see cref="SchedulerAppointment"/> object.
        /// </summary>
        private void SetAppointmentPropertyValue(SchedulerAppointment appointment, string propertyName, object? oldValue)
        {
            if (appointment == null)
            {
                return;
            }

            if (propertyName.Equals("RecurrenceRule"))
            {
                // Recurring appointments and changed occurrences point RecurrenceId at their own
                // Id. A plain appointment whose rule is emptied gets a null RecurrenceId.
                if (!string.IsNullOrEmpty(appointment.RecurrenceRule) || appointment.Type == SchedulerAppointmentType.ChangedOccurrence)
                {
                    appointment.RecurrenceId = appointment.Id;
                }
                else
                {
                    appointment.RecurrenceId = null;
                }
            }

            if (propertyName.Equals("StartTime") || propertyName.Equals("EndTime") || propertyName.Equals("StartTimeZone") || propertyName.Equals("EndTimeZone"))
            {
                if (propertyName.Equals("StartTimeZone") || propertyName.Equals("StartTime"))
                {
                    // For time changes, oldValue is replaced by the previous converted time before
                    // reconversion. AppointmentPropertyChanged therefore receives the old actual
                    // time, not the raw value passed in.
                    oldValue = appointment.ActualStartTime;
                }
                else if (propertyName.Equals("EndTime") || propertyName.Equals("EndTimeZone"))
                {
                    oldValue = appointment.ActualEndTime;
                }

                // A start or end cleared to MinValue is refilled as in CreateAppointment. A
                // missing start with an end of 10:00 becomes 09:30; if both are missing, they
                // become now and now plus 30 minutes.
                if (appointment.StartTime == DateTime.MinValue || appointment.EndTime == DateTime.MinValue)
                {
                    UpdateInvalidStartAndEndTime(appointment);
                }

                appointment.ActualStartTime = appointment.IsAllDay ? appointment.StartTime :
                AppointmentHelper.ConvertTimeToAppointmentTimeZone(appointment.StartTime, appointment.StartTimeZone, this.TimeZone);
                appointment.ActualEndTime = appointment.IsAllDay ? appointment.EndTime :
                    AppointmentHelper.ConvertTimeToAppointmentTimeZone(appointment.EndTime, appointment.EndTimeZone, this.TimeZone);
                UpdateTimeForInvalidEndTime(appointment);
                // Any start, end or zone change can alter whether the appointment spans days, so
                // IsSpanned is recomputed.
                appointment.IsSpanned = AppointmentHelper.IsSpanned(appointment);
            }

            AppointmentPropertyChanged(appointment, propertyName, oldValue);

            // Reminders are re-evaluated only for properties that move the appointment in time or
            // change its occurrences.
            if (this.ReminderManager != null &&
                (propertyName.Equals("IsAllDay") || propertyName.Equals("StartTime") || propertyName.Equals("EndTime") ||
                propertyName.Equals("StartTimeZone") || propertyName.Equals("EndTimeZone") || propertyName.Equals("RecurrenceRule") ||
                propertyName.Equals("RecurrenceExceptionDates")))
            {
                this.ReminderManager?.TriggerReminder(appointment);
            }
        }

        /// <summary>
        /// Returns the value of the corresponding property which is in specified <paramref name="appointmentObj"/>.
        /// </summary>
        /// <param name="appointmentObj">The object which has the property</param>
        /// <param name="propertyName">The property name</param>
        private object? GetValue(object? appointmentObj, string propertyName)
        {
            // This returns null both when the name is not mapped and when the mapped value is
            // null.
            if (appointmentObj != null && PropertyInfoCache != null && PropertyInfoCache.ContainsKey(propertyName))
            {
                return PropertyInfoCache[propertyName].ObjectInfo?.GetValue(appointmentObj);
            }

            return null;
        }

        /// <summary>
        /// Update the appointment source collection changed while change action is add or replace.
        /// </summary>
        /// <param name="newapp"></param>
        private SchedulerAppointment? UpdateAppointmentsSourceCollectionChangedForAdd(object? newapp)
        {
            // Initalize the appointment mapping with custom object. if our custom object implements the INotifyPropertyChanged, 
            // PropertyChanged event has been assigned to the custom objects.
            if (this.appointments != null && appointments.Count == 0 && this.PropertyInfoCache != null && this.PropertyInfoCache.Count == 0)
            {
                // When AppointmentMapping is null, UpdatePropertyAccessorInfo returns without
                // filling the cache.
                UpdatePropertyAccessorInfo(newapp, this.AppointmentMapping!);
            }

            if (AppointmentMapping != null && this.AppointmentMapping.ReminderMapping != null && this.ReminderManager != null)
            {
                this.ReminderManager.UpdateReminderPropertyAccessorInfo(newapp, this.AppointmentMapping.ReminderMapping);
            }

            var notifyingItem = newapp as INotifyPropertyChanged;
            if (notifyingItem != null)
            {
                WireCustomAppointmentEvents(notifyingItem);
            }

            // Items that do not implement INotifyPropertyChanged are still converted, but later
            // edits to them are not observed.
            return CreateAppointment(newapp);
        }

        private void UpdateTimeForInvalidEndTime(SchedulerAppointment appointment)
        {
            // An end before the start becomes the start plus 30 minutes. For example, an actual
            // start of 14:00 and an actual end of 13:00 give an actual end of 14:30. All-day
            // appointments are left as given.
            if (appointment.ActualEndTime < appointment.ActualStartTime && !appointment.IsAllDay)
            {
                // EndTime is stored in the appointment's own zone, so the new end is converted
                // back before ActualEndTime is recomputed from it.
                appointment.EndTime = AppointmentHelper.ConvertTimeToSchedulerTimeZone(
                    appointment.ActualStartTime.AddMinutes(30), appointment.EndTimeZone, this.TimeZone);
                appointment.ActualEndTime = AppointmentHelper.ConvertTimeToAppointmentTimeZone(appointment.EndTime, appointment.EndTimeZone, this.TimeZone);
            }
        }

        /// <summary>
        /// This method sets the <paramref name="appointment"/>'s start and end time based on scenario.
        /// </summary>
        private void UpdateInvalidStartAndEndTime(SchedulerAppointment appointment)
        {
            if (appointment == null)
            {
                return;
            }

            // DateTime.MinValue marks a time the source did not set.
            if (appointment.StartTime == DateTime.MinValue)
            {
                if (appointment.EndTime != DateTime.MinValue)
                {
                    // This gives a default 30-minute duration ending at the given end; for
                    // example, an end of 10:00 gives a start of 09:30.
                    appointment.StartTime = appointment.EndTime.AddMinutes(-30);
                }
                else
                {
                    // With no times set at all, the appointment starts at the current local time.
                    appointment.StartTime = DateTime.Now;
                }
            }

            if (appointment.EndTime == DateTime.MinValue)
            {
                // The default duration is 30 minutes; for example, a start of 09:00 gives an end
                // of 09:30.
                appointment.EndTime = appointment.StartTime.AddMinutes(30);
            }
        }

        public event EventHandler<SchedulerSelectionChangedEventArgs>? SelectionChanged;
        public event EventHandler<SchedulerTappedEventArgs>? Tapped;
        public event EventHandler<SchedulerDoubleTappedEventArgs>? DoubleTapped;
        public event EventHandler<SchedulerLongPressedEventArgs>? LongPressed;
        public event EventHandler<SchedulerViewChangedEventArgs>? ViewChanged;
        public event EventHandler<SchedulerQueryAppointmentsEventArgs>? QueryAppointments;
        public event EventHandler<ReminderAlertOpeningEventArgs>? ReminderAlertOpening;
        public event EventHandler<AppointmentDragStartingEventArgs>? AppointmentDragStarting;
        public event EventHandler<AppointmentDragOverEventArgs>? AppointmentDragOver;
        public event EventHandler<AppointmentDropEventArgs>? AppointmentDrop;

        #region Public Properties

        /// <summary>
        /// A predicate is used to determine whether a date should be disabled on the scheduler view or not.
        /// </summary>
        public Func<DateTime, bool>? SelectableDayPredicate { get; set; }

        /// <inheritdoc />
        public SchedulerView View
        {
            get { return (SchedulerView)GetValue(ViewProperty); }
            set { SetValue(ViewProperty, value); }
        }

        /// <inheritdoc />
        public SchedulerViews AllowedViews
        {
            get { return (SchedulerViews)GetValue(AllowedViewsProperty); }
            set { SetValue(AllowedViewsProperty, value); }
        }

        /// <inheritdoc />
        public CalendarType CalendarType
        {
            get { return (CalendarType)GetValue(CalendarTypeProperty); }
            set { SetValue(CalendarTypeProperty, value); }
        }

        /// <inheritdoc />
        public DayOfWeek FirstDayOfWeek
        {
            get { return (DayOfWeek)GetValue(FirstDayOfWeekProperty); }
            set { SetValue(FirstDayOfWeekProperty, value); }
        }

        /// <inheritdoc />
        public SchedulerTextStyle? AppointmentTextStyle
        {
            get { return (SchedulerTextStyle?)GetValue(AppointmentTextStyleProperty); }
            set { SetValue(AppointmentTextStyleProperty, value); }
        }

        /// <inheritdoc />
        public DateTime? SelectedDate
        {
            get { return (DateTime?)GetValue(SelectedDateProperty); }
            set { SetValue(SelectedDateProperty, value); }
        }

        /// <inheritdoc />
        public DateTime DisplayDate
        {
            get { return (DateTime)GetValue(DisplayDateProperty); }
            set { SetValue(DisplayDateProperty, value); }
        }

        /// <inheritdoc />
        public DateTime MinimumDateTime
        {
            get { return (DateTime)GetValue(MinimumDateTimeProperty); }
            set { SetValue(MinimumDateTimeProperty, value); }
        }

        /// <inheritdoc />
        public DateTime MaximumDateTime
        {
            get { return (DateTime)GetValue(MaximumDateTimeProperty); }
            set { SetValue(MaximumDateTimeProperty, value); }
        }

        /// <inheritdoc />
        public TimeZoneInfo TimeZone
        {
            get { return (TimeZoneInfo)GetValue(TimeZoneProperty); }
            set { SetValue(TimeZoneProperty, value); }
        }

        /// <inheritdoc />
        public bool ShowNavigationArrows
        {
            get { return (bool)GetValue(ShowNavigationArrowsProperty); }
            set { SetValue(ShowNavigationArrowsProperty, value); }
        }

        /// <inheritdoc />
        public bool ShowDatePickerButton
        {
            get { return (bool)GetValue(ShowDatePickerButtonProperty); }
            set { SetValue(ShowDatePickerButtonProperty, value); }
        }

        /// <inheritdoc />
        public bool ShowTodayButton
        {
            get { return (bool)GetValue(ShowTodayButtonProperty); }
            set { SetValue(ShowTodayButtonProperty, value); }
        }

        /// <inheritdoc />
        public bool AllowViewNavigation
        {
            get { return (bool)GetValue(AllowViewNavigationProperty); }
            set { SetValue(AllowViewNavigationProperty, value); }
        }

        /// <inheritdoc />
        public Brush? CellBorderBrush
        {
            get { return (Brush?)GetValue(CellBorderBrushProperty); }
            set { SetValue(CellBorderBrushProperty, value); }
        }

        /// <inheritdoc />
        public Brush? TodayHighlightBrush
        {
            get { return (Brush?)GetValue(TodayHighlightBrushProperty); }
            set { SetValue(TodayHighlightBrushProperty, value); }
        }

        /// <inheritdoc />
        public SchedulerTextStyle? TodayTextStyle
        {
            get { return (SchedulerTextStyle?)GetValue(TodayTextStyleProperty); }
            set { SetValue(TodayTextStyleProperty, value); }
        }

        /// <inheritdoc />
        public SchedulerTextStyle? DisabledDateTextStyle
        {
            get { return (SchedulerTextStyle?)GetValue(DisabledDateTextStyleProperty); }
            set { SetValue(DisabledDateTextStyleProperty, value); }
        }

        /// <inheritdoc />
        public Brush? DisabledDateBackground
        {
            get { return (Brush?)GetValue(DisabledDateBackgroundProperty); }
            set { SetValue(DisabledDateBackgroundProperty, value); }
        }

        /// <inheritdoc />
        [Obsolete("This property is obsolete. use CellSelectionView instead.")]
        public Brush? SelectedCellBackground
        {
            get { return (Brush?)GetValue(SelectedCellBackgroundProperty); }
            set { SetValue(SelectedCellBackgroundProperty, value); }
        }

        /// <inheritdoc />
        public object? AppointmentsSource
        {
            get { return GetValue(AppointmentsSourceProperty); }
            set { SetValue(AppointmentsSourceProperty, value); }
        }

        /// <inheritdoc />
        public SchedulerDaysView DaysView
        {
            get { return (SchedulerDaysView)GetValue(DaysViewProperty); }
            set { SetValue(DaysViewProperty, value); }
        }

        /// <inheritdoc />
        public SchedulerTimelineView TimelineView
        {
            get { return (SchedulerTimelineView)GetValue(TimelineViewProperty); }
            set { SetValue(TimelineViewProperty, value); }
        }

        /// <inheritdoc />
        public SchedulerMonthView MonthView
        {
            get { return (SchedulerMonthView)GetValue(MonthViewProperty); }
            set { SetValue(MonthViewProperty, value); }
        }

        /// <inheritdoc />
        public SchedulerAgendaView AgendaView
        {
            get { return (SchedulerAgendaView)GetValue(AgendaViewProperty); }
            set { SetValue(AgendaViewProperty, value); }
        }

        /// <inheritdoc />
        public SchedulerWeekNumberStyle WeekNumberStyle
        {
            get { return (SchedulerWeekNumberStyle)GetValue(WeekNumberStyleProperty); }
            set { SetValue(WeekNumberStyleProperty, value); }
        }

        /// <inheritdoc />
        public bool ShowWeekNumber
        {
            get { return (bool)GetValue(ShowWeekNumberProperty); }
            set { SetValue(ShowWeekNumberProperty, value); }
        }

        /// <inheritdoc />
        public SchedulerAppointmentMapping? AppointmentMapping
        {
            get { return (SchedulerAppointmentMapping?)GetValue(AppointmentMappingProperty); }
            set { SetValue(AppointmentMappingProperty, value); }
        }

        /// <inheritdoc />
        public Brush? SelectedAppointmentBackground
        {
            get { return (Brush?)GetValue(SelectedAppointmentBackgroundProperty); }
            set { SetValue(SelectedAppointmentBackgroundProperty, value); }
        }

        /// <inheritdoc />
        public SchedulerHeaderView HeaderView
        {
            get { return (SchedulerHeaderView)GetValue(HeaderViewProperty); }
            set { SetValue(HeaderViewProperty, value); }
        }

        /// <inheritdoc />
        public bool ShowBusyIndicator
        {
            get { return (bool)GetValue(ShowBusyIndicatorProperty); }
            set { SetValue(ShowBusyIndicatorProperty, value); }
        }

        #endregion
    }
}
