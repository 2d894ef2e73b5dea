using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using System.ComponentModel.DataAnnotations;
using Syncfusion.Maui.Inputs;
using Syncfusion.Maui.Buttons;
using Syncfusion.Maui.Core.Internals;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics.Text;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Devices;
using Microsoft.Maui;

#if ANDROID
using AView = Android.Views.View;
#endif
#if IOS
using UIKit;
#endif

#if CLANG || NETSTANDARD1_1
#else
#endif

namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// The AutoComplete displays a list of suggestions that match the entered text in an editable field.
    /// </summary>
    public class DataFormAutoCompleteItem : DataFormListItem
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the text search mode option for the suggestion source.
        /// </summary>
        public DataFormTextSearchMode TextSearchMode
        {
            get => (DataFormTextSearchMode)GetValue(TextSearchModeProperty);
            set => SetValue(TextSearchModeProperty, value);
        }

        /// <summary>
        /// Gets or sets a value that indicates the maximum height of drop-down in AutoComplete editor.
        /// </summary>
        public double MaxDropDownHeight
        {
            get => (double)GetValue(MaxDropDownHeightProperty);
            set => SetValue(MaxDropDownHeightProperty, value);
        }

        #endregion

        #region Implementation

        #region Dependency Properties     

        /// <summary>
        /// Identifies the <see cref="TextSearchModeProperty"/> bindable property.
        /// </summary>
        public static readonly BindableProperty TextSearchModeProperty =
            BindableProperty.Create(nameof(TextSearchMode), typeof(DataFormTextSearchMode), typeof(DataFormAutoCompleteItem), DataFormTextSearchMode.Contains, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="MaxDropDownHeightProperty"/> bindable property.
        /// </summary> 
        public static readonly BindableProperty MaxDropDownHeightProperty =
            BindableProperty.Create(nameof(MaxDropDownHeight), typeof(double), typeof(DataFormAutoCompleteItem), 400d, BindingMode.OneWay);

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormAutoCompleteItem"/> class.
        /// </summary>
        public DataFormAutoCompleteItem() : base()
        {
            Themes.ThemeElement.InitializeThemeResources(this, "SfDataFormTheme");
            EditorType = DataFormEditorType.AutoComplete;
        }

        #endregion
        #endregion
    }
}
