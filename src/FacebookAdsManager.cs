using System;
using System.Collections.Generic;
using AudienceNetwork;
using UnityEngine;

namespace Clicker
{
    /// <summary>
    /// Rewarded and interstitial ads from Facebook Audience Network, driven through IAdsManager.
    /// Rewarded video callbacks only set flags, and onUpdate turns them into analytics events and
    /// the reward callback on the next frame.
    /// </summary>
    public class FacebookAdsManager : MonoBehaviour, IAdsManager
    {
        RewardedVideoAd rewardedVideoAd;
        InterstitialAd interstitialAd;

        AdsPlacement placement;
        string objectId;
        bool _videoCompleted;
        bool _videoClosed;
        Action callback;

        #region IAdsManager implementation

        public int Index
        {
            get
            {
                // Sorts last, after AdMob's 2.
                return 3;
            }
        }

        public int ShowsNumber
        {
            get
            {
                return PlayerPrefs.GetInt("FacebookAdsShowsNumber");
            }
            set
            {
                PlayerPrefs.SetInt("FacebookAdsShowsNumber", value);
            }
        }

        public bool IsRewardedReady
        {
            get
            {
                return rewardedVideoAd.IsValid();
            }
        }

        public bool IsSimpleReady
        {
            get
            {
                return interstitialAd.IsValid();
            }
        }

        #endregion

        void Awake()
        {
            rewardedVideoAd = new RewardedVideoAd("YOUR_FACEBOOK_REWARDED_PLACEMENT_ID");
            rewardedVideoAd.RewardedVideoAdComplete = delegate { _videoCompleted = true; };
            rewardedVideoAd.RewardedVideoAdDidClose = delegate { _videoClosed = true; };
            rewardedVideoAd.LoadAd();

            interstitialAd = new InterstitialAd("YOUR_FACEBOOK_INTERSTITIAL_PLACEMENT_ID");
            // As with AdMob, every interstitial close loads the next one and is reported as
            // canceled.
            interstitialAd.InterstitialAdDidClose = delegate
            {
                interstitialAd.LoadAd();
                Core.Analytics.SendVideoAdsEvent(placement, AdsResult.canceled, objectId);
            };
            interstitialAd.LoadAd();

            GlobalEvents.onUpdate += onUpdate;
        }

        #region IAdsManager implementation

        /// <summary>
        /// Periodic placements are served by interstitials and every other placement by rewarded
        /// video.
        /// </summary>
        public bool IsVideoReady(AdsPlacement placement)
        {
            return placement == AdsPlacement.periodic ? IsSimpleReady : IsRewardedReady;
        }

        public void ShowRewarded(Action successCallback, AdsPlacement placement, string objectId)
        {
            if (IsRewardedReady)
            {
                callback = successCallback;
                this.placement = placement;
                this.objectId = objectId;
                _videoClosed = false;
                _videoCompleted = false;
                rewardedVideoAd.Show();
                ShowsNumber++;
                Core.AppsFlyer.TrackEvent(new Dictionary<string, object>(), "ad_watched");
            }
            else
                Debug.Log("Facebook rewarded video is not ready");
        }

        public void ShowSimpleAd(AdsPlacement placement, string objectId)
        {
            if (IsSimpleReady)
            {
                this.placement = placement;
                this.objectId = objectId;
                interstitialAd.Show();
                ShowsNumber++;
                Core.AppsFlyer.TrackEvent(new Dictionary<string, object>(), "ad_watched");
            }
            else
                Debug.Log("Facebook interstitial is not ready");
        }

        public void UpdateAlternateNumber(int number)
        {
        }

        #endregion

        /// <summary>
        /// Every close loads the next rewarded video; only a video watched to the end calls back.
        /// </summary>
        void onUpdate()
        {
            if (_videoClosed)
            {
                _videoClosed = false;
                rewardedVideoAd.LoadAd();
                Core.Analytics.SendVideoAdsEvent(placement, _videoCompleted ? AdsResult.watched : AdsResult.canceled, objectId);
                if (_videoCompleted && callback != null)
                    callback();
                callback = null;
            }
        }
    }
}
