// Stand-in for the Google Mobile Ads service (AdMob): a load makes an ad ready, a show uses it up
// and raises the ad's events at once, as watched to the end unless ViewerClosesEarly is set, and
// closed then unless ViewerClosesLater is set.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        // Set by the caller to have the next rewarded videos closed before their end.
        public static bool ViewerClosesEarly;
        // Set by the caller to leave the next rewarded videos open until it calls Close.
        public static bool ViewerClosesLater;

        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class Reward : EventArgs
    {
    }

    public class InterstitialAd
    {
        bool loaded;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Destroy()
        {
            loaded = false;
        }

        public void Show()
        {
            Console.WriteLine("AdMob interstitial shown");
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RewardBasedVideoAd
    {
        bool loaded;
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Console.WriteLine("AdMob rewarded video shown");
            loaded = false;
            if (!MobileAds.ViewerClosesEarly)
                OnAdRewarded?.Invoke(this, new Reward());
            if (!MobileAds.ViewerClosesLater)
                Close();
        }

        public void Close()
        {
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Show();
        }

        public void Show()
        {
            Console.WriteLine("AdMob banner shown");
        }

        public void Hide()
        {
            Console.WriteLine("AdMob banner hidden");
        }
    }
}
