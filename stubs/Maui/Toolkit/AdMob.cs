// Stand-in for the ad service Plugin.MauiMTAdmob: no ad is ever loaded or shown; the calls are recorded
// (CrossMauiMTAdmob.Current.Calls) so that the app's use of it can be seen.
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;
using Plugin.MauiMTAdmob.Extra;

namespace Plugin.MauiMTAdmob
{
    public interface IMauiMTAdmob
    {
        IReadOnlyList<string> Calls { get; }

        void Init(object context, string appId, object? options);

        void LoadInterstitial(string adUnitId);

        bool IsInterstitialLoaded();

        void ShowInterstitial();
    }

    public static class CrossMauiMTAdmob
    {
        public static IMauiMTAdmob Current { get; } = new MauiMTAdmob();

        private sealed class MauiMTAdmob : IMauiMTAdmob
        {
            private readonly List<string> _calls = new();

            public IReadOnlyList<string> Calls
            {
                get
                {
                    lock (_calls)
                    {
                        return _calls.ToList();
                    }
                }
            }

            internal void Record(string call)
            {
                lock (_calls)
                {
                    _calls.Add(call);
                }
            }

            public void Init(object context, string appId, object? options) => Record($"Init {appId}");

            public void LoadInterstitial(string adUnitId) => Record($"LoadInterstitial {adUnitId}");

            /// <summary>
            /// Always false here. An app that checks this before ShowInterstitial therefore never
            /// shows one, while the real plugin gives true once an interstitial has loaded.
            /// </summary>
            public bool IsInterstitialLoaded() => false;

            public void ShowInterstitial() => Record("ShowInterstitial (none loaded)");
        }

        internal static void Record(string call) => ((MauiMTAdmob)Current).Record(call);
    }

    public static class MauiMTAdmobExtensions
    {
        public static MauiAppBuilder UseMauiMTAdmob(this MauiAppBuilder builder) => builder;
    }
}

namespace Plugin.MauiMTAdmob.Extra
{
    public enum BannerSize
    {
        Default,
        Banner,
        SmartBanner,
        AnchoredAdaptive,
        Fullbanner,
        Leaderboard
    }

    public enum CollapsibleBannerMode
    {
        None,
        Top,
        Bottom
    }
}

namespace Plugin.MauiMTAdmob.Controls
{
    /// <summary>A banner place: it stays empty.</summary>
    public class MTAdView : View
    {
        public string? AdsId { get; set; }

        public BannerSize AdSize { get; set; }

        public void LoadAd() => LoadAd(CollapsibleBannerMode.None);

        public void LoadAd(CollapsibleBannerMode mode) => CrossMauiMTAdmob.Record($"LoadAd {AdsId} {AdSize}");
    }
}
