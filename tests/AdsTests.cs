using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

namespace Clicker.Tests
{
    public class AdsTests
    {
        [Fact]
        public void RewardedVideoCallsBackOnceAndSourcesTakeTurnsAfterTheThreshold()
        {
            Game.Start();
            int rewards = 0;
            string[] lines = Game.ShowRewarded(7, () => rewards++);

            Assert.Equal(7, rewards);
            Assert.Equal(7, Game.Count(lines, "result=watched"));
            Assert.Equal(7, Game.Count(lines, "AppsFlyer event ad_watched"));
            // alternate_ads_after_n_show_android is 5 in the shipped title data.
            Assert.Equal("UUUUUAU", Game.Shown(lines));
        }

        [Fact]
        public void AVideoClosedEarlySendsCanceledAndNoCallback()
        {
            Game.Start();
            Advertisement.ViewerClosesEarly = true;
            bool rewarded = false;
            string[] lines = Game.ShowRewarded(1, () => rewarded = true);

            Assert.False(rewarded);
            Assert.Equal(1, Game.Count(lines, "result=canceled"));
            Assert.Equal(0, Game.Count(lines, "result=watched"));
        }

        [Fact]
        public void AnAdMobVideoWatchedToTheEndIsWatchedOnlyAndTheNextOneLoads()
        {
            Game.Start();
            Core.Ads.SetEnabledUnityAds(false);
            int rewards = 0;
            string[] lines = Game.ShowRewarded(2, () => rewards++);

            Assert.Equal(2, rewards);
            Assert.Equal("AA", Game.Shown(lines));
            Assert.Equal(2, Game.Count(lines, "result=watched"));
            Assert.Equal(0, Game.Count(lines, "result=canceled"));

            // The viewer closes the video a frame after its reward.
            GoogleMobileAds.Api.MobileAds.ViewerClosesLater = true;
            Game.ShowRewarded(1);
            GoogleMobileAds.Api.RewardBasedVideoAd.Instance.Close();
            Application.RunFrame();
            Assert.Equal("A", Game.Shown(Game.ShowRewarded(1)));
        }

        [Fact]
        public void ShowSimpleAdPlaysAnInterstitialAtThePeriodicPlacement()
        {
            Game.Start();
            Core.Ads.ShowSimpleAd(AdsPlacement.periodic, "p");
            Application.RunFrame();

            string[] lines = Game.TakeLines();
            Assert.Equal(1, Game.Count(lines, "Unity Ads shown: video"));
            Assert.Equal(1, Game.Count(lines, "placement=periodic"));
            Assert.Equal(1, Game.Count(lines, "AppsFlyer event ad_watched"));
        }

        [Fact]
        public void EnabledSourcesTakeTurnsInIndexOrder()
        {
            Game.Start(titleData: new[] { ("ads_facebook_enable_android", "1"), ("alternate_ads_after_n_show_android", "0") });
            Core.Ads.SetEnabledUnityAds(false);
            Core.Ads.SetEnabledUnityAds(true);

            Assert.Equal("AFU", Game.Shown(Game.ShowRewarded(3)));
        }

        [Fact]
        public void BannerShowsOnAListedPlanetWithTheStartMonsterAndHidesForUIAndNoAds()
        {
            Game.Start();
            GameObject window = new GameObject("Shop");
            window.SetActive(false);
            Core.UI.windows.Add(window);
            Core.Player.PlanetsSave.currentPlanetId = 5;
            Application.RunFrame();
            Core.Player.PlanetsSave.collection.Add(100);
            Application.RunFrame();
            window.SetActive(true);
            Application.RunFrame();
            window.SetActive(false);
            Application.RunFrame();
            Core.Player.NoAds = 1;
            Application.RunFrame();
            Core.Player.NoAds = 0;
            Application.RunFrame();

            string[] banner = Game.TakeLines().Where(l => l.StartsWith("AdMob banner")).ToArray();
            Assert.Equal(new[] { "AdMob banner shown", "AdMob banner hidden", "AdMob banner shown", "AdMob banner hidden" }, banner);
            Assert.False(Core.Banner.gameObject.activeSelf);
        }
    }
}
