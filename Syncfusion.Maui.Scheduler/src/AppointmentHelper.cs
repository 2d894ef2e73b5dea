/*
 * Turns scheduler appointments into what a view shows. GetVisibleAppointments writes each
 * appointment's ActualStartTime and ActualEndTime from its own times converted into the passed
 * time zone. It expands recurring ones into occurrences cloned by GetRecurrenceAppointments and
 * keeps those overlapping the visible whole days, so it must run before helpers that read those
 * Actual times. The two time-zone converters map in opposite directions between an appointment's
 * own times and its Actual times. Other helpers filter by day or month cell, order for layout,
 * test overlap with padded ends, and clone or compare edited occurrences.
 */
using Microsoft.Maui.Controls.Shapes;
using System.Linq;

namespace Syncfusion.Maui.Scheduler
{

    /// <summary>
    /// The extensions class provides the operations for the schedule appointments.
    /// </summary>
    internal static class AppointmentHelper
    {
        #region Methods

        /// <summary>
        /// Determines whether two appointments are intersect.
        /// </summary>
        /// <param name="view">The scheduler view.</param>
        /// <param name="timeSlotSettings">The time slot settings.</param>
        /// <param name="timeSlotInterval">The time slot interval.</param>
        internal static bool IsIntersectingAppointment(
            SchedulerAppointment currentApp,
            SchedulerAppointment appointment,
            SchedulerView view,
            SchedulerTimeSlotView timeSlotSettings,
            TimeSpan timeSlotInterval)
        {
            // The padding interval is the smaller of the view's minimum appointment duration and
            // the slot interval, so a short appointment is never padded past one slot. A 30-minute
            // minimum with 60-minute slots pads to 30 minutes, while a 90-minute minimum with the
            // same slots pads to 60.
            var interval = timeSlotSettings.MinimumAppointmentDuration;
            if (interval > timeSlotInterval)
            {
                interval = timeSlotInterval;
            }

            // Both end times are padded the same way before comparing, so two very short
            // appointments that are disjoint by their real times can still collide once padded;
            // start times are compared unpadded.
            var currentAppEndTime = GetEndTimeBasedOnMinimumDuration(interval, currentApp, view);
            var appointmentEndTime = GetEndTimeBasedOnMinimumDuration(interval, appointment, view);

            if (currentApp.Equals(appointment))
            {
                return false;
            }

            // Occurrences cloned by CloneRecurrenceAppointment copy their parent's Id, so this
            // check keeps two occurrences of one series with a non-null Id from ever counting as
            // intersecting.
            if (currentApp.Id != null && appointment.Id != null && currentApp.Id.Equals(appointment.Id))
            {
                return false;
            }

            // check if the current appointment Start time is between appointment start time and end time.
            if (currentApp.ActualStartTime < appointmentEndTime && currentApp.ActualStartTime > appointment.ActualStartTime)
            {
                // The range tests here and below use strict comparisons, so touching appointments
                // do not intersect through them: with 9:00–10:00 and a current 10:00–11:00, none
                // passes, and outside the timeline cases below the result is false.
                return true;
            }

            // check if the current appointment end time is between the appointment start time and end time
            if (currentAppEndTime > appointment.ActualStartTime && currentAppEndTime < appointmentEndTime)
            {
                return true;
            }

            // check if the appointment starttime and end time is between the current appointment start time and end time
            if (currentAppEndTime > appointmentEndTime && currentApp.ActualStartTime < appointment.ActualStartTime)
            {
                return true;
            }

            // check if the appointment having same start time or end time
            if (currentApp.ActualStartTime.Equals(appointment.ActualStartTime) || currentAppEndTime.Equals(appointmentEndTime))
            {
                // Equal starts or equal padded ends count as intersecting, which catches identical
                // ranges such as two 9:00–10:00 appointments that the strict tests above miss.
                return true;
            }

            // In TimelineMonth the ends are neither padded nor adjusted, and any shared calendar
            // date among the two starts and ends counts as intersecting, so 9:00–10:00 and
            // 10:00–11:00 on one day do intersect here. In other views accepted by
            // SchedulerViewHelper.IsTimelineView, a shared start date or end date counts only when
            // either appointment is all-day. Everything else reaching this point is not
            // intersecting.
            if (view == SchedulerView.TimelineMonth)
            {
                return (currentApp.ActualStartTime.Date == appointment.ActualStartTime.Date)
                 || (currentAppEndTime.Date == appointmentEndTime.Date)
                 || (currentApp.ActualStartTime.Date == appointmentEndTime.Date)
                 || (currentAppEndTime.Date == appointment.ActualStartTime.Date);
            }
            else if (SchedulerViewHelper.IsTimelineView(view) && (appointment.IsAllDay || currentApp.IsAllDay) && 
                (currentApp.ActualStartTime.Date == appointment.ActualStartTime.Date ||
                currentAppEndTime.Date == appointmentEndTime.Date))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Ensure Current view property change.
        /// </summary>
        /// <param name="visibleDates">List of visible dates in current view.</param>
        /// <param name="appointment">Appointment instance.</param>
        /// <param name="propertyName">Property name of the Appointment changed</param>
        /// <param name="oldValue">Old value of the property in the Appointment.</param>
        /// <param name="isTimeUpdated">Out, reflect updating the start time of appointment is performed.</param>
        /// <param name="isDetailsUpdated">Out, reflect updating the details of the appointment is performed.</param>
        internal static void EnsureCurrentViewPropertyChange(List<DateTime> visibleDates, SchedulerAppointment appointment, string propertyName, object oldValue, out bool isTimeUpdated, out bool isDetailsUpdated,DayOfWeek firstDayOfWeek)
        {
            // Both flags start false, so a property matching none of the cases below, or an
            // appointment outside the visible dates, reports no change.
            isTimeUpdated = false;
            isDetailsUpdated = false;
            // A recurrence rule change is judged by the old rule when one existed, otherwise by
            // the new one. It counts as a time update whenever that rule yields at least one
            // occurrence between the first and last visible dates.
            if (propertyName == nameof(appointment.RecurrenceRule))
            {
                List<DateTime>? occurances = null;
                if (oldValue != null && !string.IsNullOrEmpty(oldValue.ToString()))
                {
                    // FirstOrDefault on an empty list yields DateTime.MinValue, so these casts
                    // give non-null bounds rather than null.
                    occurances = SchedulerRecurrenceManager.GetDateTimeOccurrences((string)oldValue, appointment.ActualStartTime, (DateTime?)visibleDates.FirstOrDefault(), (DateTime?)visibleDates.LastOrDefault(), null, firstDayOfWeek);
                }
                else if (!string.IsNullOrEmpty(appointment.RecurrenceRule))
                {
                    occurances = SchedulerRecurrenceManager.GetDateTimeOccurrences(appointment.RecurrenceRule, appointment.ActualStartTime, (DateTime?)visibleDates.FirstOrDefault(), (DateTime?)visibleDates.LastOrDefault(), null, firstDayOfWeek);
                }

                if (occurances != null && occurances.Count() > 0)
                {
                    isTimeUpdated = true;
                }
            }
            else if(!string.IsNullOrEmpty(appointment.RecurrenceRule))
            {
                // Any other property change on a recurring appointment, display properties
                // included, is reported as a time update rather than a details update. This
                // happens whenever the current rule still has an occurrence in the visible range.
                var occurances = SchedulerRecurrenceManager.GetDateTimeOccurrences(appointment.RecurrenceRule, appointment.ActualStartTime, (DateTime?)visibleDates.FirstOrDefault(), (DateTime?)visibleDates.LastOrDefault(), null, firstDayOfWeek);
                if (occurances != null && occurances.Count() > 0)
                {
                    isTimeUpdated = true;
                }
            }
            else
            {
                // For a non-recurring appointment these display properties, IsAllDay included,
                // raise only isDetailsUpdated. They do so only when the appointment overlaps the
                // visible days.
                if (propertyName == nameof(appointment.Background) || propertyName == nameof(appointment.IsAllDay) || propertyName == nameof(appointment.Location) ||
                    propertyName == nameof(appointment.Notes) || propertyName == nameof(appointment.Subject) || propertyName == nameof(appointment.TextColor) || propertyName == nameof(appointment.Reminders))
                {
                    var start = visibleDates.FirstOrDefault();
                    // The end bound is the last visible date at 23:59:59, reached by adding 23
                    // hours, 59 minutes and then 59 seconds in the call below. visibleDates must
                    // not be empty here because Last throws on an empty list.
                    var end = visibleDates.Last().AddHours(23).AddMinutes(59);
                    if (IsAppointmentWithinVisibleDates(appointment, start, end.AddSeconds(59)))
                    {
                        isDetailsUpdated = true;
                    }
                }
                else if (propertyName == nameof(appointment.ResourceIds))
                {
                    var start = visibleDates.FirstOrDefault();
                    var end = visibleDates.Last().AddHours(23).AddMinutes(59);
                    if (IsAppointmentWithinVisibleDates(appointment, start, end.AddSeconds(59)))
                    {
                        isDetailsUpdated = true;
                    }
                }
                else
                {
                    // Any other property, such as a start or end time, is a time update if the old
                    // value lies in the visible range or the appointment now overlaps it. This way
                    // moving an appointment out of view still reports a change. An oldValue that
                    // is not a DateTime becomes null, and then only the current position is
                    // checked.
                    var oldTime = oldValue as DateTime?;
                    var start = visibleDates.FirstOrDefault();
                    var end = visibleDates.Last().AddHours(23).AddMinutes(59);
                    if ((oldTime != null && SchedulerViewHelper.IsDateWithinVisibleDates(oldTime.Value, start, end.AddSeconds(59))) ||
                        IsAppointmentWithinVisibleDates(appointment, start, end.AddSeconds(59)))
                    {
                        isTimeUpdated = true;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the enddate based on minimum duration
        /// </summary>
        /// <param name="minimumAppointmentDuration">Minimum appointment duration</param>
        /// <param name="appointment">Schedule appointment</param>
        /// <param name="view">Scheduler view</param>
        /// <returns>Return end date based on minimum duration</returns>
        internal static DateTime GetEndTimeBasedOnMinimumDuration(TimeSpan minimumAppointmentDuration, SchedulerAppointment appointment, SchedulerView view)
        {
            var endTime = appointment.ActualEndTime;
            // A non-all-day end exactly at midnight after the start is pulled back to 23:59:59 of
            // the previous day. Subtracting 12 hours lands on that day's noon, whose date is then
            // rebuilt at 23:59:59. For 09:00 to the following midnight, the end becomes 23:59:59
            // on the start day. TimelineMonth and all-day appointments keep their ends.
            if (!appointment.IsAllDay && view != SchedulerView.TimelineMonth && endTime == endTime.Date && appointment.ActualStartTime < endTime)
            {
                // To consider 24 as 11:59 PM.
                endTime = endTime.AddHours(-12);
                endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, 23, 59, 59);
            }

            // A zero minimum or the TimelineMonth view returns the end without any padding.
            if (minimumAppointmentDuration.TotalMinutes == 0 || view == SchedulerView.TimelineMonth)
            {
                return endTime;
            }

            // A shorter appointment is stretched to start plus the minimum if that stays on the
            // start date; otherwise the end is capped at 23:59:59 of the end day. With a 30-minute
            // minimum, 09:00–09:10 becomes 09:00–09:30. For 23:50–23:55, start plus 30 minutes is
            // 00:20 the next day, so the end is capped at 23:59:59.
            if ((endTime - appointment.ActualStartTime) < minimumAppointmentDuration)
            {
                var calEndTime = appointment.ActualStartTime.Add(minimumAppointmentDuration);
                if (calEndTime.Date == appointment.ActualStartTime.Date)
                {
                    endTime = calEndTime;
                }
                else
                {
                    endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, 23, 59, 59);
                }
            }

            return endTime;
        }

        /// <summary>
        /// Gets if the appointment was spanned or not.
        /// </summary>
        /// <param name="appointment">The schedule appointment.</param>
        internal static bool IsSpanned(SchedulerAppointment appointment)
        {
            var start = appointment.ActualStartTime;
            var end = appointment.ActualEndTime;
            // Spanned requires start and end on different dates, plus either all-day or a length
            // of at least 24 hours. A timed appointment from 22:00 to 06:00 the next day lasts 8
            // hours and is not spanned; 08:00 to 08:00 the next day is.
            return (start.Date != end.Date || start.Year != end.Year || start.Month != end.Month)
                && (appointment.IsAllDay || ((end - start).TotalHours >= 24));
        }

        /// <summary>
        /// Orders the appointments based on appointment type and minutes difference.
        /// </summary>
        /// <param name="schedulerAppointments">Scheduler appointments.</param>
        /// <param name="isMonthView">Is it a month view.</param>
        internal static IOrderedEnumerable<SchedulerAppointment> GetOrderedAppointments(IEnumerable<SchedulerAppointment> schedulerAppointments, bool isMonthView = false)
        {
            // OrderByDescending on an already ordered sequence starts a new primary sort, and LINQ
            // ordering is stable, so the last key applied wins. Spanned appointments come first,
            // then all-day ones outside month view, then ascending start, with longer ones first
            // on equal starts. Month view has no all-day key, so there all-day and timed
            // appointments mix by start.
            return isMonthView ? schedulerAppointments.OrderBy(app => app.ActualStartTime).ThenByDescending(app => (app.ActualEndTime - app.ActualStartTime).TotalMinutes).OrderByDescending(app => app.IsSpanned) : schedulerAppointments.OrderBy(app => app.ActualStartTime).ThenByDescending(app => (app.ActualEndTime - app.ActualStartTime).TotalMinutes).OrderByDescending(app => app.IsAllDay).OrderByDescending(app => app.IsSpanned);
        }

        /// <summary>
        /// Gets the parent appointment from the collection.
        /// </summary>
        /// <param name="recurrenceId">Recurrence ID.</param>
        /// <param name="appointments">Scheduler appointments.</param>
        /// <returns>The appointment.</returns>
        internal static object? GetParentAppointment(object? recurrenceId, List<SchedulerAppointment>? appointments)
        {
            // A null id or list yields null, as does an id that no appointment matches.
            if (recurrenceId == null || appointments == null)
            {
                return null;
            }

            // Equals is called on each appointment's Id, so every appointment tested before a
            // match needs a non-null Id. The result is the bound DataItem when there is one,
            // otherwise the SchedulerAppointment itself, which is why the return type is object.
            var app = appointments.FirstOrDefault(app => app.Id!.Equals(recurrenceId));
            if (app == null)
            {
                return null;
            }

            return app.DataItem == null ? app : app.DataItem;
        }

        /// <summary>
        /// Gets the appointments between the specified range in the collection of visible appointments.
        /// </summary>
        /// <param name="visibleAppointments">List of visible appointments.</param>
        /// <param name="startRange">The start range.</param>
        /// <param name="endRange">The end range.</param>
        /// <returns>List of appointments.</returns>
        internal static List<SchedulerAppointment> GetAppointmentsInVisibleAppointments(List<SchedulerAppointment> visibleAppointments, DateTime startRange, DateTime? endRange = null)
        {
            var appLists = new List<SchedulerAppointment>();

            // Without an end, the range is the single start day.
            if (endRange == null)
            {
                endRange = startRange;
            }

            // The range is widened to whole days, 00:00:00 of the start day through 23:59:59 of
            // the end day, so the arguments' times of day are ignored. Matches keep their input
            // order.
            var visibleStart = new DateTime(startRange.Date.Year, startRange.Date.Month, startRange.Date.Day, 0, 0, 0);
            var visibleEnd = new DateTime(endRange.Value.Date.Year, endRange.Value.Date.Month, endRange.Value.Date.Day, 23, 59, 59);

            foreach (var app in visibleAppointments)
            {
                if (IsAppointmentWithinVisibleDates(app, visibleStart, visibleEnd))
                {
                    appLists.Add(app);
                }
            }

            return appLists;
        }

        /// <summary>
        /// Convert the time to scheduler time zone.
        /// </summary>
        /// <param name="date">DateTime value.</param>
        /// <param name="appTimeZone">Appointment time zone.</param>
        /// <param name="schedulerTimeZone">Scheduler time zone.</param>
        /// <returns>DateTime.</returns>
        internal static DateTime ConvertTimeToSchedulerTimeZone(DateTime date, TimeZoneInfo? appTimeZone, TimeZoneInfo schedulerTimeZone)
        {
            // Rebuilding the value drops sub-second parts and sets Kind to Unspecified, which lets
            // TimeZoneInfo.ConvertTime accept it for any source zone.
            var localTime = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, DateTimeKind.Unspecified);
            if (appTimeZone == TimeZoneInfo.Local && schedulerTimeZone == TimeZoneInfo.Local)
            {
                return localTime;
            }
            // When both zones are Local the value is returned as is. Past that point, a null zone
            // counts as Local.
            appTimeZone ??= TimeZoneInfo.Local;
            schedulerTimeZone ??= TimeZoneInfo.Local;

            // The input is read as a time in the scheduler zone and converted into the appointment
            // zone, the reverse of ConvertTimeToAppointmentTimeZone. If only the scheduler zone is
            // non-local, the target is UTC instead. With a UTC scheduler zone and a fixed UTC+5
            // appointment zone, 05:00 becomes 10:00. CloneRecurrenceAppointment uses this to
            // rebuild StartTime and EndTime from occurrence times.
            if (appTimeZone != TimeZoneInfo.Local)
                localTime = TimeZoneInfo.ConvertTime(localTime, schedulerTimeZone, appTimeZone);
            else if (schedulerTimeZone != TimeZoneInfo.Local)
                localTime = TimeZoneInfo.ConvertTime(localTime, schedulerTimeZone, TimeZoneInfo.Utc);
            return localTime;
        }

        /// <summary>
        /// Convert the time to appointment time zone.
        /// </summary>
        /// <param name="date">DateTime value.</param>
        /// <param name="appTimeZone">Appointment time zone.</param>
        /// <param name="schedulerTimeZone">Scheduler time zone.</param>
        /// <returns>DateTime</returns>
        internal static DateTime ConvertTimeToAppointmentTimeZone(DateTime date, TimeZoneInfo? appTimeZone, TimeZoneInfo schedulerTimeZone)
        {
            // Same normalization as ConvertTimeToSchedulerTimeZone: whole seconds and Unspecified
            // kind.
            var localTime = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, DateTimeKind.Unspecified);
            if (appTimeZone == TimeZoneInfo.Local && schedulerTimeZone == TimeZoneInfo.Local)
            {
                return localTime;
            }

            appTimeZone ??= TimeZoneInfo.Local;
            schedulerTimeZone ??= TimeZoneInfo.Local;

            // The input is read as a time in the appointment zone and converted into the scheduler
            // zone. A Local appointment zone makes the input be treated as UTC when the scheduler
            // zone is non-local. With a fixed UTC+5 appointment zone and a UTC scheduler zone,
            // 10:00 becomes 05:00, undoing the other converter's example. ConvertTime throws for a
            // time invalid in the source zone, such as one inside a daylight-saving gap.
            if (appTimeZone != TimeZoneInfo.Local)
                localTime = TimeZoneInfo.ConvertTime(localTime, appTimeZone, schedulerTimeZone);
            else if (schedulerTimeZone != TimeZoneInfo.Local)
                localTime = TimeZoneInfo.ConvertTime(localTime, TimeZoneInfo.Utc, schedulerTimeZone);
            return localTime;
        }

        /// <summary>
        /// Gets the visible appointments.
        /// </summary>
        /// <param name="visibleStartDate">Visible start date.</param>
        /// <param name="visibleEndDate">Visible end date.</param>
        /// <param name="appointments">Appointment collection.</param>
        /// <param name="timeZone">Time zone.</param>
        /// <param name="firstDayOfWeek">FirstDayOfWeek.</param>
        internal static List<SchedulerAppointment> GetVisibleAppointments(DateTime visibleStartDate, DateTime visibleEndDate, List<SchedulerAppointment>? appointments, TimeZoneInfo timeZone, DayOfWeek firstDayOfWeek)
        {
            var appList = new List<SchedulerAppointment>();
            // A null collection yields an empty list, never null.
            if (appointments == null)
            {
                return appList;
            }

            var visibleStart = new DateTime(visibleStartDate.Date.Year, visibleStartDate.Date.Month, visibleStartDate.Date.Day, 0, 0, 0);
            var visibleEnd = new DateTime(visibleEndDate.Date.Year, visibleEndDate.Date.Month, visibleEndDate.Date.Day, 23, 59, 59);
            foreach (var appointment in appointments)
            {
                // Each appointment's ActualStartTime and ActualEndTime are overwritten here, so
                // anything reading them must run after this method. All-day appointments keep
                // their raw times with no zone conversion.
                appointment.ActualStartTime = appointment.IsAllDay ? appointment.StartTime : AppointmentHelper.ConvertTimeToAppointmentTimeZone(appointment.StartTime, appointment.StartTimeZone, timeZone);
                appointment.ActualEndTime = appointment.IsAllDay ? appointment.EndTime : AppointmentHelper.ConvertTimeToAppointmentTimeZone(appointment.EndTime, appointment.EndTimeZone, timeZone);
                var items = new List<SchedulerAppointment>();

                // A recurring appointment contributes its cloned occurrences instead of itself; a
                // non-recurring one is tested directly against the range.
                if (!string.IsNullOrEmpty(appointment.RecurrenceRule))
                {
                    GetRecurrenceAppointments(appointment, visibleStart, visibleEnd, items, firstDayOfWeek, timeZone);
                }
                else
                {
                    items.Add(appointment);
                }

                foreach (var app in items)
                {
                    if (IsAppointmentWithinVisibleDates(app, visibleStart, visibleEnd))
                    {
                        var start = app.ActualStartTime;
                        var end = app.ActualEndTime;
                        // IsSpanned is recomputed only for appointments that cross a date
                        // boundary, start before they end, and are not already marked spanned. A
                        // flag that is already true is left unchanged.
                        if ((start.Date != end.Date || start.Year != end.Year || start.Month != end.Month) && start < end && !app.IsSpanned)
                        {
                            app.IsSpanned = IsSpanned(app);
                        }

                        appList.Add(app);
                    }
                }
            }

            return appList;
        }

        /// <summary>
        /// Check if the reminder of an appointment is dismissed because recurrence date.
        /// </summary>
        /// <param name="changedOccurence">The schedule appointment.</param>
        /// <param name="patternOcurrence">The master appointment.</param>
        /// <param name="firstDayOfWeek">First day of the week.</param>
        internal static bool IsReminderDismissed(SchedulerAppointment changedOccurence, SchedulerAppointment patternOcurrence, DayOfWeek firstDayOfWeek)
        {
            var differsFromPattern = false;
            // With exception dates, the walk stops at the first occurrence on the changed
            // occurrence's date, where a different time of day marks a change. It also stops at
            // the first occurrence after that date, where a start or end date other than that
            // occurrence's date marks a move. If neither is found, no change is recorded. Without
            // exception dates, only the times of day are compared.
            if (patternOcurrence.ActualRecurrenceExceptionDates != null && patternOcurrence.ActualRecurrenceExceptionDates.Count > 0)
            {
               var  dateTimeCollection = RecurrenceHelperEngine.GetRecurrenceDateTimeOccurrences(patternOcurrence, firstDayOfWeek);
                foreach (var exceptionDate in dateTimeCollection)
                {
                    if (changedOccurence.ActualStartTime.Date == exceptionDate.Date)
                    {
                        differsFromPattern = patternOcurrence.StartTime.TimeOfDay != changedOccurence.StartTime.TimeOfDay || patternOcurrence.EndTime.TimeOfDay != changedOccurence.EndTime.TimeOfDay;
                        break;
                    }
                    else if (changedOccurence.ActualStartTime.Date < exceptionDate.Date)
                    {
                        differsFromPattern = exceptionDate.Date != changedOccurence.StartTime.Date || exceptionDate.Date != changedOccurence.EndTime.Date;
                        break;
                    }
                }
            }
            else
                differsFromPattern = patternOcurrence.StartTime.TimeOfDay != changedOccurence.StartTime.TimeOfDay || patternOcurrence.EndTime.TimeOfDay != changedOccurence.EndTime.TimeOfDay;

            // Any difference in timing, zones, all-day state, subject, notes, location, resources,
            // text color or background counts as a change. A changed occurrence never reports a
            // dismissed reminder.
            differsFromPattern = !(!differsFromPattern && patternOcurrence.StartTimeZone == changedOccurence.StartTimeZone && patternOcurrence.EndTimeZone == changedOccurence.EndTimeZone
                && patternOcurrence.IsAllDay == changedOccurence.IsAllDay && patternOcurrence.Subject == changedOccurence.Subject
                && patternOcurrence.Notes == changedOccurence.Notes && patternOcurrence.Location == changedOccurence.Location
                && patternOcurrence.ResourceIds == changedOccurence.ResourceIds
                && patternOcurrence.TextColor == changedOccurence.TextColor && patternOcurrence.Background == changedOccurence.Background);

            if (differsFromPattern)
            {
                return false;
            }

            // Reminders are compared only when both sides have some. The pattern's non-dismissed
            // reminders must match the occurrence's reminders in number, then TimeBeforeStart must
            // match position by position. Finally, any position whose IsDismissed differs returns
            // true.
            if (patternOcurrence.Reminders != null && patternOcurrence.Reminders.Count > 0 && changedOccurence.Reminders != null && changedOccurence.Reminders.Count > 0)
            {
                var visibleReminders = patternOcurrence.Reminders.Where(r => !r.IsDismissed);
                if (visibleReminders.Count() != changedOccurence.Reminders.Count)
                {
                    return false;
                }

                if (visibleReminders.Count() == changedOccurence.Reminders.Count && changedOccurence.Reminders.Count > 0)
                {
                    // Both loops index the pattern's full Reminders list, dismissed ones included,
                    // not visibleReminders. For example, take a pattern with 15- and 5-minute
                    // reminders, none dismissed, and an occurrence with the same two whose first
                    // is dismissed. Counts and times match, the first IsDismissed differs, and the
                    // result is true.
                    for (var j = 0; j < changedOccurence.Reminders.Count; j++)
                    {
                        if (patternOcurrence.Reminders[j].TimeBeforeStart != changedOccurence.Reminders[j].TimeBeforeStart)
                        {
                            return false;
                        }
                    }

                    for (var j = 0; j < changedOccurence.Reminders.Count; j++)
                    {
                        if (patternOcurrence.Reminders[j].IsDismissed != changedOccurence.Reminders[j].IsDismissed)
                        {
                            return true;
                        }
                    }
                }
            }

            // Reaching here means the reminders match in every compared respect, or one side has
            // none, so no dismissal is reported.
            return false;
        }

        /// <summary>
        /// Clones the recurrence appointment.
        /// </summary>
        /// <param name="appointment">Recurrence parent appointment.</param>
        /// <param name="recurrenceIndex">Recurrence index.</param>
        /// <param name="recursiveDate">Recurs on date.</param>
        /// <param name="timeZone">Time zone.</param>
        /// <returns>Cloned appointment.</returns>
        internal static SchedulerAppointment CloneRecurrenceAppointment(SchedulerAppointment appointment, int recurrenceIndex, DateTime recursiveDate, TimeZoneInfo timeZone)
        {
            // The clone takes the parent's Id, rule and exception date collections, with
            // ActualStartTime set to the occurrence time; RecurrenceId is not set.
            SchedulerAppointment recursiveAppointment = new()
            {
                DataItem = appointment.DataItem,
                Subject = appointment.Subject,
                ActualStartTime = recursiveDate,
                RecurrenceExceptionDates = appointment.RecurrenceExceptionDates,
                ActualRecurrenceExceptionDates = appointment.ActualRecurrenceExceptionDates,
                RecurrenceRule = appointment.RecurrenceRule,
                IsAllDay = appointment.IsAllDay,
                IsReadOnly = appointment.IsReadOnly,
                Id = appointment.Id,
                StartTimeZone = appointment.StartTimeZone,
                EndTimeZone = appointment.EndTimeZone,
                Notes = appointment.Notes,
                Location = appointment.Location,
                ResourceIds = appointment.ResourceIds,
                Background = appointment.Background,
                TextColor = appointment.TextColor
            };

            if (appointment.Reminders != null)
            {
                // Reminders are rebuilt as new objects, so dismissing one on an occurrence leaves
                // the parent's reminder objects unchanged. Each copy still points to the original
                // reminder's Appointment and DataItem.
                recursiveAppointment.Reminders = [];
                foreach (var reminder in appointment.Reminders)
                {
                    var clonedReminder = new SchedulerReminder
                    {
                        TimeBeforeStart = reminder.TimeBeforeStart,
                        IsDismissed = reminder.IsDismissed,
                        AlertTime = reminder.AlertTime,
                        Appointment = reminder.Appointment,
                        DataItem = reminder.DataItem
                    };
                    recursiveAppointment.Reminders.Add(clonedReminder);
                }
            }
            // StartTime is mapped back from the occurrence time through
            // ConvertTimeToSchedulerTimeZone, except for all-day appointments. The end keeps the
            // parent's length, so a 09:00–10:30 parent with an occurrence at 09:00 on a later day
            // ends at 10:30 that day.
            recursiveAppointment.StartTime = recursiveAppointment.IsAllDay ? recursiveAppointment.ActualStartTime : ConvertTimeToSchedulerTimeZone(recursiveAppointment.ActualStartTime, recursiveAppointment.StartTimeZone, timeZone);
            recursiveAppointment.ActualEndTime = recursiveAppointment.ActualStartTime.Add(appointment.ActualEndTime - appointment.ActualStartTime);
            recursiveAppointment.EndTime = recursiveAppointment.IsAllDay ? recursiveAppointment.ActualEndTime : ConvertTimeToSchedulerTimeZone(recursiveAppointment.ActualEndTime, recursiveAppointment.EndTimeZone, timeZone);

            recursiveAppointment.IsSpanned = IsSpanned(recursiveAppointment);
            // Index 0, used for the occurrence falling on the series start, gives Pattern; any
            // other index gives Occurrence.
            recursiveAppointment.Type = recurrenceIndex == 0 ? SchedulerAppointmentType.Pattern : SchedulerAppointmentType.Occurrence;
            return recursiveAppointment;
        }

        /// <summary>
        /// Gets the clone of scheduler appointment.
        /// </summary>
        /// <param name="selectedAppointment">Schedule appointment.</param>
        /// <param name="startDate">Start date.</param>
        /// <param name="endDate">End date.</param>
        /// <returns>Appointment.</returns>
        internal static SchedulerAppointment CloneSchedulerAppointment(SchedulerAppointment selectedAppointment, DateTime? startDate = null, DateTime? endDate = null)
        {
            // A field-by-field copy in which only ActualStartTime and ActualEndTime can be
            // replaced; StartTime and EndTime still come from the source. Unlike
            // CloneRecurrenceAppointment, Reminders is assigned directly rather than rebuilt
            // reminder by reminder, and RecurrenceId is copied.
            return new SchedulerAppointment
            {
                ActualStartTime = startDate.HasValue ? startDate.Value : selectedAppointment.ActualStartTime,
                ActualEndTime = endDate.HasValue ? endDate.Value : selectedAppointment.ActualEndTime,
                Subject = selectedAppointment.Subject, 
                StartTime = selectedAppointment.StartTime,
                EndTime = selectedAppointment.EndTime,
                IsSpanned = selectedAppointment.IsSpanned,
                RecurrenceExceptionDates = selectedAppointment.RecurrenceExceptionDates,
                RecurrenceId = selectedAppointment.RecurrenceId,
                RecurrenceRule = selectedAppointment.RecurrenceRule,
                IsAllDay = selectedAppointment.IsAllDay,
                IsReadOnly = selectedAppointment.IsReadOnly,
                Id = selectedAppointment.Id,
                Notes = selectedAppointment.Notes,
                Location = selectedAppointment.Location,
                ResourceIds = selectedAppointment.ResourceIds,
                StartTimeZone = selectedAppointment.StartTimeZone,
                EndTimeZone = selectedAppointment.EndTimeZone,
                Background = selectedAppointment.Background,
                TextColor = selectedAppointment.TextColor,
                DataItem = selectedAppointment.DataItem,
                Type = selectedAppointment.Type,
                ActualRecurrenceExceptionDates = selectedAppointment.ActualRecurrenceExceptionDates,
                Reminders = selectedAppointment.Reminders,
            };
        }

        /// <summary>
        /// Save changes on an pattern appointment.
        /// </summary>
        /// <param name="editedOccurrence">The edited appointment.</param>
        internal static SchedulerAppointment CreateNewChangedOccurrence(SchedulerAppointment editedOccurrence)
        {
            // Builds a standalone appointment from an edited occurrence, copying its times, zones
            // and display properties but not DataItem or RecurrenceId.
            SchedulerAppointment newAppointment = new SchedulerAppointment();
            newAppointment.Subject = editedOccurrence.Subject;
            newAppointment.StartTime = editedOccurrence.StartTime;
            newAppointment.EndTime = editedOccurrence.EndTime;
            newAppointment.ActualStartTime = editedOccurrence.ActualStartTime;
            newAppointment.ActualEndTime = editedOccurrence.ActualEndTime;
            newAppointment.Location = editedOccurrence.Location;
            newAppointment.Notes = editedOccurrence.Notes;
            newAppointment.StartTimeZone = editedOccurrence.StartTimeZone;
            newAppointment.EndTimeZone = editedOccurrence.EndTimeZone;
            newAppointment.Background = editedOccurrence.Background;
            newAppointment.TextColor = editedOccurrence.TextColor;
            newAppointment.IsAllDay = editedOccurrence.IsAllDay;

            // A new Guid is issued only when the edited Id is a Guid, so the result does not share
            // the series Id that IsIntersectingAppointment and GetParentAppointment match on. Any
            // other Id type leaves Id unset.
            if (editedOccurrence.Id != null && editedOccurrence.Id.GetType() == typeof(Guid))
            {
                newAppointment.Id = Guid.NewGuid();
            }

            newAppointment.Type = SchedulerAppointmentType.ChangedOccurrence;
            // An empty RecurrenceRule keeps GetVisibleAppointments from expanding this appointment
            // as a series. Reminders is assigned directly from the edited occurrence.
            newAppointment.RecurrenceRule = string.Empty;
            newAppointment.ResourceIds = editedOccurrence.ResourceIds;
            newAppointment.Reminders = editedOccurrence.Reminders;
            return newAppointment;
        }

        /// <summary>
        /// Checks whether the appointment fall within the visible dates.
        /// </summary>
        /// <param name="app">The schedule appointment.</param>
        /// <param name="visibleStart">The visible start date.</param>
        /// <param name="visibleEnd">The visible end date.</param>
        internal static bool IsAppointmentWithinVisibleDates(SchedulerAppointment app, DateTime visibleStart, DateTime visibleEnd)
        {
            var start = app.ActualStartTime;
            var end = app.ActualEndTime;
            // A start after the range start must also be strictly before the range end, so an
            // appointment starting exactly at visibleEnd is excluded. A start at or before the
            // range start matches when it equals it or the end reaches it. For a 00:00:00–23:59:59
            // range, 22:00 the day before to 00:00 matches, but one ending at 23:00 the day before
            // does not.
            if (start > visibleStart)
            {
                if (start < visibleEnd)
                {
                    return true;
                }
            }
            else
            {
                if (start.Equals(visibleStart))
                {
                    return true;
                }

                if (end >= visibleStart)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the Cell Appointments.
        /// </summary>
        /// <param name="visibleAppointments">The visible appointments.</param>
        /// <param name="dateTime">The date time.</param>
        internal static List<SchedulerAppointment>? GetMonthCellAppointments(List<SchedulerAppointment>? visibleAppointments, DateTime dateTime)
        {
            // && binds tighter than ||, so an appointment belongs to the cell in three cases. It
            // starts on the date, or it ends on the date and is all-day or ends after midnight, or
            // it starts before and ends after the date. A timed appointment from 22:00 the day
            // before to 00:00 is therefore left out. A null list returns null.
            return visibleAppointments?.FindAll(a => a.ActualStartTime.Date == dateTime.Date || a.ActualEndTime.Date == dateTime.Date && (a.IsAllDay || a.ActualEndTime.TimeOfDay.TotalMilliseconds > 0) || (a.ActualStartTime.Date < dateTime.Date && a.ActualEndTime.Date > dateTime.Date));
        }

        /// <summary>
        /// Gets the appointment foreground color.
        /// </summary>
        /// <param name="appointmentForeground">The appointment foreground color.</param>
        /// <param name="background">The appointment background.</param>
        internal static Color GetAppointmentForeground(Brush background, Color appointmentForeground)
        {
            // An explicit foreground other than Transparent wins. Otherwise the color is derived
            // from the background, and a background that is not a SolidColorBrush passes null to
            // GetContrastColor.
            if (appointmentForeground != Colors.Transparent)
            {
                return appointmentForeground;
            }

            return SchedulerViewHelper.GetContrastColor((background as SolidColorBrush)?.Color);
        }

        #endregion


        /// <summary>
        /// Gets recurrence appointment, clones that appointment based on the occurences and add to the appointments list.
        /// </summary>
        /// <param name="appointment">Recurrence appointment.</param>
        /// <param name="visibleStartDate">Visible start date.</param>
        /// <param name="visibleEndDate">Visible end date.</param>
        /// <param name="appointments">Collection of appointment.</param>
        /// <param name="firstDayOfWeek">First day of week.</param>
        /// <param name="timeZone">Time zone.</param>
		private static void GetRecurrenceAppointments(SchedulerAppointment appointment, DateTime visibleStartDate, DateTime visibleEndDate, List<SchedulerAppointment> appointments, DayOfWeek firstDayOfWeek, TimeZoneInfo timeZone)
		{
            var start = appointment.ActualStartTime;
            // Occurrence starts after the visible end. so no need to generate
            if (start > visibleEndDate)
            {
                return;
            }

            string str = appointment.RecurrenceRule;

			// Count and until are mutually exclusive.
			if (!str.Contains("COUNT") && !str.Contains("UNTIL"))
			{
				// A rule with neither COUNT nor UNTIL gets the visible end date appended in
				// yyyyMMdd form so expansion stops there. Only the local copy str changes;
				// appointment.RecurrenceRule is untouched.
				string until = ";UNTIL=" + visibleEndDate.ToString("yyyyMMdd");
				str = str + until;
			}

            DateTime? untilDate = null;
            // The original rule is split on '=', ';' and ',' so the token after UNTIL is its
            // value. The UNTIL appended above is not parsed here, because these checks read
            // appointment.RecurrenceRule.
            var items = appointment.RecurrenceRule.Split('=', ';', ',');

            if (appointment.RecurrenceRule.Contains("UNTIL"))
            {
                var untilString = items[Array.IndexOf(items, "UNTIL") + 1];
                untilDate = RecurrenceHelperEngine.GetUntilDate(untilString);
            }

            // A series with its own UNTIL is skipped when that value does not parse, when it
            // starts at or after the visible end, or when the visible range begins at or after the
            // UNTIL date.
            if (appointment.RecurrenceRule.Contains("UNTIL") && (untilDate == null || start >= visibleEndDate || visibleStartDate >= untilDate))
            {
                return;
            }

            // Exception dates are rebuilt before filtering so they follow the current
            // RecurrenceExceptionDates and time zone. Occurrences whose date is listed are dropped
            // below.
            var occurrences = SchedulerRecurrenceManager.GetDateTimeOccurrences(str, appointment.ActualStartTime, visibleStartDate, visibleEndDate, appointment.ActualEndTime, firstDayOfWeek);
            ResetActualRecurrenceExceptionDates(appointment, timeZone);
            var i = 0;
            foreach (var occurrence in occurrences)
            {
                if (appointment.ActualRecurrenceExceptionDates.Contains(occurrence.Date))
                {
                    continue;
                }

                // i counts only added occurrences, so skipped exceptions use up no index. The
                // occurrence equal to the series start gets 0 and becomes Pattern; the rest get i
                // + 1. Occurrences are appended to the caller's list in the order
                // GetDateTimeOccurrences returns them.
                SchedulerAppointment occurrenceObject = CloneRecurrenceAppointment(appointment, occurrence == start ? 0 : i + 1, occurrence, timeZone);
                i++;
                appointments.Add(occurrenceObject);
            }
        }

        /// <summary>
        /// reset ActualRecurrenceExceptionDates property along with the RecurrenceExceptionDates in Appointment.
        /// </summary>
        /// <param name="nativeAppointment">Appointment native type value</param>
        /// <param name="timeZone">Time zone</param>
        private static void ResetActualRecurrenceExceptionDates(SchedulerAppointment? nativeAppointment, TimeZoneInfo timeZone)
        {
            // A null appointment is ignored.
            if (nativeAppointment == null)
            {
                return;
            }

            // The list is cleared before the early return, so removing every exception date also
            // empties ActualRecurrenceExceptionDates; the list must be non-null.
            nativeAppointment.ActualRecurrenceExceptionDates.Clear();
            if (nativeAppointment.RecurrenceExceptionDates == null || nativeAppointment.RecurrenceExceptionDates.Count == 0)
            {
                return;
            }

            foreach (var exceptionDate in nativeAppointment.RecurrenceExceptionDates)
            {
                // Each exception date goes through ConvertTimeToAppointmentTimeZone with Local as
                // the appointment zone. It stays unchanged when the scheduler zone is Local;
                // otherwise it is read as UTC and converted to the scheduler zone. It is then cut
                // to its date for the date-only match in GetRecurrenceAppointments.
                nativeAppointment.ActualRecurrenceExceptionDates.Add(AppointmentHelper.ConvertTimeToAppointmentTimeZone(exceptionDate, TimeZoneInfo.Local, timeZone).Date);
            }
        }
    }
}
