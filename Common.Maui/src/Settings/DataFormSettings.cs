namespace Common.Maui.Settings;

/// <summary>
/// The validity of each field of the register, change password and user data forms, as the forms report it.
/// </summary>
public static class DataFormSettings
{
    /// <summary>
    /// Each flag is set by the form's validation event. A static flag starts false, so the register
    /// form counts as invalid until every field has reported valid.
    /// </summary>
    public static bool IsRegisterDataFormValidUserName { get; set; }
    public static bool IsRegisterDataFormValidFirstName { get; set; }
    public static bool IsRegisterDataFormValidLastName { get; set; }
    public static bool IsRegisterDataFormValidEmail { get; set; }
    public static bool IsRegisterDataFormValidPassword { get; set; }
    public static bool IsRegisterDataFormValidRetypePassword { get; set; }

    /// <summary>
    /// True only when all six fields were last reported valid.
    /// </summary>
    public static bool IsRegisterDataFormValid =>
        IsRegisterDataFormValidUserName && IsRegisterDataFormValidFirstName && IsRegisterDataFormValidLastName &&
        IsRegisterDataFormValidEmail && IsRegisterDataFormValidPassword && IsRegisterDataFormValidRetypePassword;

    public static bool IsChangePasswordDataFormValidOldPassword { get; set; }
    public static bool IsChangePasswordDataFormValidNewPassword { get; set; }
    public static bool IsChangePasswordDataFormValidRetypePassword { get; set; }

    public static bool IsChangePasswordDataFormValid =>
        IsChangePasswordDataFormValidOldPassword && IsChangePasswordDataFormValidNewPassword &&
        IsChangePasswordDataFormValidRetypePassword;

    /// <summary>
    /// The change password form opens empty: no field is valid yet.
    /// </summary>
    public static void ResetChangePasswordDataFormValid()
    {
        IsChangePasswordDataFormValidOldPassword = false;
        IsChangePasswordDataFormValidNewPassword = false;
        IsChangePasswordDataFormValidRetypePassword = false;
    }

    /// <summary>
    /// These flags stay false until ResetUpdateUserDataFormValid sets them, so that reset must run
    /// before the form is checked.
    /// </summary>
    public static bool IsUpdateUserDataFormValidFirstName { get; set; }
    public static bool IsUpdateUserDataFormValidLastName { get; set; }
    public static bool IsUpdateUserDataFormValidEmail { get; set; }

    public static bool IsUpdateUserDataFormValid =>
        IsUpdateUserDataFormValidFirstName && IsUpdateUserDataFormValidLastName && IsUpdateUserDataFormValidEmail;

    /// <summary>
    /// The user data form opens with the stored data of the user, which is valid.
    /// </summary>
    public static void ResetUpdateUserDataFormValid()
    {
        IsUpdateUserDataFormValidFirstName = true;
        IsUpdateUserDataFormValidLastName = true;
        IsUpdateUserDataFormValidEmail = true;
    }
}
