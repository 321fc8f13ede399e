using UnityEngine;

namespace Clicker
{
    /// <summary>
    /// The start of the game: creates every manager on a GameObject of its own, joins them, and
    /// runs the player save from its Update whenever the player has changed.
    /// </summary>
    public class Core : MonoBehaviour
    {
        public static Core Instance;
        public static PlayerData Player;
        public static AdsManager Ads;
        public static AnalyticsManager Analytics;
        public static AppsFlyerManager AppsFlyer;
        public static PeriodicAdsManager PeriodicAds;
        public static BannerManager Banner;
        public static StoreManager Store;
        public static UIManager UI;
        public static AuthManager Auth;
        public static BoostersManager Boosters;

        public bool savePlayerDataRequest;
        public bool savePlayerDataInProgress;

        void Awake()
        {
            Instance = this;
            Player = new PlayerData();
            CreateInstance<GlobalEvents>();
            Analytics = CreateInstance<AnalyticsManager>();
            AppsFlyer = CreateInstance<AppsFlyerManager>();
            Ads = CreateInstance<AdsManager>();
            PeriodicAds = CreateInstance<PeriodicAdsManager>();
            Banner = CreateInstance<BannerManager>();
            Store = CreateInstance<StoreManager>();
            UI = CreateInstance<UIManager>();
            Auth = CreateInstance<AuthManager>();
            Boosters = CreateInstance<BoostersManager>();

            Boosters.Init();
            Player.OnChanged += () => savePlayerDataRequest = true;
            Auth.OnAuthComplete += success =>
            {
                Debug.Log("Auth complete: " + success + ", default data: " + Player.DefaultData + ", version " + Player.Version);
                Banner.Activate();
            };
            Auth.LoadLocal();
            Auth.Authenticate();
        }

        /// <summary>
        /// AuthManager clears savePlayerDataInProgress when the save ends, and clears
        /// savePlayerDataRequest only when the cloud took it, so a failed save runs again.
        /// </summary>
        void Update()
        {
            if (savePlayerDataRequest && !savePlayerDataInProgress)
            {
                savePlayerDataInProgress = true;
                Auth.SavePlayerData();
            }
        }

        public static T CreateInstance<T>() where T : MonoBehaviour
        {
            return new GameObject(typeof(T).Name).AddComponent<T>();
        }
    }
}
