using System.ComponentModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.Scheduler
{
    /// <summary>
    /// Defines a resource that is used to show appointment mapped to a resource.
    /// </summary>
    public class SchedulerResource : Element, INotifyPropertyChanged, IThemeElement
    {
        #region BindableProperty

        /// <summary>
        /// Identifies the <see cref="Background"/> bindable property.
        /// </summary>
        /// <value>
        /// It holds the <see cref="Background"/> value of the <see cref="SchedulerResource"/>.
        /// </value>
        public static readonly BindableProperty BackgroundProperty =
            BindableProperty.Create(nameof(Background), typeof(Brush), typeof(SchedulerResource), null, BindingMode.OneWay, null, OnBackgroundChanged, null, null, bindable => Brush.Transparent);

        #endregion

        #region Fields

        string name;
        object id;
        Brush foreground;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SchedulerResource"/> class.
        /// </summary>
        public SchedulerResource()
        {
            // Theme resources are registered first, before the plain fields get their defaults.
            ThemeElement.InitializeThemeResources(this, "SfSchedulerTheme");
            this.name = string.Empty;
            // Without an assigned Id the resource uses its boxed hash code. Resources created
            // without an Id therefore usually differ, though hash codes are not guaranteed to be
            // unique.
            this.id = this.GetHashCode();
            this.foreground = Brush.Transparent;
        }

        #endregion

        #region Event

        /// <summary>
        /// Occurs when the provided value of any property changes.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>It accepts and returns the <see langword="string" /> value.</value>
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                if (name != value)
                {
                    name = value;
                    RaisePropertyChanged(nameof(Name));
                }
            }
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>It accepts and returns the <see cref="object" /> value.</value>
        public object Id
        {
            get
            {
                return id;
            }

            set
            {
                // Ids compare by reference as object. Assigning an equal value in a new box, such
                // as another boxed 5, still counts as a change and notifies.
                if (id != value)
                {
                    id = value;
                    RaisePropertyChanged(nameof(Id));
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of background in the resource.
        /// </summary>
        /// <value>It accepts and returns the <see cref="Brush"/> value.</value>
        public Brush Background
        {
            get
            {
                // Background is a bindable property. Its change notice comes from
                // OnBackgroundChanged, and its default is a transparent brush from the value
                // creator.
                return (Brush)this.GetValue(BackgroundProperty);
            }

            set
            {
                this.SetValue(BackgroundProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the color of foreground in the resource.
        /// </summary>
        /// <value>It accepts and returns the <see cref="Brush"/> value.</value>
        public Brush Foreground
        {
            get
            {
                return foreground;
            }

            set
            {
                // Foreground is a plain field, so unlike Background it cannot be the target of a
                // binding. It notifies only through this setter.
                if (foreground != value)
                {
                    foreground = value;
                    RaisePropertyChanged(nameof(Foreground));
                }
            }
        }

        /// <summary>
        /// Gets or sets the resource source object.
        /// </summary>
        /// <value>The default value is null.</value>
        public object? DataItem
        {
            get;
            internal set;
        }

        #endregion

        #region Interface Implementation

        /// <inheritdoc/>
        void IThemeElement.OnControlThemeChanged(string oldTheme, string newTheme)
        {
        }

        /// <inheritdoc/>
        void IThemeElement.OnCommonThemeChanged(string oldTheme, string newTheme)
        {
        }

        /// <summary>
        /// This raises only the public PropertyChanged, without an old value.
        /// </summary>
        internal void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Raises when the value of the <see cref="Background" /> is changed.
        /// </summary>
        /// <param name="bindable">The bindable.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        static void OnBackgroundChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SchedulerResource)?.RaisePropertyChanged(nameof(Background));
        }

        #endregion
    }
}
