using Common.Maui.Service;

namespace CommonMaui.Example;

/// <summary>
/// The example app: its colours first, then Common.Maui's styles, merged as the household app's App.xaml does.
/// </summary>
public class App : Application
{
    public App()
    {
        Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("Colors.xaml;assembly=CommonMaui.Example", UriKind.Relative) });
        Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("Styles/Styles.xaml;assembly=Common.Maui", UriKind.Relative) });
    }
}

/// <summary>
/// The example app shows no ads.
/// </summary>
public class AdService : IAdService
{
    public bool ShowAds() => false;

    public string GetAdsId() => string.Empty;
}
