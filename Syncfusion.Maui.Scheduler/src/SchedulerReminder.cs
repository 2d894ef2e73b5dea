using System;
using System.ComponentModel;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the SchedulerReminder class that defines reminder properties.
    /// </summary>
    public class SchedulerReminder : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Only these two values notify on change. AlertTime, Appointment and DataItem are plain
        /// properties and raise no PropertyChanged.
        /// </summary>
        TimeSpan timeBeforeStart;
        bool isDismissed;

        /// <summary>  
        /// Initializes a new instance of the <see cref="SchedulerReminder"/> class.  
        /// </summary>  
        public SchedulerReminder()
        {
            // A new reminder has a zero offset and is not dismissed. AlertTime, Appointment and
            // DataItem stay unset until they are assigned internally.
            this.timeBeforeStart = TimeSpan.Zero;
            this.isDismissed = false;
        }

        #region Events

        /// <summary>
        /// Occurs when any field value changes.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the TimeSpan value to specify the reminder before the start time of the appointment.
        /// </summary>
        /// <value>It holds the <see cref="TimeSpan"/> value.</value>
        public TimeSpan TimeBeforeStart
        {
            get
            {
                return this.timeBeforeStart;
            }

            set
            {
                // Assigning the current value is ignored and raises no PropertyChanged.
                if (this.timeBeforeStart != value)
                {
                    this.timeBeforeStart = value;
                    this.RaisePropertyChanged(nameof(TimeBeforeStart));
                }
            }
        }

        /// <summary>
        /// Gets or sets the bool value to indicate whether the reminder is dismissed or not.
        /// </summary>
        /// <value>It holds the <see cref="bool"/> value.</value>
        public bool IsDismissed
        {
            get
            {
                return this.isDismissed;
            }

            set
            {
                if (this.isDismissed != value)
                {
                    this.isDismissed = value;
                    this.RaisePropertyChanged(nameof(IsDismissed));
                }
            }
        }

        /// <summary>
        /// Gets or sets the DateTime value specifying the alert time.
        /// </summary>
        /// <value>It holds the <see cref="DateTime"/> value.</value>
        public DateTime AlertTime { get; internal set; }

        /// <summary>
        /// Gets or sets the associated appointment of this reminder.
        /// </summary>
        /// <value>It holds the list of object of the scheduler's <see cref="SchedulerAppointment"/>.</value>
        public SchedulerAppointment Appointment { get; internal set; }

        /// <summary>
        /// Gets or sets the collection of object.
        /// </summary>
        /// <value>It holds the list of object.</value>
        public object? DataItem { get; internal set; }

        #endregion

        #region Methods

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources. 
        /// </summary>
        public void Dispose()
        {
            // This runs the managed clean-up, then tells the runtime that this instance needs no
            // finalization.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="SchedulerReminder"/> and optionally releases the managed resources. 
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // With disposing false nothing happens. With true only the two references are dropped,
            // so calling Dispose again just clears them once more.
            if (disposing)
            {
                // Release managed resources
                this.Appointment = null;
                this.DataItem = null;
            }
        }

        /// <summary>
        /// Notify changes to property.
        /// </summary>
        /// <param name="propertyName">The name of the property that should be raised.If <see langword="null"/>, <see langword="string.Empty"/> will be used.</param>
        void RaisePropertyChanged(string? propertyName)
        {
            // Each change creates fresh event args that name the single property. No old value is
            // passed, unlike the internal scheduler event args.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
