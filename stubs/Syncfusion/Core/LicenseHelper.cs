// Stand-in for Syncfusion's licence check, run by the controls when they are made or shown. There is no
// valid key and none is ever accepted, whatever was registered: the check prints the unlicensed notice
// once per process and lets the control carry on, as the unlicensed product does.
namespace Syncfusion.Maui.Core;

public static class LicenseHelper
{
    private const string UnlicensedNotice = "Syncfusion license: this application was built with an unlicensed version of Syncfusion controls.";

    private static int _noticeShown;

    public static bool ValidateLicense(object control)
    {
        if (Interlocked.Exchange(ref _noticeShown, 1) == 0)
        {
            Console.WriteLine(UnlicensedNotice);
        }

        return false;
    }

    /// <summary>The same check for the controls that pass a flag with it: no key is accepted either way.</summary>
    public static bool ValidateLicense(object control, bool option) => ValidateLicense(control);
}
