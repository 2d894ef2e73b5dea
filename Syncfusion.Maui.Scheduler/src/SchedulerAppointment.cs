using System;
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the SchedulerAppointment class that defines appointment properties.
    /// </summary>
    public class SchedulerAppointment : SchedulerRegionBase, IThemeElement
    {
        /// <summary>
        /// Identifies the <see cref="Background" /> bindable property.
        /// </summary>
        /// <remarks>
        /// The identifier for the <see cref="Background" /> defines the background brush of the appointment.
        /// </remarks>
        /// <value>
        /// It holds the <see cref="Background" /> value.
        /// </value>
        public static readonly BindableProperty BackgroundProperty =
            BindableProperty.Create(nameof(Background), typeof(Brush), typeof(SchedulerAppointment), null, BindingMode.OneWay, null, OnBackgroundChanged, null, null, bindable => new SolidColorBrush(Color.FromArgb("#6750A4")));

        /// <summary>
        /// Plain backing fields: each setter raises PropertyChanged with the old value, and only on
        /// a change.
        /// </summary>
        string subject;
        TimeZoneInfo startTimeZone;
        TimeZoneInfo endTimeZone;
        string location;
        string notes;
        bool isAllDay;
        object? recurrenceId;
        object id;
        Color textColor;
        ObservableCollection<SchedulerReminder>? reminders;

        /// <summary>
        /// Initializes a new instance of the <see cref="SchedulerAppointment"/> class.
        /// </summary>
        public SchedulerAppointment()
        {
            ThemeElement.InitializeThemeResources(this, "SfSchedulerTheme");
            this.subject = string.Empty;
            // Both time zones start as the local zone.
            this.startTimeZone = TimeZoneInfo.Local;
            this.endTimeZone = TimeZoneInfo.Local;
            this.location = string.Empty;
            this.notes = string.Empty;
            this.isAllDay = false;
            // The hash code is not guaranteed unique, so two appointments can share a default id.
            this.id = this.GetHashCode();
            this.textColor = Colors.Transparent;
            this.Type = SchedulerAppointmentType.Normal;
            // The exception dates start as an empty collection, not null.
            this.ActualRecurrenceExceptionDates = new ObservableCollection<DateTime>();
        }

        /// <summary>
        /// Gets or sets the subject of the appointment.
        /// </summary>
        /// <value>It accepts and returns the <see langword="string" /> value.</value>
        public string Subject
        {
            get
            {
                return subject;
            }

            set
            {
                if (subject != value)
                {
                    var oldValue = subject;
                    subject = value;
                    RaisePropertyChanged(nameof(Subject), oldValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the appointment start time zone.
        /// </summary>
        /// <value>It accepts and returns the <see cref="System.TimeZoneInfo"/> value.</value>
        public TimeZoneInfo StartTimeZone
        {
            get
            {
                return startTimeZone;
            }

            set
            {
                if (startTimeZone != value)
                {
                    var oldValue = startTimeZone;
                    startTimeZone = value;
                    RaisePropertyChanged(nameof(StartTimeZone), oldValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the appointment end time zone.
        /// </summary>
        /// <value>It accepts and returns the <see cref="System.TimeZoneInfo"/> value.</value>
        public TimeZoneInfo EndTimeZone
        {
            get
            {
                return endTimeZone;
            }

            set
            {
                if (endTimeZone != value)
                {
                    var oldValue = endTimeZone;
                    endTimeZone = value;
                    RaisePropertyChanged(nameof(EndTimeZone), oldValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the appointment consumes the entire day.
        /// </summary>
        /// <value>The default is <see langword="false"/>.</value>
        public bool IsAllDay
        {
            get
            {
                return isAllDay;
            }

            set
            {
                if (isAllDay != value)
                {
                    var oldValue = isAllDay;
                    isAllDay = value;
                    RaisePropertyChanged(nameof(IsAllDay), oldValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the identifier of the appointment.
        /// </summary>
        /// <value>The default value is the object's hash code.</value>
        public object Id
        {
            get
            {
                return id;
            }

            set
            {
                // Object references are compared, so setting an equal boxed value again, such as 5
                // twice, still counts as a change.
                if (id != value)
                {
                    var oldValue = id;
                    id = value;
                    RaisePropertyChanged(nameof(Id), oldValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the notes related to the appointment.
        /// </summary>
        /// <value>It accepts and returns the <see langword="string" /> value.</value>
        public string Notes
        {
            get
            {
                return notes;
            }

            set
            {
                if (notes != value)
                {
                    var oldValue = notes;
                    notes = value;
                    RaisePropertyChanged(nameof(Notes), oldValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the location of the appointment.
        /// </summary>
        /// <value>It accepts and returns the <see langword="string" /> value.</value>
        public string Location
        {
            get
            {
                return location;
            }

            set
            {
                if (location != value)
                {
                    var oldValue = location;
                    location = value;
                    RaisePropertyChanged(nameof(Location), oldValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of subject present in the appointment.
        /// </summary>
        /// <value>The default value is <see cref="Colors.Transparent"/>.</value>
        public Color TextColor
        {
            get
            {
                return textColor;
            }

            set
            {
                if (textColor != value)
                {
                    var oldValue = textColor;
                    textColor = value;
                    RaisePropertyChanged(nameof(TextColor), oldValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the background of the appointment.
        /// </summary>
        /// <value>The default value is a solid brush of color #6750A4.</value>
        public Brush Background
        {
            get
            {
                // The value is stored in the bindable property. A change reaches PropertyChanged
                // through OnBackgroundChanged.
                return (Brush)this.GetValue(BackgroundProperty);
            }

            set
            {
                this.SetValue(BackgroundProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the recurrence identifier of the appointment.
        /// </summary>
        /// <value>The default value is null.</value>
        public object? RecurrenceId
        {
            get
            {
                return recurrenceId;
            }

            set
            {
                // As with Id, references are compared, so an equal boxed value counts as a change.
                if (recurrenceId != value)
                {
                    var oldValue = recurrenceId;
                    recurrenceId = value;
                    RaisePropertyChanged(nameof(RecurrenceId), oldValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the appointment source object.
        /// </summary>
        /// <value>The default is null.</value>
        public object? DataItem
        {
            get;
            // The business object the appointment was made from; it is set only inside the
            // library.
            internal set;
        }

        /// <summary>
        /// Gets or sets the list of reminders for the appointment.
        /// </summary>
        /// <value>It holds the list of object of type <see cref="SchedulerReminder"/>.</value>
        public ObservableCollection<SchedulerReminder>? Reminders
        {
            get
            {
                return this.reminders;
            }

            set
            {
                // Only a new collection raises a change. Adding to or removing from the current
                // collection raises nothing here.
                if (this.reminders != value)
                {
                    var oldValue = this.reminders;
                    this.reminders = value;
                    RaisePropertyChanged(nameof(Reminders), oldValue);
                }
            }
        }

        /// <summary>
        /// Gets the date and time when the appointment starts.
        /// </summary>
        public DateTime ActualStartTime
        {
            get;
            // Reminders compare this time with the current time in the scheduler's time zone.
            internal set;
        }

        /// <summary>
        /// Gets the date and time when the appointment ends.
        /// </summary>
        public DateTime ActualEndTime
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the type of the appointment.
        /// </summary>
        public SchedulerAppointmentType Type
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets a value that determines whether a scheduler appointment is read-only. 
        /// When set to <c>true</c>, the appointment cannot be modified. When <c>false</c>, the appointment can be modified.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Gets or sets the bool value to indicate whether the spanned override appointment or the full span appointment to be rendered.
        /// </summary>
        internal bool IsSpanned
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the bool value to indicate whether the reminder is dismissed for a specific occurrence.
        /// </summary>
        internal bool IsOccurrenceReminderDismissed
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the collection of reccurence exception dates that are updated while rendering the appointments.
        /// </summary>
        internal ObservableCollection<DateTime>? ActualRecurrenceExceptionDates
        {
            // The setter raises no change notification.
            get;
            set;
        }

        /// <inheritdoc/>
        void IThemeElement.OnControlThemeChanged(string oldTheme, string newTheme)
        {
        }

        /// <inheritdoc/>
        void IThemeElement.OnCommonThemeChanged(string oldTheme, string newTheme)
        {
        }

        /// <summary>
        /// Raises when the value of the Background is changed.
        /// </summary>
        /// <param name="bindable">The bindable.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        static void OnBackgroundChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SchedulerAppointment)?.RaisePropertyChanged(nameof(Background), oldValue);
        }
    }
}
