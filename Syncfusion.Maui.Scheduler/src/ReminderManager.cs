using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using Microsoft.Maui.ApplicationModel;

namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// Raises the reminders of the appointments: a reminder alerts at the start of the appointment (each
/// occurrence of a recurring one, its exception dates left out) minus its time before start, in the
/// scheduler's time zone, while the occurrence has not ended and the reminder is not dismissed. Due
/// reminders are raised together through <see cref="IReminderInfo.RaiseReminderAlertOpening"/>; a timer waits
/// for the next alert. Reminders of business objects are made through the reminder mapping and kept in sync.
/// </summary>
internal class ReminderManager : IDisposable
{
    private readonly IReminderInfo reminderInfo;
    private readonly object syncLock = new object();
    /// <summary>
    /// Alerts already raised, keyed by the appointment's reminder and the start of the occurrence
    /// it alerted for, so each occurrence alerts once. An occurrence's reminder is a new copy on
    /// every pass, so its key uses the copy's DataItem, which is the appointment's reminder.
    /// </summary>
    private readonly HashSet<(SchedulerReminder Reminder, DateTime Start)> alertedReminders = new HashSet<(SchedulerReminder Reminder, DateTime Start)>();
    /// <summary>
    /// Keyed the same way as the alerted set: dismissing one occurrence's copy skips that start
    /// only, while the appointment's reminder keeps alerting for the other occurrences.
    /// </summary>
    private readonly HashSet<(SchedulerReminder Reminder, DateTime Start)> dismissedOccurrenceReminders = new HashSet<(SchedulerReminder Reminder, DateTime Start)>();
    private PropertyInfo? timeBeforeStartProperty;
    private PropertyInfo? isDismissedProperty;
    private Timer? timer;

    /// <summary>
    /// Initializes a new instance of the <see cref="ReminderManager"/> class.
    /// </summary>
    internal ReminderManager(IReminderInfo reminderInfo)
    {
        this.reminderInfo = reminderInfo;
    }

    /// <summary>
    /// Finds the mapped reminder properties (time before start, dismissed) of the business object's reminders.
    /// </summary>
    internal void UpdateReminderPropertyAccessorInfo(object? appointmentObject, SchedulerReminderMapping reminderMapping)
    {
        var remindersProperty = this.reminderInfo.AppointmentMapping?.Reminders;
        if (appointmentObject == null || string.IsNullOrEmpty(remindersProperty))
        {
            return;
        }

        // Only the first reminder's type is read, so every reminder of the collection is expected
        // to have the mapped properties. An empty collection finds nothing.
        if (appointmentObject.GetType().GetProperty(remindersProperty)?.GetValue(appointmentObject) is IEnumerable reminders && reminders.Cast<object>().FirstOrDefault() is object reminder)
        {
            this.UpdateReminderProperties(reminder.GetType(), reminderMapping);
        }
    }

    /// <summary>
    /// Makes the scheduler reminders of the business object's reminders for the appointment.
    /// </summary>
    internal void GenerateReminders(IList reminders, SchedulerAppointment appointment)
    {
        var reminderMapping = this.reminderInfo.AppointmentMapping?.ReminderMapping;
        var schedulerReminders = new ObservableCollection<SchedulerReminder>();
        foreach (var item in reminders)
        {
            if (item == null)
            {
                continue;
            }

            // The accessors are found once, from the first non-null item's type, and are then
            // reused for every item of every appointment.
            if (this.timeBeforeStartProperty == null && reminderMapping != null)
            {
                this.UpdateReminderProperties(item.GetType(), reminderMapping);
            }

            var reminder = new SchedulerReminder() { DataItem = item, Appointment = appointment };
            // The value is taken only when the mapped property holds a TimeSpan. Otherwise the
            // reminder keeps its own default.
            if (this.timeBeforeStartProperty?.GetValue(item) is TimeSpan timeBeforeStart)
            {
                reminder.TimeBeforeStart = timeBeforeStart;
            }

            if (this.isDismissedProperty?.GetValue(item) is bool isDismissed)
            {
                reminder.IsDismissed = isDismissed;
            }

            // UnWireReminderEvents removes both handlers wired here.
            reminder.PropertyChanged += this.OnSchedulerReminderPropertyChanged;
            if (item is INotifyPropertyChanged notifyItem)
            {
                notifyItem.PropertyChanged += this.OnReminderItemPropertyChanged;
            }

            schedulerReminders.Add(reminder);
        }

        appointment.Reminders = schedulerReminders;
    }

    /// <summary>
    /// Raises the due reminders of all appointments and waits for the next one.
    /// </summary>
    internal void TriggerReminder()
    {
        if (!this.reminderInfo.EnableReminder)
        {
            // While reminders are off the timer stops and nothing is raised, but the set of raised
            // alerts is kept.
            this.timer?.Change(Timeout.Infinite, Timeout.Infinite);
            return;
        }

        // The current time is in the scheduler's time zone, so it compares directly with the
        // appointments' actual times.
        var now = this.GetNow();
        var dueReminders = new List<SchedulerReminder>();
        DateTime? nextAlert = null;
        lock (this.syncLock)
        {
            // A copy of the collection is enumerated, so a change of the collection during the
            // pass doesn't break the loop.
            foreach (var appointment in this.reminderInfo.Appointments.ToList())
            {
                foreach (var (reminder, alertTime, start) in this.GetReminders(appointment, now))
                {
                    // Future alerts only set the timer: the earliest one wins.
                    if (alertTime > now)
                    {
                        nextAlert = nextAlert == null || alertTime < nextAlert ? alertTime : nextAlert;
                    }
                    else if (this.alertedReminders.Add((reminder.DataItem as SchedulerReminder ?? reminder, start)))
                    {
                        // An alert time that has passed still raises while its occurrence hasn't
                        // ended, but only the first time its key is added.
                        dueReminders.Add(reminder);
                    }
                }
            }
        }

        // The timer is set before the event is raised, so a handler that throws doesn't stop later
        // alerts.
        this.ScheduleNextAlert(now, nextAlert);
        if (dueReminders.Count > 0)
        {
            // All reminders due in this pass go out in one event.
            this.reminderInfo.RaiseReminderAlertOpening(new ReminderAlertOpeningEventArgs() { Reminders = new ReadOnlyCollection<SchedulerReminder>(dueReminders) });
        }
    }

    /// <summary>
    /// Raises the due reminders again after a change of the appointment (its alerts are counted anew).
    /// </summary>
    internal void TriggerReminder(SchedulerAppointment appointment)
    {
        lock (this.syncLock)
        {
            if (appointment.Reminders != null)
            {
                // The appointment's reminders are also the keys of its occurrences' alerts, so
                // this lets every occurrence alert again at its new time.
                this.alertedReminders.RemoveWhere(alert => appointment.Reminders.Contains(alert.Reminder));
            }
        }

        this.TriggerReminder();
    }

    /// <summary>
    /// Stops listening to the reminders of the appointment.
    /// </summary>
    internal void UnWireReminderEvents(SchedulerAppointment appointment)
    {
        if (appointment.Reminders == null)
        {
            return;
        }

        foreach (var reminder in appointment.Reminders)
        {
            reminder.PropertyChanged -= this.OnSchedulerReminderPropertyChanged;
            if (reminder.DataItem is INotifyPropertyChanged notifyItem)
            {
                notifyItem.PropertyChanged -= this.OnReminderItemPropertyChanged;
            }
        }
    }

    /// <summary>
    /// Stops the timer and listening to the reminders.
    /// </summary>
    public void Dispose()
    {
        // The timer is dropped before unwiring, so no pass runs against reminders that are no
        // longer listened to.
        this.timer?.Dispose();
        this.timer = null;
        foreach (var appointment in this.reminderInfo.Appointments)
        {
            this.UnWireReminderEvents(appointment);
        }
    }

    /// <summary>
    /// Gets the reminders of the appointment's occurrences that have not ended, with their alert and start times.
    /// An occurrence's reminder is a copy of the appointment's reminder, for that occurrence.
    /// </summary>
    private IEnumerable<(SchedulerReminder Reminder, DateTime AlertTime, DateTime Start)> GetReminders(SchedulerAppointment appointment, DateTime now)
    {
        if (appointment.Reminders == null || appointment.Reminders.Count == 0)
        {
            yield break;
        }

        // The duration judges whether an occurrence has ended. For example, an occurrence at 09:00
        // lasting 1 h counts until 10:00.
        var duration = appointment.ActualEndTime - appointment.ActualStartTime;
        if (string.IsNullOrEmpty(appointment.RecurrenceRule))
        {
            // An ended appointment raises nothing. A running one whose alert time has passed still
            // alerts.
            if (appointment.ActualEndTime <= now)
            {
                yield break;
            }

            foreach (var reminder in appointment.Reminders.Where(reminder => !reminder.IsDismissed))
            {
                reminder.Appointment = appointment;
                reminder.AlertTime = appointment.ActualStartTime - reminder.TimeBeforeStart;
                yield return (reminder, reminder.AlertTime, appointment.ActualStartTime);
            }

            yield break;
        }

        // the occurrences from those still running now up to the latest alert a week ahead
        var latestLead = appointment.Reminders.Max(reminder => reminder.TimeBeforeStart);
        // For example, at 09:00 with a largest lead of 2 h, the range ends at 11:00 seven days
        // later.
        var rangeEnd = now.Add(latestLead).AddDays(7);
        // Exception dates match on the date alone, so an exception at any time of day removes that
        // day's occurrence.
        var exceptionDates = appointment.RecurrenceExceptionDates?.Select(date => date.Date).ToHashSet() ?? new HashSet<DateTime>();
        // The range starts at today's midnight, so an occurrence that began earlier today and is
        // still running is found.
        var occurrences = SchedulerRecurrenceManager.GetDateTimeOccurrences(appointment.RecurrenceRule, appointment.ActualStartTime, now.Date, rangeEnd, appointment.ActualEndTime, (this.reminderInfo as ISchedulerCommon)?.FirstDayOfWeek ?? DayOfWeek.Sunday);
        foreach (var start in occurrences)
        {
            if (start + duration <= now || exceptionDates.Contains(start.Date))
            {
                continue;
            }

            var occurrence = AppointmentHelper.CloneRecurrenceAppointment(appointment, start == appointment.ActualStartTime ? 0 : 1, start, this.reminderInfo.SchedulerTimeZoneInfo);
            for (var i = 0; i < appointment.Reminders.Count; i++)
            {
                var reminder = appointment.Reminders[i];
                // A dismissed appointment reminder skips every occurrence; a dismissed occurrence
                // reminder skips only its start.
                if (reminder.IsDismissed || this.dismissedOccurrenceReminders.Contains((reminder, start)))
                {
                    continue;
                }

                // The index assumes the clone holds its reminders in the same order and count as
                // the appointment.
                var occurrenceReminder = occurrence.Reminders![i];
                occurrenceReminder.Appointment = occurrence;
                // DataItem links the copy to the appointment's reminder, which is the key of the
                // alerted and dismissed sets.
                occurrenceReminder.DataItem = reminder;
                occurrenceReminder.AlertTime = start - reminder.TimeBeforeStart;
                occurrenceReminder.PropertyChanged += this.OnOccurrenceReminderPropertyChanged;
                yield return (occurrenceReminder, occurrenceReminder.AlertTime, start);
            }
        }
    }

    /// <summary>
    /// Waits for the next alert (or a day at most, for occurrences further ahead).
    /// </summary>
    private void ScheduleNextAlert(DateTime now, DateTime? nextAlert)
    {
        var hasReminders = this.reminderInfo.Appointments.Any(appointment => appointment.Reminders != null && appointment.Reminders.Count > 0);
        if (!hasReminders)
        {
            this.timer?.Change(Timeout.Infinite, Timeout.Infinite);
            return;
        }

        // With no future alert the check runs again a day later. Longer waits are cut to a day, so
        // occurrences beyond this pass's range are found by a later pass. For example, an alert 3
        // days ahead sets the timer to 1 day.
        var dueTime = nextAlert.HasValue ? nextAlert.Value - now : TimeSpan.FromDays(1);
        if (dueTime > TimeSpan.FromDays(1))
        {
            dueTime = TimeSpan.FromDays(1);
        }

        // The timer calls back on a pool thread, so the pass runs on the main thread.
        this.timer ??= new Timer(_ => MainThread.BeginInvokeOnMainThread(() => this.TriggerReminder()));
        // An alert that fell due during the pass gives a negative wait, which is clamped to zero.
        // The timer is one-shot, and every pass sets it again.
        this.timer.Change(dueTime < TimeSpan.Zero ? TimeSpan.Zero : dueTime, Timeout.InfiniteTimeSpan);
    }

    /// <summary>
    /// Gets the current time in the scheduler's time zone (the time zone the appointments' actual times are in).
    /// </summary>
    private DateTime GetNow()
    {
        var now = TimeZoneInfo.ConvertTime(DateTime.UtcNow, TimeZoneInfo.Utc, this.reminderInfo.SchedulerTimeZoneInfo ?? TimeZoneInfo.Local);
        return DateTime.SpecifyKind(now, DateTimeKind.Unspecified);
    }

    private void UpdateReminderProperties(Type reminderType, SchedulerReminderMapping reminderMapping)
    {
        // An empty mapping name, or a name the type lacks, leaves the accessor null, and that
        // value is then never read or written.
        this.timeBeforeStartProperty = string.IsNullOrEmpty(reminderMapping.TimeBeforeStart) ? null : reminderType.GetProperty(reminderMapping.TimeBeforeStart);
        this.isDismissedProperty = string.IsNullOrEmpty(reminderMapping.IsDismissed) ? null : reminderType.GetProperty(reminderMapping.IsDismissed);
    }

    /// <summary>
    /// Writes a dismissed or changed scheduler reminder back to its business object, and counts its alerts anew.
    /// </summary>
    private void OnSchedulerReminderPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (sender is not SchedulerReminder reminder)
        {
            return;
        }

        // Only business objects are written back. An occurrence copy's DataItem is a
        // SchedulerReminder and is skipped.
        if (reminder.DataItem != null && reminder.DataItem is not SchedulerReminder)
        {
            if (e.PropertyName == nameof(SchedulerReminder.IsDismissed) && this.isDismissedProperty?.CanWrite == true)
            {
                this.isDismissedProperty.SetValue(reminder.DataItem, reminder.IsDismissed);
            }
            else if (e.PropertyName == nameof(SchedulerReminder.TimeBeforeStart) && this.timeBeforeStartProperty?.CanWrite == true)
            {
                this.timeBeforeStartProperty.SetValue(reminder.DataItem, reminder.TimeBeforeStart);
            }
        }

        // A new lead changes the alert time, so the appointment's alerts are counted anew and can
        // alert again.
        if (e.PropertyName == nameof(SchedulerReminder.TimeBeforeStart) && reminder.Appointment != null)
        {
            this.TriggerReminder(reminder.Appointment);
        }
    }

    /// <summary>
    /// Keeps the dismissal of one occurrence's reminder.
    /// </summary>
    private void OnOccurrenceReminderPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (sender is SchedulerReminder occurrenceReminder && occurrenceReminder.DataItem is SchedulerReminder reminder && e.PropertyName == nameof(SchedulerReminder.IsDismissed) && occurrenceReminder.IsDismissed)
        {
            lock (this.syncLock)
            {
                // The occurrence start is rebuilt as alert time plus lead, for example 08:45 + 15
                // min = 09:00, matching the key GetReminders checks.
                this.dismissedOccurrenceReminders.Add((reminder, occurrenceReminder.AlertTime + reminder.TimeBeforeStart));
            }
        }
    }

    /// <summary>
    /// Takes a changed business object reminder into its scheduler reminder.
    /// </summary>
    private void OnReminderItemPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // The first reminder of any appointment whose DataItem is this object is taken.
        var reminder = this.reminderInfo.Appointments.Where(appointment => appointment.Reminders != null).SelectMany(appointment => appointment.Reminders!).FirstOrDefault(item => item.DataItem == sender);
        if (reminder == null || sender == null)
        {
            return;
        }

        if (this.timeBeforeStartProperty?.GetValue(sender) is TimeSpan timeBeforeStart)
        {
            reminder.TimeBeforeStart = timeBeforeStart;
        }

        if (this.isDismissedProperty?.GetValue(sender) is bool isDismissed)
        {
            reminder.IsDismissed = isDismissed;
        }
    }
}
