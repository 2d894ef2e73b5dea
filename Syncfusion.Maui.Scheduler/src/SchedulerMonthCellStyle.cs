using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Themes;
using System;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Provides style for Scheduler MonthView.
    /// </summary>
    public class SchedulerMonthCellStyle : Element, IThemeElement
    {
        #region Bindable Properties Creation
        /// <summary>
        /// Identifies the BackgroundProperty bindable property.
        /// </summary>
        /// <value>
        /// A <seealso cref="BindableProperty"/> that indicates background of the Cell.
        /// </value>
        /// <remarks>
        /// The <see cref="BackgroundProperty"/> is a bindable property for getting and setting background of the cell.
        /// </remarks>
        /// <seealso cref="Brush.Transparent" />
        /// <seealso cref="SchedulerMonthCellStyle" />
        public static readonly BindableProperty BackgroundProperty
            = BindableProperty.Create(nameof(Background), typeof(Brush), 
                typeof(SchedulerMonthCellStyle), null, BindingMode.OneWay, null, OnBackgroundChanged, null, null, bindable => Brush.Transparent);

        /// <summary>
        /// Identifies the TodayBackground bindable property.
        /// </summary>
        /// <value>
        /// A <seealso cref="BindableProperty"/> that indicates TodayBackground of the Cell.
        /// </value>
        /// <remarks>
        /// The <see cref="TodayBackgroundProperty"/> is a bindable property for getting and setting background of the current day cell.
        /// </remarks>
        /// <seealso cref="Brush.Transparent" />
        /// <seealso cref="SchedulerMonthCellStyle" />
        public static readonly BindableProperty TodayBackgroundProperty
            = BindableProperty.Create(nameof(TodayBackground), typeof(Brush),
                typeof(SchedulerMonthCellStyle), null, BindingMode.OneWay, null, OnTodayBackgroundChanged, null, null, bindable => Brush.Transparent);


        /// <summary>
        /// Provides the backgound for leading day cells in SchedulerMonthView
        /// </summary>  
        /// <value>
        /// Determines the leading background of the month cell day inacessible dates. 
        /// The default value is <see cref="Brush.Transparent"/>.
        /// </value>
        /// <remarks>
        /// The <see cref="LeadingMonthBackgroundProperty"/> is a bindable property for getting and setting leading background of the cell.
        /// </remarks>
        /// <seealso cref="Brush.Transparent" />
        /// <seealso cref="SchedulerMonthCellStyle" />
        public static readonly BindableProperty LeadingMonthBackgroundProperty
            = BindableProperty.Create(nameof(LeadingMonthBackground), typeof(Brush),
                typeof(SchedulerMonthCellStyle), null, BindingMode.OneWay, null, OnLeadingMonthBackgroundChanged, null, null, bindable => Brush.Transparent);


        /// <summary>
        /// Provides the backgound for trailing day cells in SchedulerMonthView
        /// </summary>  
        /// <value>
        /// Determines the trailing background of the month cell day inacessible dates. 
        /// The default value is <see cref="Brush.Transparent"/>.
        /// </value>
        /// <remarks>
        /// The <see cref="TrailingMonthBackgroundProperty"/> is a bindable property for getting and setting trailing background of the cell.
        /// </remarks>
        /// <seealso cref="Brush.Transparent" />
        /// <seealso cref="SchedulerMonthCellStyle" />
        public static readonly BindableProperty TrailingMonthBackgroundProperty
            = BindableProperty.Create(nameof(TrailingMonthBackground), typeof(Brush),
                typeof(SchedulerMonthCellStyle), null, BindingMode.OneWay, null, OnTrailingMonthBackgroundChanged, null, null, bindable => Brush.Transparent);

        /// <summary>
        /// Identifies the TextStyleProperty bindable property.
        /// </summary>
        /// <value>
        /// A <see cref="BindableProperty"/> that indicates TextStyle in Cells.
        /// </value>
        /// <remarks>
        /// The <see cref="TextStyleProperty"/> is a bindable property for getting and setting text style of the cell.
        /// </remarks>
        /// <seealso cref="SchedulerTextStyle" />
        /// <seealso cref="SchedulerMonthCellStyle" />
        public static readonly BindableProperty TextStyleProperty
            = BindableProperty.Create(nameof(TextStyle), typeof(SchedulerTextStyle), typeof(SchedulerMonthCellStyle), null, BindingMode.OneWay, null, OnTextStyleChanged, null, null, bindable => new SchedulerTextStyle
            {
                FontSize = SchedulerViewHelper.GetDefaultMonthDayFontSize(),
                TextColor = Color.FromArgb("1C1B1F")
            });

        /// <summary>
        /// Identifies the LeadingMonthTextStyleProperty bindable property.
        /// </summary>
        /// <value>
        /// A <see cref="BindableProperty"/> that indicates TextStyle in Cells.
        /// </value>
        /// <remarks>
        /// <see cref="SchedulerTextStyle" />
        /// </remarks>
        /// <seealso cref="SchedulerTextStyle" />
        public static readonly BindableProperty LeadingMonthTextStyleProperty
            = BindableProperty.Create(nameof(LeadingMonthTextStyle), typeof(SchedulerTextStyle), typeof(SchedulerMonthCellStyle), null, BindingMode.OneWay, null, OnLeadingMonthTextStyleChanged, null, null, bindable => new SchedulerTextStyle
            {
                FontSize = SchedulerViewHelper.GetDefaultMonthDayFontSize(),
                TextColor = Color.FromArgb("1C1B1F").WithAlpha(0.38f)
            });

        /// <summary>
        /// Identifies the TrailingMonthTextStyleProperty bindable property.
        /// </summary>
        /// <value>
        /// A <see cref="BindableProperty"/> that indicates TextStyle in Cells.
        /// </value>
        /// <remarks>
        /// <see cref="SchedulerTextStyle" />
        /// </remarks>
        /// <seealso cref="SchedulerTextStyle" />
        public static readonly BindableProperty TrailingMonthTextStyleProperty
            = BindableProperty.Create(nameof(TrailingMonthTextStyle), typeof(SchedulerTextStyle), typeof(SchedulerMonthCellStyle), null, BindingMode.OneWay, null, OnTrailingMonthTextStyleChanged, null, null, bindable => new SchedulerTextStyle
            {
                FontSize = SchedulerViewHelper.GetDefaultMonthDayFontSize(),
                TextColor = Color.FromArgb("1C1B1F").WithAlpha(0.38f)
            });
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes an instance of the <see cref="SchedulerMonthCellStyle"/> class.
        /// </summary>
        /// <seealso cref="BackgroundProperty"/>   
        /// <seealso cref="TodayBackgroundProperty"/>  
        /// <seealso cref="TextStyleProperty"/>
        public SchedulerMonthCellStyle()
        {
            // Reading each text style below runs its default value creator, which builds a new
            // instance for this style alone. A value made that way skips OnTextStyleChanged and
            // its siblings, so the parents are set here by hand. Without these lines the default
            // text styles stay outside this element's tree.
            ThemeElement.InitializeThemeResources(this, "SfSchedulerTheme");
            this.TextStyle.Parent = this;
            this.LeadingMonthTextStyle.Parent = this;
            this.TrailingMonthTextStyle.Parent = this;
        }
        #endregion

        #region Explicit Methods
        /// <summary>
        /// A theme switch needs no work here. Themed values that change bound properties still
        /// arrive through their property-changed callbacks.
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
        /// This is raised for every property change of this style. Only the three text-style
        /// callbacks fill OldValue, and brush changes report just the property name.
        /// </summary>
        internal event EventHandler<SchedulerPropertyChangedEventArgs>? SchedulerPropertyChanged;
        #endregion

        #region Property Changed
        /// <summary>
        /// Brush changes carry only the name, and the replaced brush is not passed on.
        /// </summary>
        private static void OnBackgroundChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SchedulerMonthCellStyle)?.RaisePropertyChanged(nameof(Background));
        }

        private static void OnTodayBackgroundChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SchedulerMonthCellStyle)?.RaisePropertyChanged(nameof(TodayBackground));
        }

        private static void OnLeadingMonthBackgroundChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SchedulerMonthCellStyle)?.RaisePropertyChanged(nameof(LeadingMonthBackground));
        }

        private static void OnTrailingMonthBackgroundChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SchedulerMonthCellStyle)?.RaisePropertyChanged(nameof(TrailingMonthBackground));
        }

        private static void OnTextStyleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The outgoing text style is detached before the new one is attached, so a replaced
            // instance no longer reports this style as its parent. The callback runs only when the
            // value changes, so old and new are never the same instance here. A null on either
            // side is skipped. Assigning null leaves the property null and still raises the change
            // with the old instance as OldValue.
            if (oldValue != null) ((Element)oldValue).Parent = null;
            // The as-cast yields null for any other bindable type. The new text style is then left
            // without a parent, and no event is raised.
            if (newValue != null) ((Element)newValue).Parent = (bindable as SchedulerMonthCellStyle);
            (bindable as SchedulerMonthCellStyle)?.RaisePropertyChanged(nameof(TextStyle), oldValue);
        }

        private static void OnLeadingMonthTextStyleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // This is the same parent hand-over as TextStyle: the old leading style is detached,
            // then the new one is attached.
            if (oldValue != null) ((Element)oldValue).Parent = null;
            if (newValue != null) ((Element)newValue).Parent = (bindable as SchedulerMonthCellStyle);
            (bindable as SchedulerMonthCellStyle)?.RaisePropertyChanged(nameof(LeadingMonthTextStyle), oldValue);
        }

        private static void OnTrailingMonthTextStyleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // This is the same parent hand-over as TextStyle, for the trailing style.
            if (oldValue != null) ((Element)oldValue).Parent = null;
            if (newValue != null) ((Element)newValue).Parent = (bindable as SchedulerMonthCellStyle);
            (bindable as SchedulerMonthCellStyle)?.RaisePropertyChanged(nameof(TrailingMonthTextStyle), oldValue);
        }

        /// <summary>
        /// A fresh args object is built for each change. When no old value is given, OldValue stays
        /// null, which is always the case for the four brush properties.
        /// </summary>
        private void RaisePropertyChanged(string  propertyName, object oldValue = null)
        {
            SchedulerPropertyChanged?.Invoke(this, new SchedulerPropertyChangedEventArgs(propertyName)
            {
                OldValue = oldValue,
            });
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the background of cells in Scheduler MonthView.
        /// </summary>
        /// <value>
        /// It accepts any instance of <see cref="Brush"/> and its derived types.
        /// </value>
        /// <remarks>
        /// The <see cref="Background"/> is a bindable property with the default 
        /// value <see cref="Brush.Transparent"/>.
        /// </remarks>
        public Brush Background
        {
            // Until it is set, this returns the Brush.Transparent from the default value creator.
            // After an explicit null it returns null.
            get { return (Brush)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the background of today cell in Scheduler MonthView.
        /// </summary>
        /// <value>
        /// It accepts any instance of <see cref="Brush"/> and its derived types.
        /// </value>
        /// <remarks>
        /// The <see cref="TodayBackground"/> is a bindable property with the default 
        /// value <see cref="Brush.Transparent"/>.
        /// </remarks>
        public Brush TodayBackground
        {
            // As with Background, this is Transparent until set and null after an explicit null.
            get { return (Brush)GetValue(TodayBackgroundProperty); }
            set { SetValue(TodayBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the background of leading day cells in Scheduler MonthView.
        /// </summary>
        /// <value>
        /// It accepts any instance of <see cref="Brush"/> and its derived types.
        /// </value>
        /// <remarks>
        /// The <see cref="LeadingMonthBackground"/> is a bindable property with the default 
        /// value <see cref="Brush.Transparent"/>.
        /// </remarks>
        public Brush LeadingMonthBackground
        {
            get { return (Brush)GetValue(LeadingMonthBackgroundProperty); }
            set { SetValue(LeadingMonthBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the background of trailing day cells in Scheduler MonthView.
        /// </summary>
        /// <value>
        /// It accepts any instance of <see cref="Brush"/> and its derived types.
        /// </value>
        /// <remarks>
        /// The <see cref="TrailingMonthBackground"/> is a bindable property with the default 
        /// value <see cref="Brush.Transparent"/>.
        /// </remarks>
        public Brush TrailingMonthBackground
        {
            get { return (Brush)GetValue(TrailingMonthBackgroundProperty); }
            set { SetValue(TrailingMonthBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text style of cells in Scheduler MonthView.
        /// </summary>
        /// <value>
        /// It accepts any instance of <see cref="SchedulerTextStyle"/>.
        /// </value>
        /// <remarks>
        /// The <see cref="TextStyle"/> is a bindable property with the default 
        /// value <see cref="TextStyle"/>.
        /// </remarks>
        public SchedulerTextStyle TextStyle
        {
            // The first read before any set builds the default text style with the month-day
            // default font size and a fully opaque text colour. The instance belongs to this style
            // object and is not shared.
            get { return (SchedulerTextStyle)GetValue(TextStyleProperty); }
            set { SetValue(TextStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the schedular text style of leading cells in Scheduler MonthView.
        /// </summary>
        /// <value>
        /// It accepts any instance of <see cref="SchedulerTextStyle"/>.
        /// </value>
        /// <remarks>
        /// The <see cref="LeadingMonthTextStyle"/> is a bindable property with the default 
        /// value <see cref="TextStyle"/>.
        /// </remarks>
        public SchedulerTextStyle LeadingMonthTextStyle
        {
            // The default leading colour matches TextStyle's colour but with alpha 0.38, about 97
            // of 255. Leading text is therefore drawn more transparent than the TextStyle default.
            get { return (SchedulerTextStyle)GetValue(LeadingMonthTextStyleProperty); }
            set { SetValue(LeadingMonthTextStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the schedular text style of trailing cells in Scheduler MonthView.
        /// </summary>
        /// <value>
        /// It accepts any instance of <see cref="SchedulerTextStyle"/>.
        /// </value>
        /// <remarks>
        /// The <see cref="TrailingMonthTextStyle"/> is a bindable property with the default 
        /// value <see cref="TextStyle"/>.
        /// </remarks>
        public SchedulerTextStyle TrailingMonthTextStyle
        {
            // This has the same default as LeadingMonthTextStyle. Each read before a set returns
            // the one instance made for this style.
            get { return (SchedulerTextStyle)GetValue(TrailingMonthTextStyleProperty); }
            set { SetValue(TrailingMonthTextStyleProperty, value); }
        }
        #endregion
    }
}
