/*
 * Declares a yes/no check for showing ads and a getter for an ads id.
 */
namespace Common.Maui.Service;

public interface IAdService
{
    bool ShowAds();
    string GetAdsId();
}
