/*
 * Turns each item of AppointmentsSource into a SchedulerAppointment and keeps that list in step
 * with the source. A SchedulerAppointment is used as it is when no AppointmentMapping is set;
 * anything else goes through the mapping path. Handlers are wired to the source collection, to
 * each appointment or business object, and to each appointment's exception dates and resource ids.
 * Those collections are stored in dictionaries keyed by DataItem, or by the appointment when
 * DataItem is null. Changes from any of these end in UpdateVisibleAppointment, which does nothing
 * while SuspendAppointmentUpdate is true, so ending a suspension triggers one catch-up refresh.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// The appointment pipeline of the scheduler: the appointments made from <see cref="AppointmentsSource"/>
    /// (scheduler appointments or business objects through <see cref="AppointmentMapping"/>), their changes and
    /// the visible appointments they give.
    /// </summary>
    public partial class SfScheduler
    {
        #region Fields

        /// <summary>
        /// The accessors of the mapped properties, by the name of the mapping property.
        /// </summary>
        private Dictionary<string, AppointmentPropertyInfo>? propertyInfoCache = new Dictionary<string, AppointmentPropertyInfo>();

        #endregion

        #region Internal Properties

        /// <summary>
        /// Gets the accessors of the mapped properties, by the name of the mapping property.
        /// </summary>
        internal Dictionary<string, AppointmentPropertyInfo>? PropertyInfoCache => this.propertyInfoCache;

        #endregion

        #region Property Changed

        /// <summary>
        /// A value that is not an IEnumerable reaches UpdateAppointmentsSource as null, which
        /// clears all appointments and builds none.
        /// </summary>
        private static void OnAppointmentsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SfScheduler)?.UpdateAppointmentsSource(oldValue as IEnumerable, newValue as IEnumerable);
        }

        /// <summary>
        /// Each appointment's actual times depend on the scheduler TimeZone, so every appointment
        /// is recomputed here, not just the visible ones.
        /// </summary>
        private static void OnTimeZoneChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfScheduler scheduler)
            {
                return;
            }

            foreach (var appointment in scheduler.appointments)
            {
                // All-day appointments keep their stored times unconverted; other appointments are
                // converted from their own start and end zones into the scheduler zone.
                appointment.ActualStartTime = appointment.IsAllDay ? appointment.StartTime : AppointmentHelper.ConvertTimeToAppointmentTimeZone(appointment.StartTime, appointment.StartTimeZone, scheduler.TimeZone);
                appointment.ActualEndTime = appointment.IsAllDay ? appointment.EndTime : AppointmentHelper.ConvertTimeToAppointmentTimeZone(appointment.EndTime, appointment.EndTimeZone, scheduler.TimeZone);
            }

            ((IScheduler)scheduler).UpdateVisibleAppointment();
            // Reminders are triggered only after every actual time has been recomputed and the
            // visible list rebuilt.
            scheduler.ReminderManager?.TriggerReminder();
        }

        /// <summary>
        /// Only the change to false refreshes. While suspended, AppointmentCollectionChanged and
        /// UpdateVisibleAppointment return early, so this one call picks up every change made
        /// meanwhile.
        /// </summary>
        private static void OnSuspendAppointmentsUpdatePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is SfScheduler scheduler && !(bool)newValue)
            {
                ((IScheduler)scheduler).UpdateVisibleAppointment();
            }
        }

        /// <summary>
        /// Enabling builds a new ReminderManager and fills it from the current appointments.
        /// Disabling disposes it, and the other callers reach it through null-conditional calls.
        /// </summary>
        private static void OnEnableReminderChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfScheduler scheduler)
            {
                return;
            }

            if ((bool)newValue)
            {
                scheduler.ReminderManager = new ReminderManager(scheduler);
                foreach (var appointment in scheduler.appointments)
                {
                    var reminders = scheduler.GetValue(appointment.DataItem, nameof(SchedulerAppointmentMapping.Reminders));
                    // An appointment gets reminders only when the mapped Reminders value is an
                    // IList and a ReminderMapping is set. The accessor info is updated before
                    // GenerateReminders reads the list.
                    if (reminders is IList reminderList && scheduler.AppointmentMapping?.ReminderMapping != null)
                    {
                        scheduler.ReminderManager.UpdateReminderPropertyAccessorInfo(appointment.DataItem, scheduler.AppointmentMapping.ReminderMapping);
                        scheduler.ReminderManager.GenerateReminders(reminderList, appointment);
                    }
                }

                scheduler.ReminderManager.TriggerReminder();
            }
            else
            {
                scheduler.ReminderManager?.Dispose();
                // The null-forgiving operator only silences the nullable warning; the property
                // really holds null from here on.
                scheduler.ReminderManager = null!;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Makes the appointments of a new source and listens to its changes.
        /// </summary>
        private void UpdateAppointmentsSource(IEnumerable? oldSource, IEnumerable? newSource)
        {
            // The handler is detached from the old collection first, so later edits to the old
            // source no longer add or remove appointments here.
            if (oldSource is INotifyCollectionChanged oldCollection)
            {
                oldCollection.CollectionChanged -= this.AppointmentsSourceCollectionChanged;
            }

            // Handlers are unwired before Clear, because afterwards the list no longer holds the
            // appointments whose events, exception dates, resource ids and reminders must be
            // released.
            this.UnwireAppointmentsEvents(this.appointments);
            this.appointments.Clear();
            // The mapped-property accessors are reset, so the new source starts with an empty
            // cache.
            this.propertyInfoCache = new Dictionary<string, AppointmentPropertyInfo>();
            if (newSource != null)
            {
                // Suspension makes AppointmentCollectionChanged return early for each added item,
                // so a source of N items gives one refresh instead of N.
                var isSuspended = this.SuspendAppointmentUpdate;
                this.SuspendAppointmentUpdate = true;
                foreach (var item in newSource)
                {
                    this.OnAppointmentsSourceCollectionChanged(item, NotifyCollectionChangedAction.Add);
                }

                // The previous value is restored rather than set to false, so a suspension the
                // caller already had stays in force.
                this.SuspendAppointmentUpdate = isSuspended;
                // Listening starts only after the initial items have been added through the loop
                // above.
                this.WireAppointmentsSourceCollectionChanged(newSource);
            }

            ((IScheduler)this).UpdateVisibleAppointment();
            // Reminders are triggered after the visible appointments are rebuilt for the new
            // source.
            this.ReminderManager?.TriggerReminder();
        }

        /// <summary>
        /// Makes (add, replace) or drops (remove) the scheduler appointment of a source item.
        /// </summary>
        /// <returns>The scheduler appointment of the item.</returns>
        private object? OnAppointmentsSourceCollectionChanged(object item, NotifyCollectionChangedAction action)
        {
            // Remove matches by reference. It checks the appointment itself for a
            // SchedulerAppointment source and its DataItem for a business object, and returns null
            // when nothing matches.
            if (action == NotifyCollectionChangedAction.Remove)
            {
                var oldAppointment = this.appointments.FirstOrDefault(app => app == item || app.DataItem == item);
                if (oldAppointment == null)
                {
                    return null;
                }

                // Handlers are unwired before removal; after that the appointment can no longer be
                // found in the list.
                this.UnwireAppointmentsEvents(new List<SchedulerAppointment>() { oldAppointment });
                this.appointments.Remove(oldAppointment);
                this.AppointmentCollectionChanged(null, action, oldAppointment);
                return oldAppointment;
            }

            SchedulerAppointment appointment;
            // A SchedulerAppointment takes the direct path only when AppointmentMapping is null;
            // with a mapping set, it is treated like any business object.
            if (item is SchedulerAppointment schedulerAppointment && this.AppointmentMapping == null)
            {
                appointment = schedulerAppointment;
                // Order matters: invalid start and end times are fixed first, then converted into
                // actual times, and only then is the converted end time checked.
                this.UpdateInvalidStartAndEndTime(appointment);
                appointment.ActualStartTime = appointment.IsAllDay ? appointment.StartTime : AppointmentHelper.ConvertTimeToAppointmentTimeZone(appointment.StartTime, appointment.StartTimeZone, this.TimeZone);
                appointment.ActualEndTime = appointment.IsAllDay ? appointment.EndTime : AppointmentHelper.ConvertTimeToAppointmentTimeZone(appointment.EndTime, appointment.EndTimeZone, this.TimeZone);
                this.UpdateTimeForInvalidEndTime(appointment);
                this.WireSchedulerAppointmentEvents(appointment);
            }
            else
            {
                appointment = this.UpdateAppointmentsSourceCollectionChangedForAdd(item)!;
            }

            // IsSpanned is computed from the final times, after the conversion above or the
            // mapping.
            appointment.IsSpanned = AppointmentHelper.IsSpanned(appointment);
            // A RecurrenceId that differs from the appointment's own Id marks an edited occurrence
            // of another series, so its own recurrence rule is reset.
            if (appointment.RecurrenceId != null && !appointment.RecurrenceId.Equals(appointment.Id))
            {
                appointment.Type = SchedulerAppointmentType.ChangedOccurrence;
                this.ResetRRuleForRecurrenceExceptionAppointment(appointment);
            }

            // Exception dates and resource ids are wired for both add and replace; the ContainsKey
            // checks inside stop a second subscription.
            this.WireExceptionDatesAndResourceIds(item, appointment);
            // Only Add appends to the list and raises the change. For a replace, the caller gets
            // the built appointment back.
            if (action == NotifyCollectionChangedAction.Add)
            {
                this.appointments.Add(appointment);
                this.AppointmentCollectionChanged(appointment, action, null);
            }

            return appointment;
        }

        /// <summary>
        /// Listens to the exception dates and resource ids of an appointment (the source object's collections for a business object).
        /// </summary>
        private void WireExceptionDatesAndResourceIds(object item, SchedulerAppointment appointment)
        {
            // For a business object the collection is read from the source object through the
            // mapping. It is watched only when it is an ObservableCollection<DateTime>; any other
            // type gives null and is ignored.
            var key = appointment.DataItem ?? appointment;
            var exceptionDates = appointment.DataItem == null ? appointment.RecurrenceExceptionDates : this.GetValue(item, nameof(SchedulerAppointmentMapping.RecurrenceExceptionDates)) as ObservableCollection<DateTime>;
            if (exceptionDates != null && !this.recurrenceAppointmentExceptionDates.ContainsKey(key))
            {
                this.recurrenceAppointmentExceptionDates.Add(key, exceptionDates);
                exceptionDates.CollectionChanged += this.OnRecurrenceExceptionDatesCollectionChanged;
            }

            // Resource ids follow the same rule as the exception dates, with
            // ObservableCollection<object> as the required type.
            var resourceIds = appointment.DataItem == null ? appointment.ResourceIds : this.GetValue(item, nameof(SchedulerAppointmentMapping.ResourceIds)) as ObservableCollection<object>;
            if (resourceIds != null && !this.appResourceCollection.ContainsKey(key))
            {
                this.appResourceCollection.Add(key, resourceIds);
                resourceIds.CollectionChanged += this.OnAppointmentResourceIDCollectionChanged;
            }
        }

        /// <summary>
        /// Updates the visible appointments after an appointment was added, replaced or removed.
        /// </summary>
        private void AppointmentCollectionChanged(SchedulerAppointment? newAppointment, NotifyCollectionChangedAction action, SchedulerAppointment? oldAppointment)
        {
            // Skipped changes are caught up by the refresh that follows when the suspension ends.
            if (this.SuspendAppointmentUpdate)
            {
                return;
            }

            // The agenda view refreshes its own settings as well, then the visible appointments
            // are rebuilt as in every other view.
            if (this.View == SchedulerView.Agenda)
            {
                this.AgendaAppointmentCollectionChanged(newAppointment, action, oldAppointment);
            }

            ((IScheduler)this).UpdateVisibleAppointment();
        }

        /// <summary>
        /// Updates the agenda view after an appointment change.
        /// </summary>
        private void AgendaAppointmentCollectionChanged(SchedulerAppointment? newAppointment, NotifyCollectionChangedAction action, SchedulerAppointment? oldAppointment)
        {
            // Agenda settings are refreshed the same way whatever the action and the appointments
            // passed in.
            this.agendaScrollView?.UpdateAgendaViewSettings();
        }

        /// <summary>
        /// Updates the visible appointments when a changed property of an appointment touches the visible dates.
        /// </summary>
        private void AppointmentPropertyChanged(SchedulerAppointment appointment, string propertyName, object? oldValue)
        {
            // With no visible dates there is nothing to compare the change against, so nothing is
            // refreshed.
            if (this.SuspendAppointmentUpdate || this.visibleDates.Count == 0)
            {
                return;
            }

            // When the whole collection is replaced, handlers on the old collection are removed
            // and the new one is wired. For a business object the key is its DataItem, so GetValue
            // reads from the source object.
            if (propertyName == nameof(SchedulerRegionBase.RecurrenceExceptionDates) || propertyName == nameof(SchedulerRegionBase.ResourceIds))
            {
                var key = appointment.DataItem ?? appointment;
                this.UnWireExceptionDateCollectionChangedEvent(appointment);
                this.UnWireApponitmentResourceIdsChangedEvent(key);
                this.WireExceptionDatesAndResourceIds(key, appointment);
            }

            // The helper reports whether the change affects the visible range, for example a time
            // moved into or out of the dates shown. Exception date changes always refresh.
            AppointmentHelper.EnsureCurrentViewPropertyChange(this.visibleDates, appointment, propertyName, oldValue!, out bool isTimeUpdated, out bool isDetailsUpdated, this.FirstDayOfWeek);
            if (isTimeUpdated || isDetailsUpdated || propertyName == nameof(SchedulerRegionBase.RecurrenceExceptionDates))
            {
                ((IScheduler)this).UpdateVisibleAppointment();
            }
        }

        /// <summary>
        /// Takes a changed property of a scheduler appointment of the source.
        /// </summary>
        private void OnSchedulerAppointmentPropertyChanged(object? sender, SchedulerPropertyChangedEventArgs e)
        {
            if (sender is SchedulerAppointment appointment && e.PropertyName != null)
            {
                // The appointment already holds the new value, so only the old value is passed on.
                this.SetAppointmentPropertyValue(appointment, e.PropertyName, e.OldValue);
            }
        }

        /// <summary>
        /// Takes a changed property of a business object into its scheduler appointment through the mapping.
        /// </summary>
        private void OnCustomAppointmentPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // The business object is matched by reference to the DataItem of its appointment; if
            // no appointment matches, the change is ignored.
            var appointment = this.appointments.FirstOrDefault(app => app.DataItem == sender);
            if (appointment == null || sender == null || this.AppointmentMapping == null || this.PropertyInfoCache == null)
            {
                return;
            }

            // Every mapping property whose string value equals the changed property's name is
            // processed. Its accessor pair comes from the cache, keyed by the mapping property's
            // name, and entries missing either accessor are skipped.
            foreach (var mappingProperty in typeof(SchedulerAppointmentMapping).GetProperties())
            {
                if (mappingProperty.GetValue(this.AppointmentMapping) as string != e.PropertyName || !this.PropertyInfoCache.TryGetValue(mappingProperty.Name, out var info) || info.AppointmentInfo == null || info.ObjectInfo == null)
                {
                    continue;
                }

                // TextColorMapping is mapped to TextColor; for every other mapping property its
                // own name serves as the appointment property name.
                var propertyName = mappingProperty.Name == "TextColorMapping" ? nameof(SchedulerAppointment.TextColor) : mappingProperty.Name;
                var oldValue = info.AppointmentInfo.GetValue(appointment);
                var newValue = info.ObjectInfo.GetValue(sender);
                // Reminders are rebuilt rather than copied: the old ones are unwired and cleared,
                // new ones are generated only from an IList, then triggered. The continue skips
                // the setter below.
                if (propertyName == nameof(SchedulerAppointment.Reminders))
                {
                    this.ReminderManager?.UnWireReminderEvents(appointment);
                    appointment.Reminders = null;
                    if (newValue is IList reminders)
                    {
                        this.ReminderManager?.GenerateReminders(reminders, appointment);
                    }

                    this.ReminderManager?.TriggerReminder(appointment);
                    continue;
                }

                // An enumerable of resource ids is copied into a new ObservableCollection<object>;
                // any other value is set unchanged.
                info.AppointmentInfo.SetValue(appointment, propertyName == nameof(SchedulerRegionBase.ResourceIds) && newValue is IEnumerable ids ? new ObservableCollection<object>(ids.Cast<object>()) : newValue!);
                // From here, the change takes the same path as a direct change to a
                // SchedulerAppointment, with the old value read before the set.
                this.SetAppointmentPropertyValue(appointment, propertyName, oldValue);
            }
        }

        /// <summary>
        /// Stops listening to the appointments, their exception dates, resource ids and reminders.
        /// </summary>
        private void UnwireAppointmentsEvents(List<SchedulerAppointment> appointmentList)
        {
            foreach (var appointment in appointmentList)
            {
                this.UnwireEvents(appointment);
                // A business object has its own property handler, so it is unwired separately from
                // its appointment.
                if (appointment.DataItem is INotifyPropertyChanged dataItem)
                {
                    this.UnwireEvents(dataItem);
                }

                this.UnWireExceptionDateCollectionChangedEvent(appointment);
                // The key matches the one used when wiring: the DataItem when present, otherwise
                // the appointment.
                this.UnWireApponitmentResourceIdsChangedEvent(appointment.DataItem ?? appointment);
                this.ReminderManager?.UnWireReminderEvents(appointment);
            }
        }

        /// <summary>
        /// Stops listening to the exception dates of an appointment.
        /// </summary>
        private void UnWireExceptionDateCollectionChangedEvent(SchedulerAppointment appointment)
        {
            var key = appointment.DataItem ?? appointment;
            if (this.recurrenceAppointmentExceptionDates.TryGetValue(key, out var exceptionDates))
            {
                exceptionDates.CollectionChanged -= this.OnRecurrenceExceptionDatesCollectionChanged;
                // The entry is removed so a later WireExceptionDatesAndResourceIds can add the key
                // again.
                this.recurrenceAppointmentExceptionDates.Remove(key);
            }
        }

        /// <summary>
        /// Updates the visible appointments and reminders after an exception date of a recurring appointment was added, replaced or removed.
        /// </summary>
        private void UpdateExceptionDatesAppointments(object occurrence, DateTime? newExceptionDate, DateTime? oldExceptionDate, NotifyCollectionChangedAction action)
        {
            // The sender is either the appointment itself or the business object it was built
            // from.
            var appointment = occurrence as SchedulerAppointment ?? this.appointments.FirstOrDefault(app => app.DataItem == occurrence);
            if (appointment == null)
            {
                return;
            }

            // For a business object the exception dates are copied from the source object onto the
            // appointment, so the rebuilt occurrences see them.
            if (appointment.DataItem != null && this.GetValue(appointment.DataItem, nameof(SchedulerAppointmentMapping.RecurrenceExceptionDates)) is ObservableCollection<DateTime> exceptionDates)
            {
                appointment.RecurrenceExceptionDates = exceptionDates;
            }

            ((IScheduler)this).UpdateVisibleAppointment();
            this.ReminderManager?.TriggerReminder(appointment);
        }

        /// <summary>
        /// Raises <see cref="QueryAppointments"/> (and its command) for the visible dates.
        /// </summary>
        private void RaiseQueryAppointments(List<DateTime> dates)
        {
            // Nothing is raised with no dates or with no handler and no command that can run.
            if (dates.Count == 0 || !((IAppointmentViewInfo)this).CanRaiseQueryAppointments())
            {
                return;
            }

            // Only the first date is passed, and the event arguments are built from the
            // scheduler's own visible dates; the returned task is discarded because it finishes
            // synchronously.
            _ = ((IAppointmentViewInfo)this).TriggerQueryAppointments(dates[0]);
        }

        #endregion
    }
}
