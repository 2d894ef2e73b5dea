/*
 * Opens web pages in the system browser and starts email composition, swallowing every error so
 * callers never receive an exception.
 */
namespace Common.Maui.Helper;

public static class UrlHelper
{
    public static async Task OpenWebsite(string url)
    {
        try
        {
            if (!url.Contains("http"))
            {
                url = "https://" + url;
            }
            Uri uri = new Uri(url);
            await Browser.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
        }
        catch (Exception)
        {
            // ignore
        }
    }
    
    public static async Task SendEmail(string subject, List<string> recipients)
    {
        try
        {
            // Only subject and recipients are filled in; no body is set.
            await Microsoft.Maui.ApplicationModel.Communication.Email.ComposeAsync(new()
            {
                Subject = subject,
                To = recipients,
            });
        }
        catch (Exception)
        {
            // ignore
        }
    }
}
