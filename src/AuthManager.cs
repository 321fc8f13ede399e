/*
 * Signs in to PlayFab with the Android device id, then asks for the player's saved data and the
 * game-wide settings. The player's saved data is merged into Core.Player and completion is
 * reported through OnAuthComplete. The settings configure the ads and banner components. Saving
 * uploads Core.Player's dictionary, updates the save flags on Core.Instance, and writes a JSON
 * copy to persistentDataPath/save, which LoadLocal reads back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using PlayFab;
using PlayFab.ClientModels;
using Swensen;
using UnityEngine;

namespace Clicker {
    public class AuthManager : MonoBehaviour {
        /// <summary>
        /// Invoked with success false when login or the user-data request fails or the data cannot
        /// be processed, and with true only after fetched user data has been merged into
        /// Core.Player.
        /// </summary>
        public OnAuthComplete OnAuthComplete;
        public string PlayFabUserId;
        /// <summary>
        /// Reset at the start of each SavePlayerData call and set by a failed upload; as a field it
        /// is shared by overlapping saves.
        /// </summary>
        private bool saveIssues;

        /// <summary>
        /// CreateAccount makes a first login on a new device create the account rather than fail;
        /// on success the PlayFab id is stored before onLoginSuccess reads it.
        /// </summary>
        public void Authenticate() {
            LoginWithAndroidDeviceIDRequest request = new LoginWithAndroidDeviceIDRequest {
                CreateAccount = true,
                AndroidDeviceId = SystemInfo.deviceUniqueIdentifier
            };
            PlayFabClientAPI.LoginWithAndroidDeviceID(request, result => {
                PlayFabUserId = result.PlayFabId;
                onLoginSuccess();
            }, error => {
                onLoginError(error);
            });
        }

        /// <summary>
        /// On every path savePlayerDataInProgress ends false, and savePlayerDataRequest stays true
        /// whenever the data did not reach the server, so the save remains pending.
        /// </summary>
        public void SavePlayerData() {
            if (PlayFabClientAPI.IsClientLoggedIn()) {
                Dictionary<string, string> data = Core.Player.GetDict();
                saveIssues = false;
                UpdateUserDataRequest req = new UpdateUserDataRequest {Data = data};
                PlayFabClientAPI.UpdateUserData(req, result => {
                    Debug.Log("Successfully updated user data");
                    // An error from another overlapping save that lands between this call's reset
                    // and this success still keeps the request pending.
                    if (saveIssues) {
                        Core.Instance.savePlayerDataRequest = true;
                        Core.Instance.savePlayerDataInProgress = false;
                    } else {
                        Core.Instance.savePlayerDataRequest = false;
                        Core.Instance.savePlayerDataInProgress = false;
                    }
                }, error => {
                    Debug.Log("Got error setting user data Ancestor to Arthur");
                    Debug.Log(error.GenerateErrorReport());
                    saveIssues = true;
                    Core.Instance.savePlayerDataRequest = true;
                    Core.Instance.savePlayerDataInProgress = false;
                });
            }
            else {
                Debug.LogWarning("You are trying to save user data without user login");
                Core.Instance.savePlayerDataRequest = true;
                Core.Instance.savePlayerDataInProgress = false;
            }

            // The local file is written on every call, logged in or not, and before the upload's
            // callbacks run.
            SaveLocal();
        }

        private void onLoginSuccess() {
            Debug.Log("login success " + PlayFabUserId);
            AppMetrica.Instance.SetUserProfileID(PlayFabUserId);
            // Both requests go out back to back; OnAuthComplete is raised from the user-data
            // callback alone, so title settings may be applied before or after it.
            getUserData();
            getTitleData();
        }

        private void onLoginError(PlayFabError error) {
            if (error != null) {
                Debug.LogError(error.GenerateErrorReport());
            }
            OnAuthComplete?.Invoke(success: false);
        }

        private void getTitleData() {
            PlayFabClientAPI.GetTitleData(new GetTitleDataRequest(), result => {
               Debug.Log("Got title data success");

               // Unknown keys and the iOS keys fall through with no effect; each value is read
               // again by key, giving the same string as keyValuePair.Value.
               foreach (KeyValuePair<string, string> keyValuePair in result.Data) {
                   switch (keyValuePair.Key) {
                       case "ads_admob_enable_android": {
                           int adMobEnabled = 0;
                           // A value that fails to parse leaves 0, so only the number 1 enables
                           // the network: "1" enables, "0" or "true" disables.
                           int.TryParse(result.Data["ads_admob_enable_android"], out adMobEnabled);
                           if (Core.Ads != null) {
                               Core.Ads.SetEnabledAdmobAds(adMobEnabled == 1);
                           }

                           break;
                       }
                       case "ads_facebook_enable_android": {
                           int isEnabled = 0;
                           int.TryParse(result.Data["ads_facebook_enable_android"], out isEnabled);
                           if (Core.Ads != null) {
                               Core.Ads.SetEnabledFacebookAds(isEnabled == 1);
                           }

                           break;
                       }
                       case "alternate_ads_after_n_show_android": {
                           int alternateNumber = 0;
                           int.TryParse(result.Data["alternate_ads_after_n_show_android"], out alternateNumber);
                           // Zero is accepted here, unlike the period and monster keys below,
                           // which need a positive value; a negative value leaves the current
                           // setting.
                           if (alternateNumber >= 0 && Core.Ads != null) {
                               Core.Ads.UpdateAlternateNumber(alternateNumber);
                           }

                           break;
                       }
                       case "show_ads_after_n_actions_android": {
                           int period = 0;
                           int.TryParse(result.Data["show_ads_after_n_actions_android"], out period);
                           if (period > 0 && Core.PeriodicAds != null) {
                               Core.PeriodicAds.UpdatePeriod(period);
                           }

                           break;
                       }
                       case "show_ads_after_n_actions_ios":
                           break;
                       case "show_banner_from_monster_android": {
                           int monsterId = 0;
                           int.TryParse(result.Data["show_banner_from_monster_android"], out monsterId);
                           if (monsterId > 0 && Core.Banner != null) {
                               Core.Banner.SetMonsterId(monsterId);
                           }

                           break;
                       }
                       case "show_banner_from_monster_ios":
                           break;
                       case "show_banner_on_planets_android": {
                           string planetList = result.Data["show_banner_on_planets_android"];
                           if (!string.IsNullOrEmpty(planetList)) {
                               // An entry that fails to parse becomes 0 rather than being dropped:
                               // "3, 5,x" gives [3, 5, 0], since " 5" parses despite its leading
                               // space.
                               string[] planetIds = planetList.Split(',');
                               if (planetIds != null && Core.Banner != null) {
                                   int[] planets = new int[planetIds.Length];
                                   for (int i = 0; i < planetIds.Length; i++) {
                                       int.TryParse(planetIds[i], out planets[i]);
                                   }
                                   Core.Banner.SetPlanets(planets);
                               }
                           }
                           break;
                       }
                       case "show_banner_on_planets_ios":
                           break;
                   }
               }
            }, error => {
                Debug.LogWarning("Got error retrieving title data:");
            });
        }

        private void getUserData() {
            // Failures go through onLoginError, so a failed fetch reaches OnAuthComplete exactly
            // like a failed login.
            PlayFabClientAPI.GetUserData(new GetUserDataRequest {PlayFabId = PlayFabUserId, Keys = null}, result => {
                Debug.Log("Got user data success");
                if (processUserData(result)) {
                    OnAuthComplete?.Invoke(success: true);
                }
                else {
                    Debug.LogError("Process user data error");
                    OnAuthComplete?.Invoke(success: false);
                }
            }, error => {
                Debug.Log("Got error retrieving user data:");
                onLoginError(error);
            });
        }

        /// <summary>
        /// Returns false only when the response or its Data is missing; otherwise it marks the
        /// player initialized and returns true, whether or not server values were taken.
        /// </summary>
        private bool processUserData(GetUserDataResult result) {
            if (result == null || result.Data == null) {
                return false;
            }
            PlayerData pd = Core.Player;
            long version = 0;
            // A missing Version key counts as 0, so server values replace local ones only when
            // their version is strictly newer: local 5 against server 7 merges, 7 against 7 keeps
            // local data.
            if (result.Data.ContainsKey("Version")) {
                version = long.Parse(result.Data["Version"].Value);
            }
            if (pd.Version < version) {
                // Each key is optional; a field whose key is absent keeps its local value.
                if (result.Data.ContainsKey("StarterPack")) {
                    pd.StarterPack = int.Parse(result.Data["StarterPack"].Value);
                }

                if (result.Data.ContainsKey("GlobalVersion")) {
                    pd.GlobalVersion = int.Parse(result.Data["GlobalVersion"].Value);
                }

                if (result.Data.ContainsKey("MoneySoft")) {
                    pd.MoneySoft = BigInt.Parse(result.Data["MoneySoft"].Value);
                }

                if (result.Data.ContainsKey("MoneyHard")) {
                    pd.MoneyHard = BigInt.Parse(result.Data["MoneyHard"].Value);
                }
                if (result.Data.ContainsKey("NoAds")) {
                    pd.NoAds = int.Parse(result.Data["NoAds"].Value);
                }

                if (result.Data.ContainsKey("Timers")) {
                    pd.Timers = JsonUtility.FromJson<PlayerTimers>(result.Data["Timers"].Value);
                }

                if (result.Data.ContainsKey("Missions")) {
                    pd.Missions = JsonUtility.FromJson<MissionsSave>(result.Data["Missions"].Value);
                }

                if (result.Data.ContainsKey("PlanetsSave")) {
                    pd.PlanetsSave = JsonUtility.FromJson<PlanetsSave>(result.Data["PlanetsSave"].Value);
                }

                pd.DefaultData = false;
            }

            // Runs after the merge, so it applies to local and server data alike; LoadLocal checks
            // the same threshold.
            if (pd.GlobalVersion < 76) {
                pd.DefaultStart();
            }

            // Initialized is set before CallOnChanged because listeners such as
            // BoostersManager.onPlayerChanged ignore the event until it is true.
            pd.Initialized = true;
            pd.Init();
            pd.CallOnChanged();
            return true;
        }

        /// <summary>
        /// Overwrites persistentDataPath/save with the whole player as Newtonsoft JSON; any I/O or
        /// serialization error is logged and swallowed, so callers never see it.
        /// </summary>
        public void SaveLocal() {
            try {
                string json = JsonConvert.SerializeObject(Core.Player);
                string filePath = Application.persistentDataPath + "/save";

                File.WriteAllText(filePath, json);
            }
            catch (Exception e) {
                Debug.LogError(e.Message);
            }
        }

        /// <summary>
        /// A missing file falls back to DefaultStart; otherwise the file is read into a separate
        /// object and copied into Core.Player, which keeps the existing instance that other
        /// components hold and subscribe to.
        /// </summary>
        public void LoadLocal() {
            try {
                string filePath = Application.persistentDataPath + "/save";
                if (File.Exists(filePath)) {
                    string json = File.ReadAllText(filePath);
                    PlayerData pd = JsonConvert.DeserializeObject<PlayerData>(json);

                    if (pd.GlobalVersion < 76) {
                        pd.DefaultStart();
                    }

                    Core.Player.CopyPlayerFrom(pd);
                }
                else {
                    Core.Player.DefaultStart();
                }
            }
            catch (Exception e) {
                Debug.LogError(e.Message);
            }
        }
    }
}
