using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

namespace Clicker
{
	/// <summary>
	/// Facade over the concrete ad sources. It rotates rewarded and interstitial requests between
	/// the enabled sources, while banners always go through AdMob.
	/// </summary>
	public class AdsManager : MonoBehaviour, IAdsManager
	{
        bool facebookAdsEnabled = false;

        UnityAdsManager unityAds;
        AdmobManager admobAds;
        FacebookAdsManager facebookAds;

        /// <summary>
        /// Enabled sources only. ShowRewarded and ShowSimpleAd index into this list modulo its
        /// count, so an empty list makes them throw DivideByZeroException.
        /// </summary>
        List<IAdsManager> adSources;
        IAdsManager currentAds;

        int currentIndex
        {
            get
            {
                // Rotation position, persisted so the cycle continues across sessions. It only
                // grows until it is reset to 0.
                return PlayerPrefs.GetInt("423c84ty34t78934tv7b34", 0);
            }
            set
            {
                PlayerPrefs.SetInt("423c84ty34t78934tv7b34", value);
            }
        }

        void Awake()
        {
            unityAds = Core.CreateInstance<UnityAdsManager>();
            admobAds = Core.CreateInstance<AdmobManager>();
            facebookAds = Core.CreateInstance<FacebookAdsManager>();

            adSources = new List<IAdsManager>();
            // These flags are read before the Set methods run, so their field initialisers decide
            // the starting list. The list is not sorted here; only the Set methods sort it.
            if (unityAdsEnabled)
                adSources.Add(unityAds);
            if (admobAdsEnabled)
                adSources.Add(admobAds);
            if (facebookAdsEnabled)
                adSources.Add(facebookAds);

            // Start on Unity Ads; ShowRewarded and ShowSimpleAd replace this on every call.
            currentAds = unityAds;
        }

        bool unityAdsEnabled = true;
        public void SetEnabledUnityAds(bool enabled)
        {
            if (enabled)
            {
                if (!adSources.Contains(unityAds))
                {
                    adSources.Add(unityAds);
                }
            }
            else
            {
                adSources.Remove(unityAds);
            }
            unityAdsEnabled = enabled;
            sortAds();
        }

        bool admobAdsEnabled = true;
        public void SetEnabledAdmobAds(bool enabled)
        {
            if (enabled)
            {
                if (!adSources.Contains(admobAds))
                {
                    adSources.Add(admobAds);
                }
            }
            else
            {
                adSources.Remove(admobAds);
            }
            admobAdsEnabled = enabled;
            sortAds();
        }

        public void SetEnabledFacebookAds(bool enabled)
        {
            if (enabled)
            {
                if (!adSources.Contains(facebookAds))
                {
                    adSources.Add(facebookAds);
                }
            }
            else
            {
                adSources.Remove(facebookAds);
            }
            facebookAdsEnabled = enabled;
            sortAds();
        }

        private void sortAds()
        {
            adSources.Sort(delegate (IAdsManager x, IAdsManager y)
            {
                // Ascending Index keeps the rotation order fixed no matter in which order sources
                // were enabled.
                return x.Index.CompareTo(y.Index);
            });
        }

        /// <summary>
        /// Number of Unity Ads shows before rotation starts; below it, every request starts at
        /// index 0.
        /// </summary>
        int alternateNumber = 5;
        public void UpdateAlternateNumber(int number)
        {
            alternateNumber = number;
        }

        #region IAdsManager implementation

        public int Index
        {
            get
            {
                return 0;
            }
        }

        public bool IsRewardedReady
		{
            get
            {
                foreach (IAdsManager ads in adSources)
                {
                    if (ads.IsRewardedReady)
                        return true;
                }
                return false;
            }
        }

        public bool IsSimpleReady
        {
            get
            {
                foreach (IAdsManager ads in adSources)
                {
                    if (ads.IsSimpleReady)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Auto-property; this facade itself never updates it.
        /// </summary>
        public int ShowsNumber { get; set; }

        public bool IsVideoReady(AdsPlacement placement)
		{
            foreach (IAdsManager ads in adSources)
            {
                if (ads.IsVideoReady(placement))
                    return true;
            }
            return false;
        }

		public void ShowBottomBanner()
        {
            if (admobAds != null)
                admobAds.ShowBottomBanner();
        }
        
        public void HideBottomBanner()
        {
            if (admobAds != null)
                admobAds.HideBottomBanner();
        }
        public void ShowRewarded(Action successCallback, AdsPlacement placement, string objectId)
        {
            // The Unity Ads count from the previous show decides this, so with the default of 5
            // the first five shows always restart at source 0. After that each call moves one
            // source further along, for example index 7 with 2 sources gives adSources[1].
            currentIndex = unityAds.ShowsNumber >= alternateNumber ? currentIndex + 1 : 0;
            currentAds = adSources[currentIndex % adSources.Count];
            // Tries each source at most once. If none is ready, currentAds ends on a source that
            // is not ready and the check below skips showing.
            for (int i = 0; i < adSources.Count; i++)
            {
                if (!currentAds.IsVideoReady(placement))
                {
                    currentIndex ++;
                    currentAds = adSources[currentIndex % adSources.Count];
                }
                else
                    break;
            }

            if (currentAds != null && currentAds.IsVideoReady(placement))
                currentAds.ShowRewarded(successCallback, placement, objectId);
        }

        public void ShowSimpleAd(AdsPlacement placement, string objectId)
        {
            // Uses the same rotation rule as ShowRewarded and shares its persisted index, so
            // rewarded and interstitial requests move the same counter.
            currentIndex = unityAds.ShowsNumber >= alternateNumber ? currentIndex + 1 : 0;
            currentAds = adSources[currentIndex % adSources.Count];
            for (int i = 0; i < adSources.Count; i++)
            {
                if (!currentAds.IsVideoReady(placement))
                {
                    currentIndex++;
                    currentAds = adSources[currentIndex % adSources.Count];
                }
                else
                    break;
            }

            if (currentAds != null && currentAds.IsVideoReady(placement))
                currentAds.ShowSimpleAd(placement, objectId);
        }
        #endregion
    }
}
