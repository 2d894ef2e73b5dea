using System;
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the SchedulerTimeRegion class that defines the scheduler time region properties.
    /// </summary>
    public class SchedulerTimeRegion : SchedulerRegionBase, IThemeElement
    {
        #region BindableProperty
        /// <summary>
        /// Identifies the <see cref="Background"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value is a solid brush of color #1C1B1F with 0.04 alpha.
        /// </value>
        public static readonly BindableProperty BackgroundProperty =
            BindableProperty.Create(nameof(Background), typeof(Brush), typeof(SchedulerTimeRegion), null, BindingMode.OneWay, null, OnBackgroundChanged, null, null, bindable => new SolidColorBrush(Color.FromArgb("#1C1B1F").WithAlpha(0.04f)));

        /// <summary>
        /// Identifies the <see cref="TextStyle"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value is a <see cref="SchedulerTextStyle"/> with text color #1C1B1F at 0.38 alpha and font size 14.
        /// </value>
        public static readonly BindableProperty TextStyleProperty =
            BindableProperty.Create(nameof(TextStyle), typeof(SchedulerTextStyle), typeof(SchedulerTimeRegion), null, BindingMode.OneWay, null, OnTextStyleChanged, null, null, bindable => new SchedulerTextStyle()
            {
                TextColor = Color.FromArgb("#1C1B1F").WithAlpha(0.38f),
                FontSize = 14
            });
        #endregion
        /// <summary>
        /// The base constructor runs first, so StartTime and EndTime already hold the current time
        /// and RecurrenceRule is empty.
        /// </summary>
        public SchedulerTimeRegion()
        {
            // Theme resources are registered before the default TextStyle is read.
            ThemeElement.InitializeThemeResources(this, "SfSchedulerTheme");
            // The default style comes from the value creator, which skips OnTextStyleChanged, so
            // it is parented here. Each region gets its own default instance.
            TextStyle.Parent = this;
            // Text, TimeZone and EnablePointerInteraction are plain properties, so changing them
            // later raises no PropertyChanged or SchedulerPropertyChanged.
            this.EnablePointerInteraction = true;
            this.Text = string.Empty;
            // This defaults to the local zone. ActualRecurrenceExceptionDates is not created here
            // and stays null until it is assigned.
            this.TimeZone = TimeZoneInfo.Local;
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the text on the time region.
        /// </summary>
        /// <value>It accepts and returns the <see langword="string" /> value.</value>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the time zone for the time regions.
        /// </summary>
        public TimeZoneInfo TimeZone { get; set; }

        /// <summary>
        /// Gets or sets the bool value to indicate whether the pointer events should be called or not.
        /// </summary>
        public bool EnablePointerInteraction { get; set; }

        /// <summary>
        /// Gets or sets the text style the slot text.
        /// </summary>
        /// <value>The default value is <see cref="SchedulerTextStyle"/>.</value>
        public SchedulerTextStyle TextStyle
        {
            get
            {
                return (SchedulerTextStyle)GetValue(TextStyleProperty);
            }

            set
            {
                SetValue(TextStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the background of the time region.
        /// </summary>
        /// <value>The default value is a solid brush of color #1C1B1F with 0.04 alpha.</value>
        public Brush Background
        {
            get
            {
                // Each region gets a new default brush of #1C1B1F at 0.04 alpha. A change notifies
                // through the base RaisePropertyChanged with the old brush.
                return (Brush)GetValue(BackgroundProperty);
            }

            set
            {
                SetValue(BackgroundProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the start time of <see cref="SchedulerTimeRegion"/>.
        /// </summary>
        internal DateTime ActualStartTime { get; set; }

        /// <summary>
        /// Gets or sets the end time of <see cref="SchedulerTimeRegion"/>.
        /// </summary>
        internal DateTime ActualEndTime { get; set; }
        
        /// <summary>
        /// Gets or sets the actual recurrence exception dates that are updated while rendering the time regions.
        /// </summary>
        internal List<DateTime> ActualRecurrenceExceptionDates { get; set; }

        #endregion

        #region Interface Implementation

        /// <summary>
        /// On control theme changed
        /// </summary>
        /// <param name="oldTheme">The Old Theme.</param>
        /// <param name="newTheme">The New Theme.</param>
        void IThemeElement.OnControlThemeChanged(string oldTheme, string newTheme)
        {
        }

        /// <summary>
        /// On common Theme changed
        /// </summary>
        /// <param name="oldTheme">The Old Theme.</param>
        /// <param name="newTheme">The New Theme.</param>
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
            (bindable as SchedulerTimeRegion)?.RaisePropertyChanged(nameof(Background), oldValue);
        }

        /// <summary>
        /// Raises when the value of the <see cref="TextStyle"/> is changed.
        /// </summary>
        /// <param name="bindable">The bindable.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        static void OnTextStyleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The replaced style is detached so it no longer refers to this region. The change
            // then reaches both the public and the internal base events with the old style.
            if (oldValue != null)
            {
                ((SchedulerTextStyle)oldValue).Parent = null;
            }

            // A null style leaves nothing attached, and the TextStyle getter then returns null.
            if (newValue != null)
            {
                ((SchedulerTextStyle)newValue).Parent = bindable as SchedulerTimeRegion;
            }

            (bindable as SchedulerTimeRegion)?.RaisePropertyChanged(nameof(TextStyle), oldValue);
        }
        
        #endregion
    }
}
