/*
 * Reports that ads are shown only on Android, and returns one fixed ad unit id.
 */
using Common.Maui.Service;

namespace meinhaushalt.Maui.Service;

public class AdService : IAdService
{
    private const string ADS_ID = "<admob-ad-unit-id>";

    public bool ShowAds()
    {
        return DeviceInfo.Current.Platform == DevicePlatform.Android;
    }

    public string GetAdsId()
    {
        return ADS_ID;
    }
    
}
