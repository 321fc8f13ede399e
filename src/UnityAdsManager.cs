using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

namespace Clicker
{
    /// <summary>
    /// Rewarded and interstitial ads from Unity Ads, driven through IAdsManager. The show result
    /// only sets flags, and onUpdate turns them into analytics events and the reward callback on
    /// the next frame.
    /// </summary>
    public class UnityAdsManager : MonoBehaviour, IAdsManager
    {
        const string RewardedPlacementId = "rewardedVideo";
        const string SimplePlacementId = "video";

        AdsPlacement placement;
        string objectId;
        string shownPlacementId;
        bool _videoCompleted;
        bool _videoClosed;
        Action callback;

        #region IAdsManager implementation

        public int Index
        {
            get
            {
                // Sorts first, before AdMob's 2.
                return 1;
            }
        }

        /// <summary>
        /// Persisted across sessions; AdsManager starts rotating sources once it reaches the
        /// alternation threshold.
        /// </summary>
        public int ShowsNumber
        {
            get
            {
                return PlayerPrefs.GetInt("UnityAdsShowsNumber");
            }
            set
            {
                PlayerPrefs.SetInt("UnityAdsShowsNumber", value);
            }
        }

        public bool IsRewardedReady
        {
            get
            {
                return Advertisement.IsReady(RewardedPlacementId);
            }
        }

        public bool IsSimpleReady
        {
            get
            {
                return Advertisement.IsReady(SimplePlacementId);
            }
        }

        #endregion

        void Awake()
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
            Advertisement.Load(RewardedPlacementId);
            Advertisement.Load(SimplePlacementId);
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
            show(RewardedPlacementId, successCallback, placement, objectId);
        }

        public void ShowSimpleAd(AdsPlacement placement, string objectId)
        {
            show(SimplePlacementId, null, placement, objectId);
        }

        public void UpdateAlternateNumber(int number)
        {
        }

        #endregion

        void show(string placementId, Action successCallback, AdsPlacement placement, string objectId)
        {
            if (!Advertisement.IsReady(placementId))
            {
                Debug.Log("Unity Ads " + placementId + " is not ready");
                return;
            }
            callback = successCallback;
            this.placement = placement;
            this.objectId = objectId;
            shownPlacementId = placementId;
            _videoClosed = false;
            _videoCompleted = false;
            Advertisement.Show(placementId, new ShowOptions { resultCallback = handleShowResult });
            ShowsNumber++;
            Core.AppsFlyer.TrackEvent(new Dictionary<string, object>(), "ad_watched");
        }

        void handleShowResult(ShowResult result)
        {
            _videoCompleted = result == ShowResult.Finished;
            _videoClosed = true;
        }

        /// <summary>
        /// Every close loads the next ad of its kind; only an ad watched to the end calls back.
        /// </summary>
        void onUpdate()
        {
            if (_videoClosed)
            {
                _videoClosed = false;
                Advertisement.Load(shownPlacementId);
                Core.Analytics.SendVideoAdsEvent(placement, _videoCompleted ? AdsResult.watched : AdsResult.canceled, objectId);
                if (_videoCompleted && callback != null)
                    callback();
                callback = null;
            }
        }
    }
}
