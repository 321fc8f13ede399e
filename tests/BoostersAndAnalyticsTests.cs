using System;
using System.Collections.Generic;
using System.Linq;
using Swensen;
using Xunit;

namespace Clicker.Tests
{
    public class BoostersAndAnalyticsTests
    {
        [Fact]
        public void AddBoosterTimeExtendsARunningTimerAndReplacesAFinishedOne()
        {
            Game.Start();
            PlayerTimers timers = Core.Player.Timers;
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Core.Boosters.AddBoosterTime(BoosterType.Income, 600);
            PlayerTimer timer = timers.GetTimerById(timers.incomeBoosterTimerId);
            Assert.False(Core.Boosters.IsIncomeActive);
            Core.Player.CallOnChanged();
            Assert.True(Core.Boosters.IsIncomeActive);

            Core.Boosters.AddBoosterTime(BoosterType.Income, 300);
            Assert.Same(timer, timers.GetTimerById(timers.incomeBoosterTimerId));
            Assert.InRange(timer.endTime - now, 900, 905);

            timer.endTime = now - 1;
            Core.Player.CallOnChanged();
            Assert.False(Core.Boosters.IsIncomeActive);
            Core.Boosters.AddBoosterTime(BoosterType.Income, 600);
            Assert.NotEqual(timer.tId, timers.incomeBoosterTimerId);
            Assert.DoesNotContain(timer, timers.timers);
            Assert.False(timers.GetTimerById(timers.incomeBoosterTimerId).IsFinished);
        }

        [Theory]
        [InlineData(BoosterType.BubbleTime, 0)]
        [InlineData(BoosterType.CreaturesDiscount, 1)]
        [InlineData(BoosterType.Income, 2)]
        [InlineData(BoosterType.IncomeX4, 3)]
        public void EachBoosterSetsItsOwnFlag(BoosterType type, int flag)
        {
            Game.Start();
            Core.Boosters.AddBoosterTime(type, 60);
            Core.Player.CallOnChanged();

            BoostersManager b = Core.Boosters;
            Assert.Equal(Enumerable.Range(0, 4).Select(i => i == flag), new[] { b.IsBubbleActive, b.IsCreaturesDiscountActive, b.IsIncomeActive, b.IsIncome2Active });
        }

        [Fact]
        public void EverySendReachesAppMetricaWithItsParameters()
        {
            Game.Start();
            Game.TakeLines();
            AnalyticsManager a = Core.Analytics;
            BigInt big = BigInt.Parse("36893488147419103232");
            a.SendChestEvent("daily");
            a.SendHardEvent(default, default, "gem", 5);
            a.SendSoftEvent(default, default, "coin", big);
            a.SendPlanetUnlockEvent(2);
            a.SendMonsterUnlockEvent(100, 2, 1);
            a.SendEpochUnlockEvent(3, 2);
            a.SendTutorialEvent(4);
            a.SendVideoAdsEvent(AdsPlacement.chest_open, AdsResult.watched, "c");
            a.SendOfferEvent("pack", 0.5f, "gems", 60, 10, "buy");
            a.SendUpgradeEvent(default, 3, 2);
            a.SendBoosterEvent(BoosterType.IncomeX4);
            a.SendMonsterEvent(MoneyType.Hard, BigInt.Parse("7"), "100", "2", 1);
            a.SendMonsterEvent(MoneyType.Soft, big, "101", "2", 2);
            a.SendPaymentEvent("vip", "USD", 4.5f, "t1");
            a.SendMissionEvent("m1", 30, "gems");

            Assert.Equal(new[]
            {
                "AppMetrica event open_chest: reason=daily",
                "AppMetrica event hard_currency: category=0, screen=0, item_id=gem, value=5",
                "AppMetrica event soft_currency: category=0, screen=0, item_id=coin, value=-3.6893488147419103E+19",
                "AppMetrica event planet_unlock: planet_id=2",
                "AppMetrica event moster_unlock: monster_id=100, planet_id=2, monster_rank=1",
                "AppMetrica event level_unlock: level_id=3, planet_id=2",
                "AppMetrica event tutorial: step=4",
                "AppMetrica event video_ads_watch: placement=chest_open, result=watched, object_id=c",
                "AppMetrica event offer: offer_name=pack, offer_price=0.5, offer_content=gems, offer_duration=60, offer_purchase_time=10, offer_action=buy",
                "AppMetrica event upgrade_purchse: item_id=0, level=3, planet_id=2",
                "AppMetrica event booster_purchase: booster_id=IncomeX4",
                "AppMetrica event monster_purchase: currency_name=Hard, value=7, monster_id=100, planet_id=2, monster_rank=1",
                "AppMetrica event monster_purchase: currency_name=Soft, value=3.6893488147419103E+19, monster_id=101, planet_id=2, monster_rank=2",
                "AppMetrica event payment_succeed: inapp_id=vip, currency=USD, price=4.5, transaction_id=t1",
                "AppMetrica event missions: mission_id=m1, mission_time=30, reward=gems"
            }, Game.TakeLines());
        }

        [Fact]
        public void AppsFlyerStartsTheSdkAndSendsStringValues()
        {
            Game.Start();
            Assert.Contains("AppsFlyer init YOUR_APPSFLYER_DEV_KEY AppsFlyerTrackerCallbacks", Game.Output);

            Core.AppsFlyer.TrackEvent(new Dictionary<string, object> { { "level", 3 }, { "planet", "2" } }, "level_up");
            Assert.Contains("AppsFlyer event level_up: level=3, planet=2", Game.Output);
        }
    }
}
