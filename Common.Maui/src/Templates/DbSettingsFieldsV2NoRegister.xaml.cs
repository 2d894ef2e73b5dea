/*
 * Code-behind for a StackLayout template that loads its compiled XAML and, when an entry gains
 * focus, prepares its text for overwriting.
 */
using Common.Maui.Localization;
using Syncfusion.Maui.Core;
using System;

namespace Common.Maui.Templates;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DbSettingsFieldsV2NoRegister : StackLayout
{
    public DbSettingsFieldsV2NoRegister()
    {
        InitializeComponent();
    }

    private void Entry_Focused(object sender, FocusEventArgs e)
    {
        var entry = (Entry)sender;

        if (entry == null || entry.Text == null)
        {
            return;
        }

        // Only the exact text "0" is cleared; any other text, such as "12", is selected from
        // position 0 through its full length.
        if (entry.Text.Equals("0"))
        {
            entry.Text = string.Empty;
        }
        else
        {
            entry.CursorPosition = 0;
            entry.SelectionLength = entry.Text.Length;
        }
    }
}
