/*
 * A resource dictionary whose constructor loads the entries declared in its paired XAML.
 */
using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.ImageEditor;

public partial class SfImageEditorStyles : ResourceDictionary
{
	public SfImageEditorStyles()
	{
		InitializeComponent();
	}
}
