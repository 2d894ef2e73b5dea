/*
 * Hosts the user data form and copies each field's validation result into DataFormSettings.
 * IsUpdateUserDataFormValid there is true only when first name, last name and email are all valid.
 */
namespace Common.Maui.Templates;

public partial class UpdateUserDataPopup : StackLayout
{
    public UpdateUserDataPopup()
    {
        InitializeComponent();
    }

    private void SfDataForm_ValidateProperty(object sender, Syncfusion.Maui.DataForm.DataFormValidatePropertyEventArgs e)
    {
        // Any other property name is ignored, so its flag keeps whatever the reset or the last
        // validation set.
        switch (e.PropertyName)
        {
            case nameof(global::Common.Maui.Data.UpdateUserDataFormModel.FirstName):
                global::Common.Maui.Settings.DataFormSettings.IsUpdateUserDataFormValidFirstName = e.IsValid;
                break;

            case nameof(global::Common.Maui.Data.UpdateUserDataFormModel.LastName):
                global::Common.Maui.Settings.DataFormSettings.IsUpdateUserDataFormValidLastName = e.IsValid;
                break;

            case nameof(global::Common.Maui.Data.UpdateUserDataFormModel.Email):
                global::Common.Maui.Settings.DataFormSettings.IsUpdateUserDataFormValidEmail = e.IsValid;
                break;
        }
    }
}
