/*
 * Code-behind for a XAML template: when an Entry gains focus, a lone "0" is cleared so typing
 * starts fresh, and any other text is fully selected for overwriting.
 */
using System;
using Common.Maui.Localization;
using Microsoft.Maui.Controls;

namespace Common.Maui.Templates;

public partial class DbSettingsFieldsV2
{
    public DbSettingsFieldsV2()
    {
        InitializeComponent();
    }

    private void Entry_Focused(object sender, FocusEventArgs e)
    {
        var entry = sender as Entry;
        
        // Null text leaves nothing to clear or select.
        if (entry == null || entry.Text == null)
        {
            return;
        }

        if (entry.Text.Equals("0"))
        {
            entry.Text = String.Empty;
        }
        else
        {
            // Selecting from 0 across the full length, for example 4 characters for "12.5", lets
            // the next keystroke replace the whole value.
            entry.CursorPosition = 0;
            entry.SelectionLength = entry.Text.Length;
        }
    }
}
