/*
 * Code-behind for a StackLayout whose entry focus handler clears a lone "0", so typing starts
 * fresh, and otherwise selects all the existing text so typing replaces it.
 */
using Common.Maui.Data;
using Syncfusion.Maui.Popup;

namespace Common.Maui.Templates;

public partial class MultiSelectPopup : StackLayout
{
    public MultiSelectPopup()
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

        if (entry.Text.Equals("0"))
        {
            entry.Text = string.Empty;
        }
        else
        {
            // Starting at 0 and spanning the full length selects all the text; for "12", the
            // selection covers both characters.
            entry.CursorPosition = 0;
            entry.SelectionLength = entry.Text.Length;
        }
    }
}
