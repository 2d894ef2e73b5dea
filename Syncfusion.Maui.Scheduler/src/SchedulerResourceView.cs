using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Represents the SchedulerResourceView class that defines the scheduler resource view properties.
    /// </summary>
    public class SchedulerResourceView : Element, IThemeElement
    {
        #region BindableProperty

        /// <summary>
        /// Identifies the <see cref="Resources"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value is null.
        /// </value>
        public static readonly BindableProperty ResourcesProperty =
            BindableProperty.Create(nameof(Resources), typeof(object), typeof(SchedulerResourceView), null, BindingMode.OneWay, null, OnResourcesChanged, null, null, bindable => null);

        /// <summary>
        /// Identifies the <see cref="Mapping"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value is null.
        /// </value>
        public static readonly BindableProperty MappingProperty =
            BindableProperty.Create(nameof(Mapping), typeof(SchedulerResourceMapping), typeof(SchedulerResourceView), null, BindingMode.OneWay, null, null, null, null, bindable => null);

        /// <summary>
        /// Identifies the <see cref="SelectedResourceId"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value is null.
        /// </value>
        public static readonly BindableProperty SelectedResourceIdProperty =
            BindableProperty.Create(nameof(SelectedResourceId), typeof(object), typeof(SchedulerResourceView), null, BindingMode.OneWay, null, OnSelectedResourceIdChanged, null, null, bindable => null);

        /// <summary>
        /// Identifies the <see cref="TextStyle"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value is a <see cref="SchedulerTextStyle"/> with text color #1C1B1F.
        /// </value>
        public static readonly BindableProperty TextStyleProperty =
            BindableProperty.Create(nameof(TextStyle), typeof(SchedulerTextStyle), typeof(SchedulerResourceView), null, BindingMode.OneWay, null, OnTextStylePropertyChanged, null, null, bindable => new SchedulerTextStyle()
            {
                TextColor = Color.FromArgb("1C1B1F")
            });

        /// <summary>
        /// Identifies the <see cref="HeaderTemplate"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value is null.
        /// </value>
        public static readonly BindableProperty HeaderTemplateProperty =
            BindableProperty.Create(nameof(HeaderTemplate), typeof(DataTemplate), typeof(SchedulerResourceView), null, BindingMode.OneWay, null, null, null, null, bindable => null);

        /// <summary>
        /// Identifies the <see cref="MinimumRowHeight"/> bindable property.
        /// </summary>
        /// <value>
        /// The default value is -1.
        /// </value>
        public static readonly BindableProperty MinimumRowHeightProperty =
            BindableProperty.Create(nameof(MinimumRowHeight), typeof(double), typeof(SchedulerResourceView), null, BindingMode.OneWay, null, OnMinimumRowHeightPropertyChanged, null, null, bindable => (double)-1);
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SchedulerResourceView"/> class.
        /// </summary>
        public SchedulerResourceView()
        {
            // Theme resources are registered before TextStyle is touched.
            ThemeElement.InitializeThemeResources(this, "SfSchedulerTheme");
            // The default style comes from the value creator, which does not run
            // OnTextStylePropertyChanged, so the parent link must be set here. Each view gets its
            // own default instance, so this changes no other view.
            this.TextStyle.Parent = this;
        }

        #endregion

        #region Event
        /// <summary>
        /// RaisePropertyChanged raises only this internal event. It carries the old value for
        /// Resources, SelectedResourceId and TextStyle, and null for MinimumRowHeight.
        /// </summary>
        internal event EventHandler<SchedulerPropertyChangedEventArgs>? SchedulerPropertyChanged;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the scheduler resources.
        /// </summary>
        /// <value>It accepts and returns the list of object.</value>
        public object Resources
        {
            get
            {
                // Resources is typed as object, so any value can be assigned. A replacement is
                // reported through SchedulerPropertyChanged with the previous value.
                return this.GetValue(ResourcesProperty);
            }

            set
            {
                // Setting the same instance again raises no callback, because the bindable
                // property ignores an equal value.
                this.SetValue(ResourcesProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the mapping property name.
        /// </summary>
        /// <value>It accepts and returns the object <see cref="SchedulerResourceMapping"/> value.</value>
        public SchedulerResourceMapping Mapping
        {
            get
            {
                // Mapping has no change callback, so replacing it raises no
                // SchedulerPropertyChanged.
                return (SchedulerResourceMapping)this.GetValue(MappingProperty);
            }

            set
            {
                this.SetValue(MappingProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected resource id.
        /// </summary>
        /// <value>It accepts and returns the list of object.</value>
        public object SelectedResourceId
        {
            get
            {
                // Changing the selected id notifies with the previous id as the old value. A null
                // id is allowed and is the default.
                return this.GetValue(SelectedResourceIdProperty);
            }

            set
            {
                this.SetValue(SelectedResourceIdProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the display text styles for resource view's text.
        /// </summary>
        /// <value>It accepts and returns the object <see cref="SchedulerTextStyle"/> value.</value>
        public SchedulerTextStyle TextStyle
        {
            get
            {
                return (SchedulerTextStyle)this.GetValue(TextStyleProperty);
            }

            set
            {
                this.SetValue(TextStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the header template of the scheduler resource view.
        /// </summary>
        /// <value>It accepts and returns the object <see cref="DataTemplate"/> value.</value>
        public DataTemplate HeaderTemplate
        {
            get
            {
                // HeaderTemplate has no change callback, so swapping templates raises no
                // SchedulerPropertyChanged.
                return (DataTemplate)this.GetValue(HeaderTemplateProperty);
            }

            set
            {
                this.SetValue(HeaderTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the minimum row height of the scheduler resource view.
        /// </summary>
        /// <value>The default value is -1.</value>
        public double MinimumRowHeight
        {
            get
            {
                // This defaults to -1. Its callback reports no old value, so listeners receive
                // null as OldValue.
                return (double)this.GetValue(MinimumRowHeightProperty);
            }

            set
            {
                this.SetValue(MinimumRowHeightProperty, value);
            }
        }
        #endregion

        #region Public Methods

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

        #endregion

        #region Internal Methods

        /// <summary>
        /// Occurs when any property changes.
        /// </summary>
        /// <param name="propertyName">The name of the property that should be raised.If <see langword="null"/>, <see langword="string.Empty"/> will be used.</param>
        /// <param name="oldValue">The old value.</param>
        internal void RaisePropertyChanged(string propertyName, object? oldValue = null)
        {
            // With no listener attached the args are never created, because the null-conditional
            // call skips evaluating them.
            this.SchedulerPropertyChanged?.Invoke(this, new SchedulerPropertyChangedEventArgs(propertyName) { OldValue = oldValue });
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Raises when the value of the <see cref="Resources"/> is changed.
        /// </summary>
        /// <param name="bindable">The bindable.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        static void OnResourcesChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SchedulerResourceView)?.RaisePropertyChanged(nameof(Resources), oldValue);
        }

        /// <summary>
        /// Raises when the value of the <see cref="SelectedResourceId"/> is changed.
        /// </summary>
        /// <param name="bindable">The bindable.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        static void OnSelectedResourceIdChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SchedulerResourceView)?.RaisePropertyChanged(nameof(SelectedResourceId), oldValue);
        }

        /// <summary>
        /// Raises when the value of the <see cref="TextStyle"/> is changed.
        /// </summary>
        /// <param name="bindable">The bindable.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        static void OnTextStylePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The replaced style is detached first so it no longer points to this view and can be
            // reused elsewhere.
            if (oldValue != null)
            {
                ((SchedulerTextStyle)oldValue).Parent = null;
            }

            // Assigning null leaves no style attached, and the TextStyle getter then returns null.
            if (newValue != null)
            {
                ((SchedulerTextStyle)newValue).Parent = bindable as SchedulerResourceView;
            }

            (bindable as SchedulerResourceView)?.RaisePropertyChanged(nameof(TextStyle), oldValue);
        }

        /// <summary>
        /// Raises when the value of the <see cref="MinimumRowHeight"/> is changed.
        /// </summary>
        /// <param name="bindable">The bindable.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        static void OnMinimumRowHeightPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SchedulerResourceView)?.RaisePropertyChanged(nameof(MinimumRowHeight));
        }
        #endregion
    }
}
