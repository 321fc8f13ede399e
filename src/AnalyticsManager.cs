using System.Collections.Generic;
using Swensen;
using UnityEngine;

namespace Clicker
{
    /// <summary>
    /// Builds event payloads and sends them all to AppMetrica through SendEvent.
    /// </summary>
    public class AnalyticsManager : MonoBehaviour
    {
        public void SendChestEvent(string reason)
        {
            string eventName = "open_chest";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("reason", reason);
            SendEvent(eventName, parameters);
        }

        public void SendHardEvent(GameCategory category, GameScreen screen, string itemId, int value)
        {
            string eventName = "hard_currency";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("category", category.ToString());
            parameters.Add("screen", screen.ToString());
            parameters.Add("item_id", itemId);
            parameters.Add("value", value);
            SendEvent(eventName, parameters);
        }

        public void SendSoftEvent(GameCategory category, GameScreen screen, string itemId, BigInt value)
        {
            string eventName = "soft_currency";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("category", category.ToString());
            parameters.Add("screen", screen.ToString());
            parameters.Add("item_id", itemId);
            // BigInt goes through its string form into a double, which loses precision on large
            // values. The sign is flipped so the reported value is the negative of the value
            // passed in.
            parameters.Add("value", double.Parse(value.ToString()) * -1);
            SendEvent(eventName, parameters);
        }

        public void SendPlanetUnlockEvent(int planetId)
        {
            string eventName = "planet_unlock";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("planet_id", planetId);
            SendEvent(eventName, parameters);
        }

        public void SendMonsterUnlockEvent(int monsterId, int planetId, int monsterRank)
        {
            // This name string is what AppMetrica receives; changing it splits the event's history
            // in reports.
            string eventName = "moster_unlock";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("monster_id", monsterId);
            parameters.Add("planet_id", planetId);
            parameters.Add("monster_rank", monsterRank);
            SendEvent(eventName, parameters);
        }

        public void SendEpochUnlockEvent(int epochId, int planetId)
        {
            string eventName = "level_unlock";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("level_id", epochId);
            parameters.Add("planet_id", planetId);
            SendEvent(eventName, parameters);
        }


        public void SendTutorialEvent(int step)
        {
            string eventName = "tutorial";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("step", step);
            SendEvent(eventName, parameters);
        }

        public void SendVideoAdsEvent(AdsPlacement placement, AdsResult result, string object_id)
        {
            string eventName = "video_ads_watch";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("placement", placement.ToString());
            parameters.Add("result", result.ToString());
            parameters.Add("object_id", object_id);
            SendEvent(eventName, parameters);
        }

        public void SendOfferEvent(string name, float price, string content, int duration, int purchase_time, string action)
        {
            string eventName = "offer";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("offer_name", name);
            parameters.Add("offer_price", price);
            parameters.Add("offer_content", content);
            parameters.Add("offer_duration", duration);
            parameters.Add("offer_purchase_time", purchase_time);
            parameters.Add("offer_action", action);

            SendEvent(eventName, parameters);
        }

        public void SendUpgradeEvent(UpgradeType type, int level, int planetId)
        {
            // The event name is part of the reporting contract, so keep it as it stands.
            string eventName = "upgrade_purchse";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("item_id", type.ToString());
            parameters.Add("level", level);
            parameters.Add("planet_id", planetId);

            SendEvent(eventName, parameters);
        }

        public void SendBoosterEvent(BoosterType type)
        {
            string eventName = "booster_purchase";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("booster_id", type.ToString());

            SendEvent(eventName, parameters);
        }

        public void SendMonsterEvent(MoneyType moneyType, BigInt value, string monsterId, string planetId, int monsterRank)
        {
            string eventName = "monster_purchase";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("currency_name", moneyType.ToString());
            // Hard values are cast to int, and Soft values are parsed to double from the BigInt's
            // string form. Any other MoneyType sends nothing.
            switch (moneyType)
            {
                case MoneyType.Hard:
                    parameters.Add("value", (int)value);
                    parameters.Add("monster_id", monsterId);
                    parameters.Add("planet_id", planetId);
                    parameters.Add("monster_rank", monsterRank);
                    SendEvent(eventName, parameters);
                    break;
                case MoneyType.Soft:
                    parameters.Add("value", double.Parse(value.ToString()));
                    parameters.Add("monster_id", monsterId);
                    parameters.Add("planet_id", planetId);
                    parameters.Add("monster_rank", monsterRank);
                    SendEvent(eventName, parameters);
                    break;
            }
        }

        public void SendPaymentEvent(string inapp_id, string currency, float local_price, string transaction_id)
        {
            string eventName = "payment_succeed";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("inapp_id", inapp_id);
            parameters.Add("currency", currency);
            parameters.Add("price", local_price);
            parameters.Add("transaction_id", transaction_id);
            SendEvent(eventName, parameters);
        }

        public void SendMissionEvent(string mission_id, int mission_time, string rewards)
        {
            string eventName = "missions";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            
            parameters.Add("mission_id", mission_id);
            parameters.Add("mission_time", mission_time);
            parameters.Add("reward", rewards);
            SendEvent(eventName, parameters);
        }


        public void SendEvent(string name, Dictionary<string, object> parameters)
        {
			// Parameters go to AppMetrica unchanged, so value types are whatever each sender
			// added.
			AppMetrica.Instance.ReportEvent(name, parameters);
        }
    }
}
