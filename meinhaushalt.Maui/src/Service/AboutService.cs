/*
 * Supplies the data for the about screen. GetAsync builds a fixed About record from localized
 * resources, the running app version and bundled logo file names, with no I/O. GetTipps forwards
 * to the injected data service.
 */
using Common.Maui.Data;
using Common.Maui.Localization;
using Common.Maui.Service;
using Common.Maui.Settings;
using Microsoft.Maui.ApplicationModel;
using meinhaushalt.Maui.Localization;

namespace meinhaushalt.Maui.Service;

public class AboutService : IAboutService
{
    private readonly IDataService _service;
    
    public AboutService(IDataService service)
    {
        _service = service;
    }
    
    public Task<About> GetAsync()
    {
        var info = new About(
            AppResource.AppTitle,
            AppInfo.VersionString,
            CommonResource.Author,
            "author@contact.example",
            CommonResource.UrlPeltaRo,
            "logo_meinhaushalt.png",
            "logo_peltaro.png");

        // Nothing is awaited, so the record is returned as an already completed task.
        return Task.FromResult(info);
    }

    public async Task<List<Tipps>> GetTipps()
    {
        return await _service.GetAllTipps();
    }

    
}
