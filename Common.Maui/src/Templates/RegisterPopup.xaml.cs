/*
 * Copies each register form field's latest validation result into a matching static flag in
 * Settings.DataFormSettings, where code outside this view can read it.
 */
using Syncfusion.Maui.DataForm;

namespace Common.Maui.Templates;

public partial class RegisterPopup : StackLayout
{
    public RegisterPopup()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Each call overwrites one flag with e.IsValid, so a flag holds only the most recent result.
    /// If UserName fails and then passes, its flag ends true. Property names not listed here change
    /// no flag.
    /// </summary>
    private void SfDataForm_ValidateProperty(object sender, DataFormValidatePropertyEventArgs e)
    {
        switch (e.PropertyName)
        {
            case "UserName":
                Settings.DataFormSettings.IsRegisterDataFormValidUserName = e.IsValid;
                break;
            case "FirstName":
                Settings.DataFormSettings.IsRegisterDataFormValidFirstName = e.IsValid;
                break;
            case "LastName":
                Settings.DataFormSettings.IsRegisterDataFormValidLastName = e.IsValid;
                break;
            case "Email":
                Settings.DataFormSettings.IsRegisterDataFormValidEmail = e.IsValid;
                break;
            case "Password":
                Settings.DataFormSettings.IsRegisterDataFormValidPassword = e.IsValid;
                break;
            // The retyped password gets its own flag, separate from Password.
            case "RetypePassword":
                Settings.DataFormSettings.IsRegisterDataFormValidRetypePassword = e.IsValid;
                break;
        }
    }
}
