using System;
using System.Collections.Generic;
using Swensen;
using UnityEngine;

namespace Clicker {
    /// <summary>
    /// Everything the game saves about the player. Each change goes through CallOnChanged, which
    /// raises Version, so the cloud keeps the newest save of any device.
    /// </summary>
    [Serializable]
    public class PlayerData {
        public long Version;
        public int StarterPack;
        public int GlobalVersion;
        public BigInt MoneySoft;
        public BigInt MoneyHard;
        public int NoAds;
        public PlayerTimers Timers;
        public MissionsSave Missions;
        public PlanetsSave PlanetsSave;
        public bool DefaultData;
        public bool Initialized;

        public event Action OnChanged;

        public void CallOnChanged() {
            Version++;
            OnChanged?.Invoke();
        }

        /// <summary>
        /// Fills in any part that a save left out.
        /// </summary>
        public void Init() {
            MoneySoft = MoneySoft ?? BigInt.Parse("0");
            MoneyHard = MoneyHard ?? BigInt.Parse("0");
            Timers = Timers ?? new PlayerTimers();
            Missions = Missions ?? new MissionsSave();
            PlanetsSave = PlanetsSave ?? new PlanetsSave();
        }

        /// <summary>
        /// A new player, at Version 0 so that any save made elsewhere wins over it.
        /// </summary>
        public void DefaultStart() {
            CopyPlayerFrom(new PlayerData {GlobalVersion = 76, DefaultData = true});
            Init();
        }

        public void CopyPlayerFrom(PlayerData pd) {
            Version = pd.Version;
            StarterPack = pd.StarterPack;
            GlobalVersion = pd.GlobalVersion;
            MoneySoft = pd.MoneySoft;
            MoneyHard = pd.MoneyHard;
            NoAds = pd.NoAds;
            Timers = pd.Timers;
            Missions = pd.Missions;
            PlanetsSave = pd.PlanetsSave;
            DefaultData = pd.DefaultData;
        }

        /// <summary>
        /// The cloud save: one string a key, read back by AuthManager.processUserData.
        /// </summary>
        public Dictionary<string, string> GetDict() {
            return new Dictionary<string, string> {
                {"Version", Version.ToString()},
                {"StarterPack", StarterPack.ToString()},
                {"GlobalVersion", GlobalVersion.ToString()},
                {"MoneySoft", MoneySoft.ToString()},
                {"MoneyHard", MoneyHard.ToString()},
                {"NoAds", NoAds.ToString()},
                {"Timers", JsonUtility.ToJson(Timers)},
                {"Missions", JsonUtility.ToJson(Missions)},
                {"PlanetsSave", JsonUtility.ToJson(PlanetsSave)}
            };
        }
    }

    [Serializable]
    public class PlayerTimers {
        public List<PlayerTimer> timers = new List<PlayerTimer>();
        public int bubbleBoosterTimerId;
        public int discountBoosterTimerId;
        public int incomeBoosterTimerId;
        public int incomeX4BoosterTimerId;

        public PlayerTimer GetTimerById(int id) {
            return timers.Find(t => t != null && t.tId == id);
        }

        /// <summary>
        /// The new timer's id is above every id that a timer or a booster still holds, so a
        /// removed timer's id is not given again while a booster refers to it.
        /// </summary>
        public PlayerTimer AddTimer(long seconds) {
            int id = Math.Max(Math.Max(bubbleBoosterTimerId, discountBoosterTimerId), Math.Max(incomeBoosterTimerId, incomeX4BoosterTimerId));
            foreach (PlayerTimer t in timers) {
                if (t != null) {
                    id = Math.Max(id, t.tId);
                }
            }
            PlayerTimer timer = new PlayerTimer {tId = id + 1, endTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds()};
            timer.AddSeconds(seconds);
            timers.Add(timer);
            return timer;
        }
    }

    [Serializable]
    public class PlayerTimer {
        public int tId;
        /// <summary>
        /// Unix time in seconds.
        /// </summary>
        public long endTime;

        public bool IsFinished {
            get { return endTime <= DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
        }

        public void AddSeconds(long seconds) {
            endTime += seconds;
        }
    }

    [Serializable]
    public class PlanetsSave {
        public int currentPlanetId;
        public List<int> collection = new List<int>();
    }

    [Serializable]
    public class MissionsSave {
    }
}
