/*
 * Code-behind for a change-password StackLayout that adjusts entry text on focus and copies each
 * password field's data-form validation result into shared static flags in DataFormSettings, where
 * other code can read them.
 */
namespace Common.Maui.Templates;

public partial class ChangePasswordPopup : StackLayout
{
	public ChangePasswordPopup()
	{
		InitializeComponent();
    }

    private void Entry_Focused(System.Object sender, Microsoft.Maui.Controls.FocusEventArgs e)
    {
        if (sender is Entry entry && entry.Text is not null)
        {
            // Text of exactly "0" is cleared; any other text is fully selected so typing replaces
            // it.
            if (entry.Text.Equals("0"))
                entry.Text = string.Empty;
            else
            {
                entry.CursorPosition = 0;
                entry.SelectionLength = entry.Text.Length;
            }
        }
    }

    private void SfDataForm_ValidateProperty(object sender, Syncfusion.Maui.DataForm.DataFormValidatePropertyEventArgs e)
    {
        // Each case records the latest IsValid for one field; other property names are ignored.
        switch (e.PropertyName)
        {
            case nameof(global::Common.Maui.Data.ChangePasswordFormModel.CurrentPassword):
                global::Common.Maui.Settings.DataFormSettings.IsChangePasswordDataFormValidOldPassword = e.IsValid;
                break;

            case nameof(global::Common.Maui.Data.ChangePasswordFormModel.NewPassword):
                global::Common.Maui.Settings.DataFormSettings.IsChangePasswordDataFormValidNewPassword = e.IsValid;
                break;

            case nameof(global::Common.Maui.Data.ChangePasswordFormModel.RetypeNewPassword):
				global::Common.Maui.Settings.DataFormSettings.IsChangePasswordDataFormValidRetypePassword = e.IsValid;
                break;
        }
    }
}
