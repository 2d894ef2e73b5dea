using Microsoft.Maui.Controls;
using Syncfusion.Maui.Themes;
using System;
using System.ComponentModel;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Provides way to set various scheduling actions in SFScheduler control.
    /// </summary>
    public class SchedulerMonthView : Element, IThemeElement
    {
        #region Bindable property creation
        /// <summary>
        /// Gets or sets the DataTemplate that defines the visualization of Appointment.
        /// </summary>
        /// <value>
        /// A <see cref="DataTemplate"/> that indicates template to specify the visualization of Appointment.
        /// </value>
        /// <remarks>
        /// The <see cref="AppointmentTemplateProperty"/> is the bindable property for the <see cref="AppointmentTemplate"/>.
        /// </remarks> 
        public static readonly BindableProperty AppointmentTemplateProperty =
           BindableProperty.Create(nameof(AppointmentTemplate), typeof(DataTemplate), typeof(SchedulerMonthView), null);

        /// <summary>
        /// Gets or sets the SchedulerMonthView's ViewHeader DataTemplate that defines the visualization of SfScheduler ViewHeader.
        /// </summary>
        /// <value>
        /// A <see cref="DataTemplate"/> that indicates SchedulerMonthView's ViewHeader template to specify the visualization of SchedulerMonthView's ViewHeader.
        /// </value>
        /// <remarks>
        /// The <see cref="ViewHeaderTemplateProperty"/> is the bindable property for the <see cref="ViewHeaderTemplate"/>.
        /// </remarks> 
        public static readonly BindableProperty ViewHeaderTemplateProperty =
           BindableProperty.Create(nameof(ViewHeaderTemplate), typeof(DataTemplate), typeof(SchedulerMonthView), null);

        /// <summary>
        /// Identifies the ShowLeadingAndTrailingDates dependency property.
        /// </summary>
        /// <value>
        /// A <see cref="BindableProperty"/> that indicates ShowLeadingAndTrailingDates.
        /// </value>
        /// <remarks>
        /// The <see cref="ShowLeadingAndTrailingDatesProperty"/> is a bindable property for getting and setting whether the leading and trailing dates are displayed in MonthView.
        /// </remarks>
        public static readonly BindableProperty ShowLeadingAndTrailingDatesProperty =
           BindableProperty.Create(nameof(ShowLeadingAndTrailingDates), typeof(bool), typeof(SchedulerMonthView), true, BindingMode.OneWay, null, OnShowLeadingAndTrailingDatesChanged);

        /// <summary>
        /// Identifies the AppointmentDisplayMode dependency property.
        /// </summary>
        /// <value>
        /// A <see cref="BindableProperty"/> that indicates AppointmentDisplayMode.
        /// </value>
        /// <remarks>
        /// The <see cref="AppointmentDisplayModeProperty"/> is a bindable property for getting and setting scheduler month appointment display mode.
        /// </remarks>
        /// <seealso cref="SchedulerMonthAppointmentDisplayMode" />
        /// <seealso cref="SchedulerMonthView" />
        public static readonly BindableProperty AppointmentDisplayModeProperty =
           BindableProperty.Create(nameof(AppointmentDisplayMode), typeof(SchedulerMonthAppointmentDisplayMode), typeof(SchedulerMonthView), 
               SchedulerMonthAppointmentDisplayMode.Text, BindingMode.OneWay, null, OnAppointmentDisplayModeChanged);


        /// <summary>
        /// Provides style for Scheduler MonthView.
        /// </summary>  
        /// <value>
        /// It accepts any instance of <see cref="SchedulerMonthCellStyle"/>.
        /// The default value is a new instance of <see cref="SchedulerMonthCellStyle"/>.
        /// </value>
        /// <remarks>
        /// The <see cref="CellStyle"/> is a bindable property for getting and setting cell style in SchedulerMonthView. 
        /// </remarks>
        /// <seealso cref="SchedulerMonthCellStyle" />
        /// <seealso cref="SchedulerMonthView" />
        public static readonly BindableProperty CellStyleProperty = BindableProperty.Create(nameof(CellStyle), 
            typeof(SchedulerMonthCellStyle), typeof(SchedulerMonthView), null, BindingMode.OneWay, null, OnMonthCellStylePropertyChanged, 
            null, null, bindable => new SchedulerMonthCellStyle());

        /// <summary>
        /// Provides SchedulerMonthViewHeaderSettings SchedulerMonthView
        /// </summary>  
        /// <value>
        /// It accepts any instance of <see cref="SchedulerViewHeaderSettings"/>.
        /// The default value is a new instance of <see cref="SchedulerViewHeaderSettings"/>.
        /// </value>
        /// <remarks>
        /// The <see cref="ViewHeaderSettings"/> is a bindable property for getting and setting ViewHeaderSettings in SchedulerMonthView. 
        /// </remarks>
        /// <seealso cref="SchedulerViewHeaderSettings" />
        /// <seealso cref="SchedulerMonthView" />
        public static readonly BindableProperty ViewHeaderSettingsProperty = BindableProperty.Create(nameof(ViewHeaderSettings), 
            typeof(SchedulerViewHeaderSettings), typeof(SchedulerMonthView), null, BindingMode.OneWay, null, OnViewHeaderSettingsChanged, 
            null, null, bindable => new SchedulerViewHeaderSettings());
        #endregion

        #region Bindable Properties Creation

        /// <summary>
        /// Gets or sets the DataTemplate that defines the visualization of cells.
        /// </summary>
        /// <value>
        /// A <see cref="DataTemplate"/> that indicates template to specify the visualization of Cell.
        /// </value>
        /// <remarks>
        /// The <see cref="CellTemplateProperty"/> is the bindable property for the <see cref="CellTemplate"/>.
        /// </remarks>
        public static readonly BindableProperty CellTemplateProperty =
           BindableProperty.Create(nameof(CellTemplate), typeof(DataTemplate), typeof(SchedulerMonthView), null);

        /// <summary>
        /// Identifies the NumberOfVisibleWeeks bindable property.
        /// </summary>
        /// <value>
        /// A <see cref="BindableProperty"/> that indicates NumberOfVisibleWeeks.
        /// </value>
        /// <remarks>
        /// The <see cref="NumberOfVisibleWeeksProperty"/> is a bindable property for getting and setting allowed number of weeks in MonthView.
        /// </remarks>
        public static readonly BindableProperty NumberOfVisibleWeeksProperty =
          BindableProperty.Create(nameof(NumberOfVisibleWeeks), typeof(int), typeof(SchedulerMonthView), 6, BindingMode.OneWay, null, OnNumberOfVisibleWeeksChanged);

        /// <summary>
        /// Identifies the AppointmentIndicatorCount bindable property.
        /// </summary>
        /// <remarks>
        /// The <see cref="AppointmentIndicatorCountProperty"/> is a bindable property for getting and setting number of indicators displayed in MonthView. 
        /// </remarks>
        public static readonly BindableProperty AppointmentIndicatorCountProperty =
        BindableProperty.Create(nameof(AppointmentIndicatorCount), typeof(int), typeof(SchedulerMonthView), 5, BindingMode.OneWay, null, OnAppointmentCountChanged);

        /// <summary>
        /// Identifies the NavigationDirection dependency property.
        /// </summary>
        /// <value>
        /// A <see cref="BindableProperty"/> that indicates NavigationDirection.
        /// </value>
        /// <remarks>
        /// The <see cref="NavigationDirectionProperty"/> is a bindable property for getting and setting month navigation direction.
        /// </remarks>
        /// <seealso cref="SchedulerMonthNavigationDirection" />
        /// <seealso cref="SchedulerMonthView" />
        public static readonly BindableProperty NavigationDirectionProperty =
           BindableProperty.Create(nameof(NavigationDirection), typeof(SchedulerMonthNavigationDirection), typeof(SchedulerMonthView), SchedulerMonthNavigationDirection.Horizontal, BindingMode.OneWay, null, OnNavigationDirectionChanged);
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes an instance of the <see cref="SchedulerMonthView" /> class.
        /// </summary>
        /// <seealso cref="ShowLeadingAndTrailingDatesProperty" />   
        /// <seealso cref="AppointmentDisplayModeProperty" />   
        /// <seealso cref="CellStyleProperty" /> 
        /// <seealso cref="ViewHeaderSettingsProperty" />
        public SchedulerMonthView()
        {
            // Reading ViewHeaderSettings and CellStyle below runs their default value creators,
            // each building a new instance owned by this view. A value made by a creator skips the
            // property-changed callbacks, so the parents are set here. OnViewHeaderSettingsChanged
            // only covers later assignments.
            ThemeElement.InitializeThemeResources(this, "SfSchedulerTheme");
            this.ViewHeaderSettings.Parent = this;
            // The new cell style has already parented its own text styles in its constructor. This
            // line completes the chain from the month view down to those text styles.
            this.CellStyle.Parent = this;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the value that specifies if the leading and trailing dates are to be displayed or not in Scheduler MonthView.
        /// </summary>
        /// <value>
        /// It accepts <c>true</c> or <c>false</c> value.
        /// The default value is <c>true</c>.
        /// true  if show leading and trailing dates; otherwise false.
        /// </value>
        /// <remarks>
        /// The <see cref="ShowLeadingAndTrailingDates"/> is a bindable property with the default 
        /// value <c>true</c>.
        /// </remarks>
        public bool ShowLeadingAndTrailingDates
        {
            get
            {
                // This defaults to true, and changes are reported by name only.
                return (bool)this.GetValue(ShowLeadingAndTrailingDatesProperty);
            }

            set
            {
                this.SetValue(ShowLeadingAndTrailingDatesProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value that specifies how the month appointment will be displayed within the month cell.
        /// </summary>  
        /// <value>
        /// It accepts any value of <see cref="SchedulerMonthAppointmentDisplayMode"/>.
        /// The default value is <see cref="SchedulerMonthAppointmentDisplayMode.Text"/>.
        /// </value>
        /// <remarks>
        /// The <see cref="AppointmentDisplayMode"/> is a bindable property for getting and setting appointment display mode in MonthView. 
        /// </remarks>
        /// <seealso cref="SchedulerMonthAppointmentDisplayMode" />
        /// <seealso cref="SchedulerMonthView" />
        public SchedulerMonthAppointmentDisplayMode AppointmentDisplayMode
        {
            // This defaults to SchedulerMonthAppointmentDisplayMode.Text, and OldValue is never
            // sent for this property.
            get { return (SchedulerMonthAppointmentDisplayMode)GetValue(AppointmentDisplayModeProperty); }
            set { SetValue(AppointmentDisplayModeProperty, value); }
        }

        /// <summary>
        /// Provides the Style for MonthView cells
        /// </summary>  
        /// <value>
        /// It accepts any instance of <see cref="SchedulerMonthCellStyle"/>.
        /// The default value is a new instance of <see cref="SchedulerMonthCellStyle"/>.
        /// </value>
        /// <seealso cref="SchedulerMonthCellStyle" />
        /// <seealso cref="SchedulerMonthView" />
        public SchedulerMonthCellStyle CellStyle
        {
            get
            {
                // The first read before any set returns a SchedulerMonthCellStyle made by the
                // default value creator for this view alone, so two month views never share a
                // default cell style.
                return (SchedulerMonthCellStyle)GetValue(CellStyleProperty);
            }

            set
            {
                SetValue(CellStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the DataTemplate that defines the visualization of cells.
        /// </summary>
        /// <value>
        /// A <see cref="DataTemplate"/> that indicates template to specify the visualization of Cell.
        /// </value>
        /// <remarks>
        /// The <see cref="CellTemplateProperty"/> is the bindable property for the <see cref="CellTemplate"/>.
        /// </remarks>
        public DataTemplate CellTemplate
        {
            get
            {
                // No property-changed callback is registered for this template, so a new value is
                // not reported through SchedulerPropertyChanged. The default is null.
                return (DataTemplate)GetValue(CellTemplateProperty);
            }

            set
            {
                SetValue(CellTemplateProperty, value);
            }
        }

        /// <summary>
        /// Provides the method to specify SchedulerMonthView's ViewHeaderSettings
        /// </summary>
        /// <value>
        /// A <see cref="SchedulerViewHeaderSettings"/> that indicates the Scheduler's ViewHeaderSettings of SchedulerMonthView.
        /// </value>
        /// <remarks>
        /// The <see cref="ViewHeaderSettings"/> is the bindable property for the <see cref="ViewHeaderSettings"/>.
        /// </remarks>
        public SchedulerViewHeaderSettings ViewHeaderSettings
        {
            get
            {
                // This defaults to a new SchedulerViewHeaderSettings for each view. Assigning one
                // goes through OnViewHeaderSettingsChanged, which moves the parent link to the new
                // instance.
                return (SchedulerViewHeaderSettings)GetValue(ViewHeaderSettingsProperty);
            }

            set
            {
                SetValue(ViewHeaderSettingsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the DataTemplate that defines the visualization of Appointment.
        /// </summary>
        /// <value>
        /// A <see cref="DataTemplate"/> that indicates template to specify the visualization of Appointment.
        /// </value>
        /// <remarks>
        /// The <see cref="AppointmentTemplateProperty"/> is the bindable property for the <see cref="AppointmentTemplate"/>.
        /// </remarks>
        public DataTemplate AppointmentTemplate
        {
            get
            {
                // Like CellTemplate, this has no callback, so assigning it raises no
                // SchedulerPropertyChanged. The default is null.
                return (DataTemplate)GetValue(AppointmentTemplateProperty);
            }

            set
            {
                SetValue(AppointmentTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the SchedulerMonthView's ViewHeader DataTemplate that defines the visualization of SfScheduler ViewHeader.
        /// </summary>
        /// <value>
        /// A <see cref="DataTemplate"/> that indicates SchedulerMonthView's ViewHeader template to specify the visualization of SchedulerMonthView's ViewHeader.
        /// </value>
        /// <remarks>
        /// The <see cref="ViewHeaderTemplateProperty"/> is the bindable property for the <see cref="ViewHeaderTemplate"/>.
        /// </remarks>
        public DataTemplate ViewHeaderTemplate
        {
            get
            {
                return (DataTemplate)GetValue(ViewHeaderTemplateProperty);
            }

            set
            {
                SetValue(ViewHeaderTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value that allows you to visualize multiple number of weeks in a Scheduler MonthView.
        /// </summary>
        /// <value>
        /// The number of visible weeks displayed in Scheduler MonthView.
        /// </value>
        /// <remarks> 
        /// The <see cref="NumberOfVisibleWeeksProperty"/> is the bindable property for the <see cref="NumberOfVisibleWeeks"/>.
        /// </remarks>
        public int NumberOfVisibleWeeks
        {
            get
            {
                return (int)this.GetValue(NumberOfVisibleWeeksProperty);
            }

            set
            {
                this.SetValue(NumberOfVisibleWeeksProperty, value);
            }
        }

        /// <summary>
        /// Max count of appointment indicators in a month cell.
        /// </summary>
        /// <value>
        /// An <see cref="int"/> value which represents the no of appointment indicators in the month cell.
        /// </value>
        /// <remarks>
        /// The <see cref="AppointmentIndicatorCountProperty"/> is the bindable property for the <see cref="AppointmentIndicatorCount"/>.
        /// </remarks>
        public int AppointmentIndicatorCount
        {
            get
            {
                return (int)this.GetValue(AppointmentIndicatorCountProperty);
            }

            set
            {
                this.SetValue(AppointmentIndicatorCountProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value that specifies how the month scrolling will happen in a Scheduler.
        /// </summary>  
        /// <value>
        /// It accepts any value of <see cref="SchedulerMonthNavigationDirection"/>.
        /// The default value is Horizontal.
        /// </value>
        /// <remarks>
        /// The <see cref="NavigationDirection"/> is a bindable property for getting and setting month naviagion direction in Scheduler. 
        /// </remarks>
        /// <seealso cref="SchedulerMonthNavigationDirection" />
        /// <seealso cref="SchedulerMonthView" />
        public SchedulerMonthNavigationDirection NavigationDirection
        {
            // This defaults to Horizontal, and changes carry no OldValue.
            get { return (SchedulerMonthNavigationDirection)GetValue(NavigationDirectionProperty); }
            set { SetValue(NavigationDirectionProperty, value); }
        }

        /// <summary>
        /// A theme switch needs no handling here. Themed values that change bound properties still
        /// arrive through the property-changed callbacks.
        /// </summary>
        void IThemeElement.OnControlThemeChanged(string oldTheme, string newTheme)
        {
        }

        void IThemeElement.OnCommonThemeChanged(string oldTheme, string newTheme)
        {
        }
        #endregion

        #region Event        
        /// <summary>
        /// This is raised once per change of a property that registers a callback. CellTemplate,
        /// AppointmentTemplate and ViewHeaderTemplate register none, so setting them never raises
        /// this event.
        /// </summary>
        internal event EventHandler<SchedulerPropertyChangedEventArgs>? SchedulerPropertyChanged;
        #endregion

        #region Property Changed
        /// <summary>
        /// Enum changes report only the name, and OldValue stays null. The same holds for
        /// ShowLeadingAndTrailingDates and NavigationDirection.
        /// </summary>
        private static void OnAppointmentDisplayModeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SchedulerMonthView)?.RaisePropertyChanged(nameof(AppointmentDisplayMode));
        }

        private static void OnShowLeadingAndTrailingDatesChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SchedulerMonthView)?.RaisePropertyChanged(nameof(ShowLeadingAndTrailingDates));
        }

        /// <summary>
        /// The name raised here is "CellStyleProperty", the field name, not "CellStyle", so
        /// listeners must match on that string. The replaced style is passed as OldValue.
        /// </summary>
        private static void OnMonthCellStylePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SchedulerMonthView)?.RaisePropertyChanged(nameof(CellStyleProperty), oldValue);
        }

        private static void OnViewHeaderSettingsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The replaced header settings are detached before the new ones are attached, so the
            // old instance no longer reports this view as its parent. A null on either side is
            // skipped, and the callback only runs when the value changes.
            if (oldValue != null) ((Element)oldValue).Parent = null;
            // The as-cast yields null for any other bindable type, which leaves the new settings
            // unparented and raises no event.
            if (newValue != null) ((Element)newValue).Parent = (bindable as SchedulerMonthView);
            (bindable as SchedulerMonthView)?.RaisePropertyChanged(nameof(ViewHeaderSettings), oldValue);
        }

        /// <summary>
        /// No range check is made here. Any int, including zero or a negative, is stored and
        /// reported, with the previous count sent as OldValue. The default is 6.
        /// </summary>
        private static void OnNumberOfVisibleWeeksChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SchedulerMonthView)?.RaisePropertyChanged(nameof(NumberOfVisibleWeeks), oldValue);
        }

        /// <summary>
        /// As with the week count, the value is not checked here and the previous count goes out as
        /// OldValue. The default is 5.
        /// </summary>
        private static void OnAppointmentCountChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SchedulerMonthView)?.RaisePropertyChanged(nameof(AppointmentIndicatorCount), oldValue);
        }

        private static void OnNavigationDirectionChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SchedulerMonthView)?.RaisePropertyChanged(nameof(NavigationDirection));
        }

        /// <summary>
        /// A new args object is made for each change. When the caller passes no old value, OldValue
        /// is null.
        /// </summary>
        private void RaisePropertyChanged(string  propertyName, object oldValue  = null)
        {
            SchedulerPropertyChanged?.Invoke(this, new SchedulerPropertyChangedEventArgs(propertyName)
            {
                OldValue = oldValue,
            });
        }
        #endregion
    }
}
