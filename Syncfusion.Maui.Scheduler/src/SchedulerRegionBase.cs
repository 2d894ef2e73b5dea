using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the base class that defines scheduler region properties.
    /// </summary>
    public class SchedulerRegionBase : Element, INotifyPropertyChanged
    {
        /// <summary>
        /// These are backing fields for the notifying properties below. Each setter raises change
        /// events only when the new value differs from the stored one.
        /// </summary>
        DateTime startTime;
        DateTime endTime;
        string recurrenceRule;
        ObservableCollection<DateTime> recurrenceExceptionDates;
        ObservableCollection<object>? resourceIds;

        /// <summary>
        /// Initializes a new instance of the <see cref="SchedulerRegionBase"/> class.
        /// </summary>
        public SchedulerRegionBase()
        {
            // Start and end are read from the clock separately, so a new region may have an end a
            // few ticks after its start instead of an equal value.
            this.startTime = DateTime.Now;
            this.endTime = DateTime.Now;
            // The rule starts as an empty string and the exception dates as an empty collection.
            // ResourceIds stays null until it is assigned.
            this.recurrenceRule = string.Empty;
            this.recurrenceExceptionDates = new ObservableCollection<DateTime>();
        }

        #region Events

        /// <summary>
        /// Occurs when the provided value of any property changes.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// This internal companion to PropertyChanged also carries the value being replaced, so
        /// listeners can detach from it or compare against it.
        /// </summary>
        internal event EventHandler<SchedulerPropertyChangedEventArgs>? SchedulerPropertyChanged;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the date and time when the region starts.
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                return startTime;
            }

            set
            {
                if (startTime != value)
                {
                    var oldValue = startTime;
                    startTime = value;
                    RaisePropertyChanged(nameof(StartTime), oldValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the date and time when the region ends.
        /// </summary>
        public DateTime EndTime
        {
            get
            {
                return endTime;
            }

            set
            {
                if (endTime != value)
                {
                    var oldValue = endTime;
                    endTime = value;
                    RaisePropertyChanged(nameof(EndTime), oldValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the recurrence rule to recur the region repeatedly.
        /// </summary>
        public string RecurrenceRule
        {
            get
            {
                return recurrenceRule;
            }

            set
            {
                if (recurrenceRule != value)
                {
                    var oldValue = recurrenceRule;
                    recurrenceRule = value;
                    RaisePropertyChanged(nameof(RecurrenceRule), oldValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the dates to be skipped in the recurrence appointment.
        /// </summary>
        public ObservableCollection<DateTime> RecurrenceExceptionDates
        {
            get
            {
                return recurrenceExceptionDates;
            }

            set
            {
                // Collections compare by reference. Only assigning a different instance notifies
                // here; adding or removing dates in the current collection raises nothing from
                // this setter.
                if (recurrenceExceptionDates != value)
                {
                    var oldValue = recurrenceExceptionDates;
                    recurrenceExceptionDates = value;
                    RaisePropertyChanged(nameof(RecurrenceExceptionDates), oldValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the resource IDs to which the region is assigned to.
        /// </summary>
        public ObservableCollection<object>? ResourceIds
        {
            get
            {
                return resourceIds;
            }

            set
            {
                if (resourceIds != value)
                {
                    var oldValue = resourceIds;
                    resourceIds = value;
                    RaisePropertyChanged(nameof(ResourceIds), oldValue);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Notify changes
        /// </summary>
        /// <param name="propertyName">The property.</param>
        /// <param name="oldValue">The old value.</param>
        internal void RaisePropertyChanged(string propertyName, object? oldValue)
        {
            // Public listeners hear first, then the internal event with the old value. Both fire
            // for every change.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            SchedulerPropertyChanged?.Invoke(this, new SchedulerPropertyChangedEventArgs(propertyName) { OldValue = oldValue });
        }

        #endregion
    }
}
