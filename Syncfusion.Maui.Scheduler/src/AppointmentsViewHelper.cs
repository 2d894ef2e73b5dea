using System;
using System.Collections.Generic;
using System.Linq;
#if __IOS__
using CoreAnimation;
using CoreGraphics;
using Foundation;
using UIKit;
#else
#endif
namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Helper class for appointment view arrangement.
    /// </summary>
    internal static class AppointmentsViewHelper
    {
        /// <summary>
        /// Updates the days view time slot and all day appointments collection.
        /// </summary>
        /// <param name="schedulerViewInfo">The instance of the days view.</param>
        /// <param name="visibleAppointments">The appointment collections those need to be updated in all day panel and time slot views.</param>
        /// <returns>The appointment views information that needs to be displayed.</returns>
        internal static List<AppointmentViewInfo> UpdateDaysAppointmentsViewInfo(ISchedulerViewInfo schedulerViewInfo, List<SchedulerAppointment> visibleAppointments)
        {
            var appViewInfoCollection = new List<AppointmentViewInfo>();
            if (visibleAppointments == null || visibleAppointments.Count == 0)
            {
                return appViewInfoCollection;
            }

            var appointmentDictionary = new Dictionary<int, List<AppointmentViewInfo>>();
            var virtualView = new List<AppointmentViewInfo>();
            int row = 1;
#pragma warning disable S2971 // "IEnumerables" should be simplified
            var app = visibleAppointments.GetRange(0, visibleAppointments.Count);
#pragma warning restore S2971 // "IEnumerables" should be simplified
            var timeInterval = TimeSpan.FromMinutes(SchedulerViewHelper.GetTimeInterval(schedulerViewInfo.DaysView));

            int rowIndex = 0;

            foreach (var appointment in app)
            {
                if (schedulerViewInfo.View == SchedulerView.WorkWeek && schedulerViewInfo.DaysView.NonWorkingDays.ToString().Contains(appointment.ActualStartTime.DayOfWeek.ToString()))
                {
                    continue;
                }

                var appointmentView = new AppointmentViewInfo(appointment, -1, -1, -1);
                appViewInfoCollection.Add(appointmentView);
                rowIndex++;

                // Clear the widget appointments fit in the same rect.
                List<AppointmentViewInfo>? maxList = null;
                for (int index = 0; index < row; index++)
                {
                    bool? intersect = false;
                    foreach (var alreadyAdded in virtualView)
                    {
                        if (alreadyAdded.Position != index)
                        {
                            continue;
                        }

                        if (alreadyAdded.Appointment == null)
                        {
                            continue;
                        }

                        if (AppointmentHelper.IsIntersectingAppointment(alreadyAdded.Appointment, appointment, schedulerViewInfo.View, schedulerViewInfo.DaysView, timeInterval))
                        {
                            intersect = true;
                            if (maxList == null)
                            {
                                foreach (int key in appointmentDictionary.Keys)
                                {
                                    var itemColl = appointmentDictionary[key];
                                    if (itemColl.Contains(alreadyAdded))
                                    {
                                        maxList = itemColl;
                                        break;
                                    }
                                }

                                if (maxList == null)
                                {
                                    maxList = new List<AppointmentViewInfo>();
                                    appointmentDictionary.Add(appointmentDictionary.Keys.Count, maxList);
                                }
                            }

                            break;
                        }
                    }

                    if (intersect == false && appointmentView.Position == -1)
                    {
                        appointmentView.Position = index;
                    }
                }

                virtualView.Add(appointmentView);
                if (appointmentView.Position == -1)
                {
                    int maxCount = 0;
                    if (maxList == null)
                    {
                        maxList = new List<AppointmentViewInfo>();
                        appointmentDictionary.Add(appointmentDictionary.Keys.Count, maxList);
                    }
                    else if (maxList.Count > 0)
                    {
                        maxCount = maxList.Max(appView => appView.MaxPosition);
                    }

                    maxList.Add(appointmentView);
                    foreach (var appView in maxList)
                    {
                        appView.MaxPosition = maxCount + 1;
                    }

                    appointmentView.Position = maxCount;

                    row = row <= maxCount ? maxCount + 1 : row;
                }
                else
                {
                    int maxCount = 1;
                    if (maxList == null)
                    {
                        maxList = new List<AppointmentViewInfo>();
                        appointmentDictionary.Add(appointmentDictionary.Keys.Count, maxList);
                    }
                    else if (maxList.Count > 0)
                    {
                        maxCount = maxList.Max(appView => appView.MaxPosition);
                        if (appointmentView.Position == maxCount)
                        {
                            maxCount++;
                        }
                    }

                    maxList.Add(appointmentView);
                    foreach (var appView in maxList)
                    {
                        appView.MaxPosition = maxCount;
                    }

                    row = row <= maxCount ? maxCount + 1 : row;
                }

                maxList = null;
            }

            appointmentDictionary.Clear();

            return appViewInfoCollection;
        }

        /// <summary>
        /// Checks appointments for span all together and splits the appointments by days.
        /// </summary>
        /// <param name="visibleDates">The collection of visible dates.</param>
        /// <param name="appointments">The appointment collection to be arranged in days panel view.</param>
        /// <param name="splittedSpanAppointmentsInfo">The dictionary holding appointment and it's split appointments collection.</param>
        internal static void SplitDaysViewSpanAppointments(List<DateTime> visibleDates, ref List<SchedulerAppointment> appointments, ref Dictionary<SchedulerAppointment, List<SchedulerAppointment>> splittedSpanAppointmentsInfo)
        {
            if (splittedSpanAppointmentsInfo.Count > 0)
            {
                splittedSpanAppointmentsInfo.Clear();
            }

            var appsWithinSameDay = appointments.FindAll(a => a.ActualStartTime.Date != a.ActualEndTime.Date && (a.ActualEndTime - a.ActualStartTime).Days == 0 && a.IsAllDay == false);
            if (appsWithinSameDay == null || appsWithinSameDay.Count == 0)
            {
                return;
            }

            foreach (var appointment in appsWithinSameDay)
            {
                var splittedApp = new List<SchedulerAppointment>();
                int startIndex = visibleDates.FindIndex(d => d.Date == appointment.ActualStartTime.Date);
                int endIndex = visibleDates.FindIndex(d => d.Date == appointment.ActualEndTime.Date);
                if (startIndex != -1)
                {
                    var end = new DateTime(appointment.ActualStartTime.Year, appointment.ActualStartTime.Month, appointment.ActualStartTime.Day, 23, 59, 59, 59);
                    splittedApp.Add(AppointmentHelper.CloneSchedulerAppointment(appointment, appointment.ActualStartTime, end));
                }

                if (endIndex != -1 && appointment.ActualEndTime.TimeOfDay.TotalMilliseconds > 0)
                {
                    splittedApp.Add(AppointmentHelper.CloneSchedulerAppointment(appointment, appointment.ActualEndTime.Date, appointment.ActualEndTime));
                }

                appointments.Remove(appointment);
                appointments.AddRange(splittedApp);
                splittedSpanAppointmentsInfo.Add(appointment, splittedApp);
            }
        }

        /// <summary>
        /// Removes the appointments that are exist outside the time slot view setup range values.
        /// </summary>
        /// <param name="appointments">The appointments collectiondisplayed in the days view.</param>
        /// <param name="timeSlotViewSettings">Time slot view settings.</param>
        internal static void RemoveInvalidTimeAppointments(List<SchedulerAppointment> appointments, SchedulerTimeSlotView timeSlotViewSettings)
        {
            var startHour = TimeSpan.FromHours(timeSlotViewSettings.StartHour);
            var endHour = TimeSpan.FromHours(timeSlotViewSettings.EndHour);

            bool isDefaultMinimumDuration = timeSlotViewSettings.MinimumAppointmentDuration == default;
            appointments.RemoveAll(a => !a.IsAllDay && !a.IsSpanned && !(isDefaultMinimumDuration && a.ActualStartTime.Equals(a.ActualEndTime)) &&
            (((a.ActualStartTime.TimeOfDay < startHour && a.ActualEndTime.TimeOfDay <= startHour) ||
                   (a.ActualStartTime.TimeOfDay >= endHour && a.ActualEndTime.TimeOfDay >= endHour)) ||
                    (a.ActualStartTime.Date != a.ActualEndTime.Date && a.ActualStartTime.TimeOfDay >= endHour && a.ActualEndTime.TimeOfDay <= startHour)));
        }

        /// <summary>
        /// Returns the actual appointment view rect bounds of the given appointment view information.
        /// </summary>
        /// <param name="schedulerViewInfo">The interface instance of the scheduler view.</param>
        /// <param name="visibleDates">The collection of visible dates.</param>
        /// <param name="appointmentViewInfo">The appointment view info.</param>
        /// <param name="minimumAppointmentDuration">The minimum appointment duration.</param>
        /// <param name="cellWidth">The width of the day cell.</param>
        /// <param name="slotAppointmentWidth">The slot appointment width.</param>
        /// <param name="height">The visible height.</param>
        /// <param name="hourHeight">The one hour height.</param>
        /// <param name="startPosition">The start position.</param>
        /// <param name="totalViewWidth">The total view width.</param>
        /// <param name="startHour">The start hour.</param>
        /// <param name="endHour">The end hour.</param>
        /// <returns>Appointment view rect bounds.</returns>
        internal static Microsoft.Maui.Graphics.Rect GetDaysViewAppointmentViewPosition(
            ISchedulerViewInfo schedulerViewInfo,
            List<DateTime> visibleDates,
            AppointmentViewInfo appointmentViewInfo,
            TimeSpan minimumAppointmentDuration,
            double cellWidth,
            double slotAppointmentWidth,
            double height,
            double hourHeight,
            double startPosition,
            double totalViewWidth,
            TimeSpan startHour,
            TimeSpan endHour)
        {
            var apprect = new Microsoft.Maui.Graphics.Rect();
            if (appointmentViewInfo.Appointment == null)
            {
                return apprect;
            }

            var appointment = appointmentViewInfo.Appointment;

            var appStartTime = appointment.ActualStartTime.TimeOfDay < startHour ? appointment.ActualStartTime.Date.Add(startHour) : appointment.ActualStartTime;
            var appEndTime = appointment.ActualEndTime.TimeOfDay > endHour ? appointment.ActualEndTime.Date.Add(endHour) : appointment.ActualEndTime;

            int hour = appStartTime.Hour;
            float minute = appStartTime.Minute;
            double yPos = (hour + (minute / 60)) * hourHeight - startPosition;
            if (yPos < 0)
            {
                yPos = 0;
            }

            if (yPos > height)
            {
                return apprect;
            }

            var startIndex = visibleDates.FindIndex(date => date.Date == appStartTime.Date);
            if (startIndex == -1)
            {
                return apprect;
            }

            // Get the appointment layout bounds.
            var appWidth = slotAppointmentWidth / appointmentViewInfo.MaxPosition;
            var appLeft = (startIndex * cellWidth) + (appointmentViewInfo.Position * appWidth);
            var endTime = AppointmentHelper.GetEndTimeBasedOnMinimumDuration(minimumAppointmentDuration, appointmentViewInfo.Appointment, schedulerViewInfo.View);
            double minutesDiff = (endTime - appStartTime).TotalMinutes;
            var dayHeight = (minutesDiff / 60) * hourHeight;
            if (yPos + dayHeight > height)
            {
                // Set the height if the minimum duration exceeds the view height.
                if (yPos < height && appEndTime - appStartTime <= minimumAppointmentDuration)
                {
                    yPos = height - dayHeight;
                }
                else
                {
                    dayHeight = height - yPos;
                }
            }

            appLeft = schedulerViewInfo.IsRTLLayout ? totalViewWidth - appLeft - appWidth + 1 : appLeft;
            apprect = new Microsoft.Maui.Graphics.Rect(appLeft, yPos, appWidth - 1, dayHeight != 0 ? dayHeight - 1 : dayHeight);
            return apprect;
        }

        /// <summary>
        /// Updates the all day appointment view position in all day panel view.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="cellEndPadding">The cell end padding.</param>
        /// <param name="appointmentViewHeight">The appointment view height.</param>
        /// <param name="timeRulerWidth">Width of the time ruler.</param>
        /// <param name="cellWidth">The width of the cell.</param>
        /// <param name="appointmentViewInfo">The appointment view information.</param>
        /// <param name="allDayAppointmentHeight">The all day appointment height.</param>
        /// <param name="position">The position.</param>
        /// <param name="isRTL">Check RTL is enabled.</param>
        internal static void GetAllDayAppointmentViewPosition(double width, double cellEndPadding, double appointmentViewHeight, float timeRulerWidth, double cellWidth, AppointmentViewInfo appointmentViewInfo, double allDayAppointmentHeight, int position, bool isRTL)
        {
            var startPosition = appointmentViewInfo.StartIndex;
            var endPosition = appointmentViewInfo.EndIndex;
            var rectWidth = ((endPosition - startPosition + 1) * cellWidth) - cellEndPadding;

            double left = (startPosition * cellWidth) + timeRulerWidth;
            left = isRTL ? width - left - rectWidth : left;

            var apprect = new Microsoft.Maui.Graphics.Rect(left, position * allDayAppointmentHeight, ((endPosition - startPosition + 1) * cellWidth) - cellEndPadding, appointmentViewHeight);
            appointmentViewInfo.AppointmentViewRect = apprect;
        }

        /// <summary>
        /// Checks whether the appointment is valid or not in timeline view and month view.
        /// </summary>
        /// <param name="appointments">The appointment collection to be checked.</param>
        /// <param name="schedulerViewInfo">Scheduler view type information.</param>
        /// <param name="visibleDates">Visible dates collection.</param>
        /// <param name="isResourceView">If true the view displaying timeline and month views with resource.</param>
        /// <returns>The appointment collection based on the current view.</returns>
        internal static List<SchedulerAppointment> GetTimelineVisibleAppointments(List<SchedulerAppointment> appointments, ISchedulerViewInfo schedulerViewInfo, List<DateTime> visibleDates, bool isResourceView)
        {
            var app = appointments;
            if (schedulerViewInfo.View != SchedulerView.TimelineMonth)
            {
                DateTime viewStart = visibleDates[0].Date;
                app = new List<SchedulerAppointment>();
                foreach (SchedulerAppointment appointment in appointments)
                {
                    if (!appointment.IsAllDay &&
                        appointment.ActualEndTime == viewStart &&
                        appointment.ActualStartTime.Date != viewStart)
                    {
                        continue;
                    }

                    app.Add(appointment);
                }
            }

            if (app.Count > 0)
            {
                RemoveInvalidTimeAppointments(app, schedulerViewInfo.TimelineView);

                if (isResourceView)
                {
                    app.RemoveAll(a => a.ResourceIds == null || a.ResourceIds.Count == 0);
                }
            }

            return app;
        }

        /// <summary>
        /// Updates the appointment's view position in timeline views.
        /// </summary>
        /// <param name="schedulerViewInfo">Scheduler view type information.</param>
        /// <param name="visibleAppointments">The appointments which is to be arranged in the view.</param>
        /// <param name="visibleDates">The dates which are added in the current view.</param>
        /// <param name="isResourceView">If true the view is timeline view with resource.</param>
        /// <returns>The collection of appointment view information.</returns>
        internal static List<AppointmentViewInfo> UpdateTimelineAppointmentsViewInfo(ISchedulerViewInfo schedulerViewInfo, List<SchedulerAppointment> visibleAppointments, List<DateTime> visibleDates, bool isResourceView)
        {
            var appViewInfoCollection = new List<AppointmentViewInfo>();

            if (visibleAppointments == null || visibleAppointments.Count == 0 ||
                visibleDates == null || visibleDates.Count == 0 || (isResourceView && schedulerViewInfo.SchedulerResources == null))
            {
                return appViewInfoCollection;
            }

            var orderedAppointments = AppointmentHelper.GetOrderedAppointments(visibleAppointments, false);

            bool isTimelineMonth = schedulerViewInfo.View == SchedulerView.TimelineMonth;

            var visibleDatesCount = visibleDates.Count;
            var visibleStartDate = visibleDates[0].Date;
            var visibleEndDate = visibleDates[visibleDatesCount - 1].Date;

            var appointmentDictionary = new Dictionary<int, List<AppointmentViewInfo>>();
            var timeInterval = TimeSpan.FromMinutes(SchedulerViewHelper.GetTimeInterval(schedulerViewInfo.TimelineView));

            // Used for processing already added appointment view in current row.
            var virtualView = new List<AppointmentViewInfo>();

            int row = 1;

            var app = !isTimelineMonth ? orderedAppointments.Where(app =>
            {
                if (app.IsAllDay == true)
                {
                    app.ActualStartTime = new DateTime(
                            app.ActualStartTime.Year, app.ActualStartTime.Month, app.ActualStartTime.Day, 0, 0, 0);
                    app.ActualEndTime = new DateTime(
                                        app.ActualEndTime.Year, app.ActualEndTime.Month, app.ActualEndTime.Day, 23, 59, 59);
                }

                return true;
            }) : orderedAppointments;

            foreach (var appointment in app)
            {
                // Timeline work-week.
                if (schedulerViewInfo.View == SchedulerView.TimelineWorkWeek && appointment.ActualStartTime.Date == appointment.ActualEndTime.Date &&
                    schedulerViewInfo.TimelineView.NonWorkingDays.ToString().Contains(appointment.ActualStartTime.DayOfWeek.ToString()))
                {
                    continue;
                }

                if (isResourceView)
                {
                    // an appointment without resource ids has no row in the resource view
                    if (appointment.ResourceIds == null)
                    {
                        continue;
                    }

                    foreach (var id in appointment.ResourceIds)
                    {
                        int rowIndex = ResourceViewHelper.GetResourceIndex(schedulerViewInfo.SchedulerResources, id);
                        if (rowIndex == -1)
                        {
                            continue;
                        }

                        var appointmentView = new AppointmentViewInfo(appointment, -1, -1, rowIndex);
                        row = UpdateTimelineAppointmentViewInfo(schedulerViewInfo, visibleDates, appViewInfoCollection, isTimelineMonth, visibleDatesCount, visibleStartDate, visibleEndDate, appointmentDictionary, timeInterval, virtualView, row, appointment, appointmentView, isResourceView);
                    }
                }
                else
                {
                    var appointmentView = new AppointmentViewInfo(appointment, -1, -1, -1);
                    row = UpdateTimelineAppointmentViewInfo(schedulerViewInfo, visibleDates, appViewInfoCollection, isTimelineMonth, visibleDatesCount, visibleStartDate, visibleEndDate, appointmentDictionary, timeInterval, virtualView, row, appointment, appointmentView, isResourceView);
                }
            }

            if (isResourceView)
            {
                appViewInfoCollection = appViewInfoCollection.OrderBy(a => a.RowIndex).ToList();
            }

            appointmentDictionary.Clear();

            return appViewInfoCollection;
        }

        /// <summary>
        /// Calculates the selected timeline appointment view rectangle bounds.
        /// </summary>
        /// <param name="appointmentView">Instance for the selected appointment view info.</param>
        /// <param name="minimumAppointmentDuration">The minimum appointment duration.</param>
        /// <param name="viewWidth">Scrollable view width.</param>
        /// <param name="appointmentHeight">Single appointment height.</param>
        /// <param name="slotHeight">Total appointment area height.</param>
        /// <param name="hourWidth">An hour width.</param>
        /// <param name="startPosition">Scroller start positions.</param>
        /// <param name="visibleDates">The collection of visible dates.</param>
        /// <param name="schedulerView">The scheduler view enum type values.</param>
        /// <param name="rowStartYPosition">The row start offset value.</param>
        /// <returns>Returns the selected appointment view rectangle.</returns>
        internal static Microsoft.Maui.Graphics.Rect GetTimelineAppointmentViewPosition(AppointmentViewInfo appointmentView, TimeSpan minimumAppointmentDuration, double viewWidth, double appointmentHeight, double slotHeight, double hourWidth, double startPosition, List<DateTime> visibleDates, SchedulerView schedulerView, double rowStartYPosition)
        {
            var rect = new Microsoft.Maui.Graphics.Rect(0, 0, 0, 0);

            if (appointmentView.Appointment == null)
            {
                return rect;
            }

            var appointmentStartTime = appointmentView.Appointment.ActualStartTime;
            int pos = -1;
            int visibleDatesCount = visibleDates.Count;
            for (int i = 0; i < visibleDatesCount; i++)
            {
                var date = visibleDates[i];
                if (date.Date == appointmentStartTime.Date)
                {
                    pos = i;
                    break;
                }

                if (appointmentStartTime.Date < date.Date)
                {
                    pos = i;
                    appointmentStartTime = date.Date;
                    break;
                }
            }

            var appointmentEndTime = AppointmentHelper.GetEndTimeBasedOnMinimumDuration(minimumAppointmentDuration, appointmentView.Appointment, schedulerView);
            int endPos = -1;
            for (int j = 0; j < visibleDatesCount; j++)
            {
                var date = visibleDates[j];
                if (date.Date == appointmentEndTime.Date)
                {
                    endPos = j;
                    break;
                }

                // To consider the timings when appointment actual and min duration end time exist outside visible date.
                if (appointmentEndTime.Date < date.Date)
                {
                    endPos = j - 1;
                    if (endPos != -1)
                    {
                        date = visibleDates[endPos];
                        appointmentEndTime = new DateTime(date.Year, date.Month, date.Day, 23, 59, 59);
                    }

                    break;
                }
            }

            var lastDate = visibleDates[visibleDatesCount - 1];
            if (endPos == -1 && appointmentEndTime.Date > lastDate.Date)
            {
                endPos = visibleDatesCount - 1;
                appointmentEndTime = new DateTime(lastDate.Year, lastDate.Month, lastDate.Day, 23, 59, 59);
            }

            if (pos == -1 || endPos == -1)
            {
                return rect;
            }

            double hour = appointmentStartTime.Hour;
            double minute = appointmentStartTime.Minute;
            double time = ((hour + (minute / 60)) * hourWidth) - startPosition;
            if (time < 0)
            {
                time = 0;
            }

            if (time > viewWidth)
            {
                time = viewWidth;
            }

            var fittedAppointmentHeight = slotHeight / appointmentView.MaxPosition;
            if (fittedAppointmentHeight > appointmentHeight)
            {
                fittedAppointmentHeight = appointmentHeight;
            }

            var startTime = (pos * viewWidth) + time;

            hour = appointmentEndTime.Hour;
            minute = appointmentEndTime.Minute;
            time = ((hour + (minute / 60)) * hourWidth) - startPosition;
            if (time < 0)
            {
                time = 0;
            }

            if (time > viewWidth)
            {
                time = viewWidth;
            }

            var endTime = (endPos * viewWidth) + time;

            rect = new Microsoft.Maui.Graphics.Rect(startTime, (appointmentView.Position * fittedAppointmentHeight) + rowStartYPosition, endTime - startTime - 1, fittedAppointmentHeight - 1);
            return rect;
        }

        /// <summary>
        /// Calculates timeline month appointment view rectangle based upon appointment start and end dates.
        /// </summary>
        /// <param name="appointmentView">The appointment view information.</param>
        /// <param name="viewWidth">Width of the view.</param>
        /// <param name="appointmentHeight">Height of the appointment.</param>
        /// <param name="height">Height of the view, present at bottom.</param>
        /// <param name="rowStartYPosition">The row start offset value.</param>
        /// <returns>Returns the position of appointments.</returns>
        internal static Microsoft.Maui.Graphics.Rect GetTimelineMonthAppointmentViewPosition(AppointmentViewInfo appointmentView, double viewWidth, double appointmentHeight, double height, double rowStartYPosition)
        {
            if (appointmentView.Appointment == null || appointmentView.StartIndex == -1 || appointmentView.EndIndex == -1)
            {
                return new Microsoft.Maui.Graphics.Rect(0, 0, 0, 0);
            }

            var slotHeight = height / appointmentView.MaxPosition;
            if (slotHeight > appointmentHeight)
            {
                slotHeight = appointmentHeight;
            }

            double startXPos = appointmentView.StartIndex * viewWidth;
            double endXPos = (appointmentView.EndIndex + 1) * viewWidth;

            var rect = new Microsoft.Maui.Graphics.Rect(startXPos, (appointmentView.Position * slotHeight) + rowStartYPosition, endXPos - startXPos - 1, slotHeight - 1);
            return rect;
        }

        /// <summary>
        /// Returns the selected appointment view index based on the touch position.
        /// </summary>
        /// <param name="position">The touch point.</param>
        /// <param name="appointmentViewsInfo">The collection of appointment view info.</param>
        /// <returns>The selected appointment view.</returns>
        internal static AppointmentViewInfo GetTimelineSelectedAppointmentView(Microsoft.Maui.Graphics.Point position, List<AppointmentViewInfo> appointmentViewsInfo)
        {
            if (appointmentViewsInfo.Count == 0)
            {
                return null;
            }

           foreach (var appointmentView in appointmentViewsInfo)
           {
                if (appointmentView.AppointmentViewRect.Contains(position))
                {
                    return appointmentView;
                }
           }

            return null;
        }

        /// <summary>
        /// Generates the appointment paint based on the appointment view text style.
        /// </summary>
        /// <param name="appointmentTextStyle">The appointment text style.</param>
        /// <param name="fontSize">The font size.</param>
        /// <param name="useNewFontSize">The font size used in existing (if zero) or new (if non-zero) value.</param>
        /// <returns>The generated text paint.</returns>
        internal static SchedulerTextStyle GetAppointmentTextStyle(SchedulerTextStyle appointmentTextStyle, double fontSize, bool useNewFontSize = false)
        {
            var textStyle = new SchedulerTextStyle()
            {
                TextColor = appointmentTextStyle.TextColor,
                FontAttributes = appointmentTextStyle.FontAttributes,
                FontFamily = appointmentTextStyle.FontFamily,
                FontSize = useNewFontSize || appointmentTextStyle.FontSize == -1 ? fontSize : appointmentTextStyle.FontSize
            };

            return textStyle;
        }

        /// <summary>
        /// Returns the appointment view rect position based on the given appointment view information, cell size, padding values and 
        /// right to left property.
        /// </summary>
        /// <param name="cellWidth">The cell width.</param>
        /// <param name="cellHeight">The cell height.</param>
        /// <param name="appStartPadding">The start padding.</param>
        /// <param name="appEndPadding">The end padding.</param>
        /// <param name="appTopPadding">The top padding.</param>
        /// <param name="appTopPosition">The top position.</param>
        /// <param name="appointmentHeight">Height of the appointment.</param>
        /// <param name="totalWidth">The total view width.</param>
        /// <param name="isRTL">True, if the view has right to left support.</param>
        /// <param name="appointmentViewInfo">The appointment view information.</param>
        /// <returns>The appointment view rect.</returns>
        internal static Microsoft.Maui.Graphics.Rect GetMonthAppointmentViewPosition(
            double cellWidth,
            double cellHeight,
            double appStartPadding,
            double appEndPadding,
            double appTopPadding,
            double appTopPosition,
            double appointmentHeight,
            double totalWidth,
            bool isRTL,
            AppointmentViewInfo appointmentViewInfo)
        {
            double width = (cellWidth * (appointmentViewInfo.EndIndex - appointmentViewInfo.StartIndex + 1)) - appEndPadding - appStartPadding;

            double left = (appointmentViewInfo.StartIndex * cellWidth) + appStartPadding;
            left = isRTL ? totalWidth - left - width : left;

            double top = (appointmentViewInfo.RowIndex * cellHeight) + appTopPosition + (appointmentHeight * appointmentViewInfo.Position);
            double height = Math.Max(0, appointmentHeight - appTopPadding);
            return new Microsoft.Maui.Graphics.Rect(left, top, width, height);
        }

        /// <summary>
        /// Updates the month appointment position.
        /// </summary>
        /// <param name="schedulerViewInfo">Scheduler view type information.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="todayRadius">The today radius.</param>
        /// <param name="cellWidth">Width of the cell.</param>
        /// <param name="cellHeight">Height of the cell.</param>
        /// <param name="topPosition">The top position.</param>
        internal static void UpdateMonthAppointmentPosition(ISchedulerViewInfo schedulerViewInfo, float width, float height, float todayRadius, out float cellWidth, out float cellHeight, out float topPosition)
        {
            cellWidth = width / 7;
            int numberOfVisibleWeeks = SchedulerViewHelper.GetNumberOfVisibleWeeks(schedulerViewInfo.MonthView);
            cellHeight = height / numberOfVisibleWeeks;

            var cellStyle = schedulerViewInfo.MonthView.CellStyle;
            double FontSize = cellStyle.TextStyle!.FontSize == -1 ? SchedulerViewHelper.GetDefaultMonthDayFontSize() : cellStyle.TextStyle.FontSize;
            double leadingMonthFontSize = cellStyle.LeadingMonthTextStyle!.FontSize == -1 ? SchedulerViewHelper.GetDefaultMonthDayFontSize() : cellStyle.LeadingMonthTextStyle.FontSize;
            double trailingMonthFontSize = cellStyle.TrailingMonthTextStyle!.FontSize == -1 ? SchedulerViewHelper.GetDefaultMonthDayFontSize() : cellStyle.TrailingMonthTextStyle.FontSize;

            float minFontSize = (float)SchedulerViewHelper.GetMinimumFontSize(Math.Max(FontSize, Math.Max(trailingMonthFontSize, leadingMonthFontSize)));

            double textHeight = (minFontSize * 0.6) + 8;
            int margin = 2;
            topPosition = (float)(textHeight + todayRadius + margin);
        }

        /// <summary>
        /// Updates the month text appointment details.
        /// </summary>
        /// <param name="appointmentTextStyle">The appointment text style.</param>
        /// <param name="cellHeight">The cell height.</param>
        /// <param name="topPosition">The top position.</param>
        /// <param name="appStartPadding">The start padding.</param>
        /// <param name="appEndPadding">The end padding.</param>
        /// <param name="appTopPadding">The top padding.</param>
        /// <param name="moreCountHeight">The more count height.</param>
        /// <param name="minFontSize">The minimum font size.</param>
        /// <param name="fontSize">The font size.</param>
        /// <param name="maxcount">The maxcount.</param>
        /// <param name="appointmentHeight">Height of the appointment.</param>
        internal static void UpdateMonthTextAppointmentDetails(SchedulerTextStyle appointmentTextStyle, float cellHeight, ref float topPosition, out float appStartPadding, out float appEndPadding, out float appTopPadding, out float moreCountHeight, out float minFontSize, out float fontSize, out int maxcount, out float appointmentHeight)
        {
            appStartPadding = 1;
            appEndPadding = (float)SchedulerViewHelper.GetCellPadding(SchedulerView.Month);
            appTopPadding = 1;
            moreCountHeight = 12;
            minFontSize = 10;
            float defaultMonthFontSize = 12;

            if (Microsoft.Maui.Devices.DeviceInfo.Idiom == Microsoft.Maui.Devices.DeviceIdiom.Desktop ||
                Microsoft.Maui.Devices.DeviceInfo.Idiom == Microsoft.Maui.Devices.DeviceIdiom.Tablet)
            {
                minFontSize = 12;
                defaultMonthFontSize = 16;
            }

            topPosition = topPosition + appTopPadding;

            float height = Math.Max(0, cellHeight - topPosition - moreCountHeight);
            fontSize = appointmentTextStyle.FontSize == -1 ? defaultMonthFontSize : appointmentTextStyle.FontSize < minFontSize ? minFontSize : (float)appointmentTextStyle.FontSize;

            maxcount = (int)(height / (fontSize * 1.5));
            maxcount = maxcount > 0 ? maxcount : 1;
            appointmentHeight = (float)(height / maxcount);
            fontSize = (float)((appointmentHeight / 1.5) < fontSize ? (appointmentHeight / 1.5) : fontSize);
        }

        /// <summary>
        /// Draws the span appointment icon.
        /// </summary>
        /// <param name="canvas">The canvas.</param>
        /// <param name="rect">The appointment rect.</param>
        /// <param name="isForward">Check whether the span appointment icon intends to forward.</param>
        /// <param name="isBackward">Check whether the span appointment icon intends to backward.</param>
        /// <param name="isUpward">Check whether the span appointment icon intends to upwards.</param>
        /// <param name="isDownward">Check whether the span appointment icon intends to downwards.</param>
        /// <param name="textStyle">The text style of the appointment text.</param>
        internal static void DrawSpanAppointmentIcon(Microsoft.Maui.Graphics.ICanvas canvas, Microsoft.Maui.Graphics.Rect rect, SchedulerTextStyle textStyle, bool isForward = false, bool isBackward = false, bool isUpward = false, bool isDownward = false)
        {
            canvas.SaveState();
            double fontSize = textStyle.FontSize;
            canvas.FillColor = textStyle.TextColor;
            canvas.StrokeColor = textStyle.TextColor;

            canvas.StrokeSize = 1.5f;
            float halfFontSize = (float)(fontSize / 2);
            int strokeWidth = 4;

            double yPosition = 0;
            float left = 0;
            if (isForward)
            {
                yPosition = (rect.Height - fontSize) / 2;
                left = (float)(rect.X + rect.Width - fontSize - 2);
            }

            if (isBackward)
            {
                yPosition = (rect.Height - fontSize) / 2;
                left = (float)(rect.X + strokeWidth);
            }

            if (isUpward)
            {
                yPosition = 2;
                left = (float)(rect.X + (rect.Width / 2) - halfFontSize);
            }

            if (isDownward)
            {
                yPosition = rect.Height - fontSize - strokeWidth + 1;
                left = (float)(rect.X + (rect.Width / 2) - halfFontSize);
            }

            float openingTopPoint = (float)(rect.Y + yPosition + 1);
            float tipXPoint = (float)(left + halfFontSize - 1);
            float tipYPoint = (float)(rect.Y + yPosition + halfFontSize);
            float closingTopPoint = (float)(rect.Y + fontSize + yPosition - 1);

            Microsoft.Maui.Graphics.PathF path = new();
            path.MoveTo(left, openingTopPoint);
            path.LineTo(tipXPoint, tipYPoint);
            path.LineTo(left, closingTopPoint);
            path.MoveTo((float)(left + strokeWidth), openingTopPoint);
            path.LineTo((float)(tipXPoint + strokeWidth), tipYPoint);
            path.LineTo((float)(left + strokeWidth), closingTopPoint);

            if (isBackward)
            {
                canvas.Rotate((float)180, tipXPoint, tipYPoint);
            }

            if (isUpward)
            {
                canvas.Rotate((float)270, tipXPoint, tipYPoint);
            }

            if (isDownward)
            {
                canvas.Rotate((float)90, tipXPoint, tipYPoint);
            }

            canvas.DrawPath(path);
            canvas.RestoreState();
        }

        /// <summary>
        /// Returns the container points for the given point, child element and parent element.
        /// </summary>
        /// <param name="touchPoints">Touch position points.</param>
        /// <param name="childElement">Child element.</param>
        /// <param name="parentElement">Parent element.</param>
        /// <returns>Container point.</returns>
        internal static Microsoft.Maui.Graphics.Point GetContainerPoints(Microsoft.Maui.Graphics.Point touchPoints, object childElement, object parentElement)
        {
            double density = Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfo.Density;
            var point = new Microsoft.Maui.Graphics.Point(touchPoints.X * density, touchPoints.Y * density);

#if __ANDROID__
            int[] xyChildPosition = new[] { 0, 0 };
            var childView = (Android.Views.View)childElement;
            childView.GetLocationOnScreen(xyChildPosition);

            int[] xyViewPosition = new[] { 0, 0 };
            var parentView = (Android.Views.View)parentElement;
            parentView.GetLocationOnScreen(xyViewPosition);

            var containerPoint = new Microsoft.Maui.Graphics.Point(point.X + xyChildPosition[0] - xyViewPosition[0], point.Y + xyChildPosition[1] - xyViewPosition[1]);
#elif __IOS__ || __MACCATALYST__
            var containerPoint = ((UIView)childElement).ConvertPointToView(point, (UIView)parentElement);
#else
            var containerPoint = point;
#endif
            return new Microsoft.Maui.Graphics.Point(containerPoint.X / density, containerPoint.Y / density);
        }
        
        /// <summary>
        /// Returns true if the appointment drag threshold exists.
        /// </summary>
        /// <param name="dragAndDropController">Drag and Drop controller instanece.</param>
        /// <returns>If true the appointment is dragging.</returns>
        internal static bool IsAppointmentDragging(DragAndDropController dragAndDropController)
        {
            if (dragAndDropController == null)
            {
                return false;
            }

            return dragAndDropController.IsAppointmentDragging;
        }

        /// <summary>
        /// Returns the string containing subject and date with start and end time.
        /// </summary>
        /// <param name="appointment">Scheduler appointment instance.</param>
        /// <param name="calendarType">The having different calendar type values.</param>
        /// <returns>Returns the string containing subject and date with start and end time.</returns>
        internal static string GetAppointmentText(SchedulerAppointment? appointment, CalendarType calendarType)
        {
            if (appointment != null)
            {
                var culture = SchedulerViewHelper.GetCurrentUICultureInfo(calendarType);
                string startDateTime = appointment.ActualStartTime.ToString("dddd dd MMMM yyyy", culture);
                string endDateTime = appointment.ActualEndTime.ToString("dddd dd MMMM yyyy", culture);
                TimeSpan startTimeSpan = appointment.ActualStartTime.TimeOfDay;
                TimeSpan endTimeSpan = appointment.ActualEndTime.TimeOfDay;
                if (appointment.IsAllDay)
                {
                    string allDay = SfSchedulerResources.GetLocalizedString("AllDay");
                    if (((appointment.ActualEndTime.Date) - appointment.ActualStartTime.Date).TotalDays > 1)
                    {
                        return $" {appointment.Subject} {allDay} {startDateTime} {startTimeSpan} to {endDateTime} {endTimeSpan}";
                    }
                    else
                    {
                        return $" {appointment.Subject} {allDay} {startDateTime}";
                    }
                }
                else if (appointment.IsSpanned == true)
                {
                    return $" {appointment.Subject} {startDateTime} {startTimeSpan} to {endDateTime} {endTimeSpan}";
                }
                else
                {
                    return $" {appointment.Subject} {startTimeSpan} to {endTimeSpan} {startDateTime}";
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Retrieves the semantic text for the backward arrow in the calendar view based on the view type.
        /// </summary>
        /// <param name="headerInfo">The instance of the IHeader representing the header of the calendar view.</param>
        /// <returns>The semantic text for the backward arrow specific to the calendar's current view.</returns>
        internal static string GetBackwardArrowSemanticText(IHeader headerInfo)
        {
            // Determine the backward navigation direction based on RTL layout
            string direction = headerInfo.IsRTLLayout ? "forward" : "backward";

            if (headerInfo.View == SchedulerView.Month || headerInfo.View == SchedulerView.TimelineMonth)
            {
                return headerInfo.IsRTLLayout ? "Go forward to the next month" : "Go back to the previous month";
            }
            else
            {
                // Generate semantic text for other views like Day, Week, etc.
                return GetDaysViewArrowSemantics(headerInfo, direction);
            }
        }

        /// <summary>
        /// Retrieves the semantic text for the forward arrow in the calendar view based on the view type.
        /// </summary>
        /// <param name="headerInfo">The instance of the IHeader representing the header of the calendar view.</param>
        /// <returns>The semantic text for the forward arrow specific to the calendar's current view.</returns>
        internal static string GetForwardArrowSemanticText(IHeader headerInfo)
        {
            // Determine the forward navigation direction based on RTL layout
            string direction = headerInfo.IsRTLLayout ? "backward" : "forward";

            if (headerInfo.View == SchedulerView.Month || headerInfo.View == SchedulerView.TimelineMonth)
            {
                return headerInfo.IsRTLLayout ? "Go back to the previous month" : "Go forward to the next month";
            }
            else
            {
                // Generate semantic text for other views like Day, Week, etc.
                return GetDaysViewArrowSemantics(headerInfo, direction);
            }
        }

        /// <summary>
        /// Generates the semantic text for navigation arrows based on the calendar's view, direction, and manipulation duration.
        /// </summary>
        /// <param name="headerInfo">The instance of the IHeader representing the header of the calendar view.</param>
        /// <param name="direction">The navigation direction ("forward" or "backward").</param>
        /// <returns>The semantic text for the navigation arrows specific to the calendar's current view and navigation direction.</returns>
        private static string GetDaysViewArrowSemantics(IHeader headerInfo, string direction)
        {
            string go = "Go";
            string week = "one week";
            string day = "one day";

            // Determine the default duration based on the current view and number of visible days/days view
            int duration = SchedulerViewHelper.IsVerticalTimeSlotView(headerInfo.View) ? headerInfo.DaysViewNumberOfVisibleDays : 
                                                                                         headerInfo.TimelineViewNumberOfVisibleDays;

            // Handle cases where the duration is less than 1 day/month
            if (duration < 1)
            {
                return (headerInfo.View == SchedulerView.Day || headerInfo.View == SchedulerView.TimelineDay) ? go + " " + direction + " " + day : go + " " + direction + " " + week;
            }
            else if (duration >= 7)
            {
                return go + " " + direction + " " + week;
            }
            else
            {
                string daysText = duration == 1 ? "day" : "days";
                return go + " " + duration.ToString() + " " + daysText + " " + direction;
            }
        }

        /// <summary>
        /// Returns whether the given view is intersecting timeline view appointment view or not.
        /// </summary>
        /// <param name="previousView">Previous appointment view info.</param>
        /// <param name="currentView">Current appointment view info.</param>
        /// <returns>The true if the appointment view is intersection.</returns>
        private static bool IsIntersectingTimelineMonthAppointment(AppointmentViewInfo previousView, AppointmentViewInfo currentView)
        {
            if (previousView == currentView)
            {
                return false;
            }

            if (currentView.Appointment != null && previousView.Appointment != null &&
                currentView.Appointment.Id != null && previousView.Appointment.Id != null && currentView.Appointment.Id == previousView.Appointment.Id)
            {
                return false;
            }

            return previousView.StartIndex <= currentView.StartIndex && previousView.EndIndex >= currentView.StartIndex ||
                            (previousView.StartIndex <= currentView.EndIndex && previousView.EndIndex >= currentView.EndIndex) ||
                            (currentView.StartIndex <= previousView.StartIndex && currentView.EndIndex >= previousView.StartIndex) ||
                            (currentView.StartIndex <= previousView.EndIndex && currentView.EndIndex >= previousView.EndIndex);
        }

        /// <summary>
        /// Updates the appointment information displayed in timeline views.
        /// </summary>
        /// <param name="schedulerViewInfo">Scheduler view type information.</param>
        /// <param name="visibleDates">The dates which are added in the current view.</param>
        /// <param name="appointmentViewsInfo">The collection of appointment view information.</param>
        /// <param name="isTimelineMonth">If true, the view is belongs to timeline month.</param>
        /// <param name="visibleDatesCount">The visible dates collection count.</param>
        /// <param name="visibleStartDate">The visible start date.</param>
        /// <param name="visibleEndDate">The visible end date.</param>
        /// <param name="appointmentDictionary">The appointment dictionary.</param>
        /// <param name="timeInterval">The time interval value for the view.</param>
        /// <param name="processedViews">The collection of processed appointment in same row.</param>
        /// <param name="maxRowCount">The maximum row count.</param>
        /// <param name="appointment">The instance for the appointment.</param>
        /// <param name="appointmentView">The instance for the appontment view.</param>
        /// <param name="isResourceView">If true the view is timeline view with resource.</param>
        /// <returns>Returns the appointment row count.</returns>
        private static int UpdateTimelineAppointmentViewInfo(ISchedulerViewInfo schedulerViewInfo, List<DateTime> visibleDates, List<AppointmentViewInfo> appointmentViewsInfo, bool isTimelineMonth, int visibleDatesCount, DateTime visibleStartDate, DateTime visibleEndDate, Dictionary<int, List<AppointmentViewInfo>> appointmentDictionary, TimeSpan timeInterval, List<AppointmentViewInfo> processedViews, int maxRowCount, SchedulerAppointment appointment, AppointmentViewInfo appointmentView, bool isResourceView)
        {
            if (isTimelineMonth)
            {
                var appointmentStartTime = appointment.ActualStartTime.Date;
                int startIndex = visibleDates.IndexOf(appointmentStartTime);

                // To consider the timings when appointment actual and min duration start time exist outside visible date.
                if (startIndex == -1 && appointmentStartTime < visibleStartDate)
                {
                    startIndex = 0;
                }

                var appointmentEndTime = appointment.ActualEndTime.Date;
                int endIndex = visibleDates.IndexOf(appointmentEndTime);

                if (endIndex == -1 && appointmentEndTime > visibleEndDate)
                {
                    endIndex = visibleDatesCount - 1;
                }

                if (startIndex == -1 || endIndex == -1)
                {
                    return maxRowCount;
                }

                appointmentView.UpdateAppointmentViewInfo(appointment, startIndex, endIndex, appointmentView.RowIndex);
            }

            appointmentViewsInfo.Add(appointmentView);

            // Clear the widget appointments fit in the same rect.
            List<AppointmentViewInfo>? maxList = null;
            for (int rIndex = 0; rIndex < maxRowCount; rIndex++)
            {
                bool? intersect = false;
                foreach (var previousView in processedViews)
                {
                    if (previousView.Position != rIndex || previousView.Appointment == null || isResourceView && previousView.RowIndex != appointmentView.RowIndex)
                    {
                        continue;
                    }

                    if (isTimelineMonth ? IsIntersectingTimelineMonthAppointment(previousView, appointmentView) :
                        AppointmentHelper.IsIntersectingAppointment(previousView.Appointment, appointment, schedulerViewInfo.View, schedulerViewInfo.TimelineView, timeInterval))
                    {
                        intersect = true;
                        if (maxList == null)
                        {
                            foreach (int key in appointmentDictionary.Keys)
                            {
                                var itemColl = appointmentDictionary[key];
                                if (itemColl.Contains(previousView))
                                {
                                    maxList = itemColl;
                                    break;
                                }
                            }

                            if (maxList == null)
                            {
                                maxList = new List<AppointmentViewInfo>();
                                appointmentDictionary.Add(appointmentDictionary.Keys.Count, maxList);
                            }
                        }
                    }
                }

                if (intersect == false && appointmentView.Position == -1)
                {
                    appointmentView.Position = rIndex;
                }
            }

            processedViews.Add(appointmentView);
            if (appointmentView.Position == -1)
            {
                int maxCount = 0;
                if (maxList == null)
                {
                    maxList = new List<AppointmentViewInfo>();
                    appointmentDictionary.Add(appointmentDictionary.Keys.Count, maxList);
                }
                else if (maxList.Count > 0)
                {
                    maxCount = maxList.Max(appView => appView.MaxPosition);
                }

                maxList.Add(appointmentView);
                foreach (var appView in maxList)
                {
                    appView.MaxPosition = maxCount + 1;
                }

                appointmentView.Position = maxCount;

                maxRowCount = maxRowCount <= maxCount ? maxCount + 1 : maxRowCount;
            }
            else
            {
                int maxCount = 1;
                if (maxList == null)
                {
                    maxList = new List<AppointmentViewInfo>();
                    appointmentDictionary.Add(appointmentDictionary.Keys.Count, maxList);
                }
                else if (maxList.Count > 0)
                {
                    maxCount = maxList.Max(appView => appView.MaxPosition);
                    if (appointmentView.Position == maxCount)
                    {
                        maxCount++;
                    }
                }

                maxList.Add(appointmentView);
                foreach (var appView in maxList)
                {
                    appView.MaxPosition = maxCount;
                }

                maxRowCount = maxRowCount <= maxCount ? maxCount + 1 : maxRowCount;
            }

            maxList = null;

            return maxRowCount;
        }
    }
}
