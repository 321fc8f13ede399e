using System.Collections.Generic;
using UnityEngine;

namespace Clicker
{
    /// <summary>
    /// Sets up the AppsFlyer SDK and forwards events to it with string-only parameters.
    /// </summary>
    public class AppsFlyerManager : MonoBehaviour
    {
        private void Awake()
        {
            // Kept across scene loads so the SDK's callback object survives.
            DontDestroyOnLoad(this.gameObject);
        }

        void Start()
        {
            AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
            AppsFlyer.setAppID("YOUR_APP_ID");
            AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY", "AppsFlyerTrackerCallbacks");
        }

        public void TrackEvent(Dictionary<string, object> dic, string eventName)
        {
            Dictionary<string, string> properties = new Dictionary<string, string>();
            foreach (KeyValuePair<string, object> pair in dic)
            {
                // AppsFlyer rich events take only string values. A null value throws here.
                properties.Add(pair.Key, pair.Value.ToString());
            }

            Debug.Log("AppsFlyer track event " + eventName + " " + properties.Count);

            AppsFlyer.trackRichEvent(eventName, properties);
        }

    }
}
