/*
 * A StackLayout subclass whose constructor only builds the content declared in its XAML.
 */
using Common.Maui.Data;
using Syncfusion.Maui.Popup;
using System.Runtime.CompilerServices;

namespace Common.Maui.Templates
{
    public partial class SymbolMenuPopup : StackLayout
    {
        public SymbolMenuPopup()
        {
            // Without this call the layout would stay empty.
            InitializeComponent();
        }
    }
}
