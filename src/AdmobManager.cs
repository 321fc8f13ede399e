using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;

namespace Clicker
{
	/// <summary>
	/// Rewarded, interstitial and bottom-banner ads from Google Mobile Ads, driven through
	/// IAdsManager. Ad callbacks only set flags, and onUpdate turns them into analytics events and
	/// the reward callback on the next frame.
	/// </summary>
	public class AdmobManager : MonoBehaviour, IAdsManager
	{
	    private InterstitialAd interstitial;
	    private RewardBasedVideoAd rewardBasedVideo;
	    private BannerView bannerView;
		
		#region IAdsManager implementation

        public int Index
        {
            get
            {
                // Fixed sort key used by AdsManager.sortAds; it puts this source after any source
                // with a lower Index.
                return 2;
            }
        }

        public int ShowsNumber
        {
            get
            {
                // Persisted across sessions in PlayerPrefs, so the count keeps growing between
                // launches.
                return PlayerPrefs.GetInt("cn7r84tbc8347xn73t4xb3ed");
            }
            set
            {
                PlayerPrefs.SetInt("cn7r84tbc8347xn73t4xb3ed", value);
            }
        }

        public bool IsRewardedReady
	    {
	        get
	        {
	            return rewardBasedVideo.IsLoaded();
	        }
	    }

        /// <summary>
        /// Interstitial readiness, used only for the periodic placement.
        /// </summary>
        public bool IsSimpleReady
	    {
	        get
	        {
	            return interstitial.IsLoaded();
	        }
	    }

        AdsPlacement placement;
        string objectId;
        bool watchingVideo = false;
		/// <summary>
		/// Set by Google Mobile Ads event handlers and read in onUpdate, which keeps game-side work
		/// inside Unity's update loop.
		/// </summary>
		bool _videoCompleted;
		bool _videoClosed;
		Action callback;
		#endregion

        string BottomBannerId
        {
            get
            {
                return "YOUR_ADMOB_BANNER_UNIT_ID";
            }
        }

        string InterstitialId
        {
            get
            {
                return "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
            }
        }

        string RewardedVideoId
        {
            get
            {
                return "YOUR_ADMOB_REWARDED_UNIT_ID";
            }
        }

        void Awake()
        {
            init();
        }

        void init()
        {
            string appId = "YOUR_ADMOB_APP_ID";

            // The SDK must be initialised before any ad object is built or loaded, so this runs
            // first.
            MobileAds.Initialize(appId);

	        rewardBasedVideo = RewardBasedVideoAd.Instance;
            // Handlers go on the shared RewardBasedVideoAd instance once here, so repeated loads
            // never add duplicates.
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;

            RequestInterstitial();
            RequestRewardBasedVideo();

            RequestBanner();

            // Without this subscription the completed/closed flags are never processed and the
            // reward callback never fires.
            GlobalEvents.onUpdate += onUpdate;
        }
		
		#region IAdsManager implementation

        /// <summary>
        /// Periodic placements are served by interstitials and every other placement by rewarded
        /// video. ShowRewarded still shows rewarded video even when it is asked for a periodic
        /// placement.
        /// </summary>
        public bool IsVideoReady(AdsPlacement placement)
        {
            switch(placement)
            {
                case AdsPlacement.periodic:
                    return IsSimpleReady;
                default:
                    return IsRewardedReady;
            }
        }
		
		#endregion

		void onUpdate()
		{
			if(watchingVideo)
			{
				// The rewarded flag is checked before the closed flag, so a frame with both set
				// fires the reward and clears watchingVideo before the close is handled.
				if(_videoCompleted)
				{
					Core.Analytics.SendVideoAdsEvent(placement, AdsResult.watched, objectId);

					if(callback != null)
                        callback();
					callback = null;
					watchingVideo = false;
				}
			}
			// Every close reloads the rewarded video, in this frame or a later one; only a close
			// with no reward is reported as canceled, and it drops the callback.
			if(_videoClosed)
			{
				_videoClosed = false;
		        RequestRewardBasedVideo();

				if(watchingVideo)
					Core.Analytics.SendVideoAdsEvent(placement, AdsResult.canceled, objectId);

				callback = null;
				watchingVideo = false;
			}
		}

	    public void ShowBottomBanner()
	    {
			// The first call only loads the banner, and with this code a successful load displays
			// it. Later calls use Show, because the banner is already loaded.
			if(!bannerRequested)
			{
				bannerRequested = true;
                // Create an empty ad request.
                AdRequest request = new AdRequest.Builder().Build();
                bannerView.LoadAd(request);

			}
			else
		        bannerView.Show();
	    }

        bool bannerRequested = false;
	    public void HideBottomBanner()
        {
            bannerView.Hide();
        }
		
		#region IAdsManager implementation

        public void ShowRewarded(Action successCallback, AdsPlacement placement, string objectId)
		{
            if (IsRewardedReady)
			{
				callback = successCallback;
				this.placement = placement;
                this.objectId = objectId;
				watchingVideo = true;
				
				// Flags from a previous showing are cleared before Show so stale state cannot
				// trigger this callback.
				_videoClosed = false;
				_videoCompleted = false;
                rewardBasedVideo.Show();
                // This counts attempts to show; it is incremented whether or not the user finishes
                // the ad.
                ShowsNumber++;
                Core.AppsFlyer.TrackEvent(new Dictionary<string, object>(), "ad_watched");
            }
            else
                Debug.Log("revard don't ready");
        }

        public void ShowSimpleAd(AdsPlacement placement, string objectId)
        {
            if (IsSimpleReady)
            {
                this.placement = placement;
                this.objectId = objectId;
                interstitial.Show();
                ShowsNumber++;
                Core.AppsFlyer.TrackEvent(new Dictionary<string, object>(), "ad_watched");
            }
            else
                Debug.Log("ShowSimpleAd does not ready");
        }


        #endregion

        #region init ads
        private void RequestInterstitial()
        {
            // A new InterstitialAd is built for each load, and the close handler is attached to
            // each new instance.
            interstitial = new InterstitialAd(InterstitialId);
            interstitial.OnAdClosed += HandleInterstitialClosed;
            // Create an empty ad request.
            AdRequest request = new AdRequest.Builder().Build();
            interstitial.LoadAd(request);
        }

        private void HandleInterstitialClosed(object sender, EventArgs e)
        {
            interstitial.Destroy();
            RequestInterstitial();
            // Every interstitial close is reported as canceled, using the placement and id saved
            // by the last ShowSimpleAd call.
            Core.Analytics.SendVideoAdsEvent(placement, AdsResult.canceled, objectId);
        }

        private void RequestBanner()
        {
            bannerView = new BannerView(BottomBannerId, AdSize.Banner, AdPosition.Bottom);
        }

        private void RequestRewardBasedVideo()
        {
            AdRequest request = new AdRequest.Builder().Build();
            rewardBasedVideo.LoadAd(request, RewardedVideoId);
        }
		
        public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
        {
            print("HandleRewardBasedVideoClosed event received");
			_videoClosed = true;
        }

        public void HandleRewardBasedVideoRewarded(object sender, Reward args)
        {
			_videoCompleted = true;
        }
        #endregion



        /// <summary>
        /// Left empty on purpose: this source does not use the alternation threshold.
        /// </summary>
        public void UpdateAlternateNumber(int number)
        {
            
        }
    }
}
