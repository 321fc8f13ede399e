using System;
using System.IO;
using Swensen;
using UnityEngine;
using Xunit;

namespace Clicker.Tests
{
    public class StartAndSaveTests
    {
        const string Above2To64 = "36893488147419103233";

        [Fact]
        public void StartCreatesJoinsAndRunsTheManagers()
        {
            Core core = Game.Start();

            Assert.Same(core, Core.Instance);
            Assert.All(new object[] { Core.Ads, Core.Analytics, Core.AppsFlyer, Core.PeriodicAds, Core.Banner, Core.Store, Core.UI, Core.Auth, Core.Boosters }, Assert.NotNull);
            // A first launch: the default start, signed in, then saved by Core's Update.
            Assert.True(Core.Player.Initialized);
            Assert.True(Core.Player.DefaultData);
            Assert.Contains("Successfully updated user data", Game.Output);
            Assert.False(core.savePlayerDataRequest);
            Assert.True(File.Exists(Application.persistentDataPath + "/save"));
        }

        [Theory]
        [InlineData(76, Above2To64)]
        [InlineData(75, "0")]
        public void SignInRestoresTheCloudSaveOfTheSameDeviceUnlessItIsTooOld(int globalVersion, string money)
        {
            string device = Guid.NewGuid().ToString();
            Game.Start(device);
            Core.Player.GlobalVersion = globalVersion;
            Core.Player.MoneySoft = BigInt.Parse(Above2To64);
            Core.Player.CallOnChanged();
            Application.RunFrame();

            Game.Start(device);

            Assert.Contains("Auth complete: True", Game.Output);
            Assert.Equal(money, Core.Player.MoneySoft.ToString());
        }

        [Fact]
        public void SignInKeepsALocalSaveNewerThanTheCloud()
        {
            string device = Guid.NewGuid().ToString();
            string folder = Directory.CreateTempSubdirectory().FullName;
            Game.Start(device, folder);
            Core.Player.NoAds = 1;
            Core.Player.Version += 5;
            Core.Auth.SaveLocal();

            Game.Start(device, folder);

            Assert.Equal(1, Core.Player.NoAds);
        }

        [Fact]
        public void AFailedSignInCompletesAndTheSaveIsRetriedUntilTheCloudTakesIt()
        {
            Core core = Game.Start(device: "");
            Assert.Contains("Auth complete: False", Game.Output);
            Core.Player.CallOnChanged();
            Application.RunFrame();
            Application.RunFrame();

            Assert.True(core.savePlayerDataRequest);
            Assert.Equal(2, Game.Count(Game.TakeLines(), "save user data without user login"));

            SystemInfo.deviceUniqueIdentifier = Guid.NewGuid().ToString();
            Core.Auth.Authenticate();
            Application.RunFrame();
            Assert.False(core.savePlayerDataRequest);
        }

        [Fact]
        public void RemoteSettingsReachTheAdSourcesAndTheBanner()
        {
            Game.Start(titleData: new[] { ("ads_admob_enable_android", "0"), ("show_banner_on_planets_android", "2,x,7") });
            Assert.Equal(3, Core.PeriodicAds.period);

            Core.Ads.ShowRewarded(null, AdsPlacement.monster, "m");
            // AdMob's video is loaded but out of the sources: nothing is ready until Unity loads again.
            Assert.False(Core.Ads.IsVideoReady(AdsPlacement.monster));
            Core.Ads.ShowRewarded(null, AdsPlacement.monster, "m");
            Assert.Equal("U", Game.Shown(Game.TakeLines()));

            // "x" is planet 0, where the player starts.
            Core.Player.PlanetsSave.collection.Add(100);
            Application.RunFrame();
            Assert.Equal("A", Game.Shown(Game.TakeLines()));
        }

        [Fact]
        public void LocalSaveRoundTripsThePlayer()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            Game.Start(dataPath: folder);
            PlayerData player = Core.Player;
            player.StarterPack = 1;
            player.NoAds = 1;
            player.MoneySoft = BigInt.Parse(Above2To64);
            player.MoneyHard = BigInt.Parse("-" + Above2To64);
            player.Timers.AddTimer(600);
            player.Timers.incomeBoosterTimerId = 1;
            player.PlanetsSave.currentPlanetId = 5;
            player.PlanetsSave.collection.Add(100);
            var saved = player.GetDict();
            Core.Auth.SaveLocal();

            Game.Start(dataPath: folder);

            var loaded = Core.Player.GetDict();
            Assert.Equal(long.Parse(saved["Version"]) + 1, long.Parse(loaded["Version"]));
            saved.Remove("Version");
            loaded.Remove("Version");
            Assert.Equal(saved, loaded);
        }

        [Theory]
        [InlineData("{\"GlobalVersion\":75,\"NoAds\":1}", false)]
        [InlineData("{\"GlobalVersion\":", true)]
        public void AnOldOrMalformedLocalSaveGivesTheDefaultStart(string json, bool malformed)
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(folder + "/save", json);

            Game.Start(dataPath: folder);

            Assert.Contains("Auth complete: True", Game.Output);
            Assert.Equal(malformed, Game.Output.Contains("Error: "));
            Assert.True(Core.Player.DefaultData);
            Assert.Equal(0, Core.Player.NoAds);
        }
    }
}
