// Stand-in for the Facebook Audience Network ad service: a load makes an ad ready, a show uses it
// up and raises the ad's callbacks at once, as watched to the end unless ViewerClosesEarly is set.
using System;

namespace AudienceNetwork
{
    public class RewardedVideoAd
    {
        // Set by the caller to have the next rewarded videos closed before their end.
        public static bool ViewerClosesEarly;
        bool loaded;
        public Action RewardedVideoAdComplete;
        public Action RewardedVideoAdDidClose;

        public RewardedVideoAd(string placementId)
        {
        }

        public void LoadAd()
        {
            loaded = true;
        }

        public bool IsValid()
        {
            return loaded;
        }

        public void Show()
        {
            Console.WriteLine("Facebook Audience Network rewarded video shown");
            loaded = false;
            if (!ViewerClosesEarly)
                RewardedVideoAdComplete?.Invoke();
            RewardedVideoAdDidClose?.Invoke();
        }
    }

    public class InterstitialAd
    {
        bool loaded;
        public Action InterstitialAdDidClose;

        public InterstitialAd(string placementId)
        {
        }

        public void LoadAd()
        {
            loaded = true;
        }

        public bool IsValid()
        {
            return loaded;
        }

        public void Show()
        {
            Console.WriteLine("Facebook Audience Network interstitial shown");
            loaded = false;
            InterstitialAdDidClose?.Invoke();
        }
    }
}
