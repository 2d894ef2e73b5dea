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
    /// The picker enables user to pick a value from the collection.
    /// </summary>
    public class DataFormPickerItem : DataFormListItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormPickerItem"/> class.
        /// </summary>
        public DataFormPickerItem()
        {
            EditorType = DataFormEditorType.Picker;
        }
    }
}
