/*
 * Code-behind for a StackLayout whose focused entries either clear a lone "0" or select all their
 * text.
 */
namespace Common.Maui.Templates;

public partial class DbSettingsFields : StackLayout
{
	public DbSettingsFields()
	{
		InitializeComponent();
	}
	void Entry_Focused(object sender, FocusEventArgs e)
	{
		Entry entry = (Entry)sender;
		if (entry is null || entry.Text is null) return;
		if (entry.Text.Equals("0")) entry.Text = string.Empty;
		else
		{
			// Selecting from the start over the full length lets typing replace the whole value.
			entry.CursorPosition = 0;
			entry.SelectionLength = entry.Text.Length;
		}
	}
}
