using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Clicker;
using PlayFab;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Clicker.Tests
{
    /// <summary>
    /// Starts the game as example/ does, on a device and data folder of the test's own, and keeps
    /// what the game printed.
    /// </summary>
    static class Game
    {
        static readonly Dictionary<string, string> shippedTitleData = new Dictionary<string, string>(PlayFabClientAPI.TitleData);
        static StringWriter output;

        public static string Output
        {
            get { return output.ToString(); }
        }

        public static Core Start(string device = null, string dataPath = null, params (string, string)[] titleData)
        {
            Application.Quit();
            SystemInfo.deviceUniqueIdentifier = device ?? Guid.NewGuid().ToString();
            Application.persistentDataPath = dataPath ?? Directory.CreateTempSubdirectory().FullName;
            PlayFabClientAPI.TitleData = new Dictionary<string, string>(shippedTitleData);
            foreach ((string key, string value) in titleData)
                PlayFabClientAPI.TitleData[key] = value;
            UnityEngine.Advertisements.Advertisement.ViewerClosesEarly = false;
            GoogleMobileAds.Api.MobileAds.ViewerClosesEarly = false;
            GoogleMobileAds.Api.MobileAds.ViewerClosesLater = false;
            output = new StringWriter();
            Console.SetOut(output);
            Core core = new GameObject("Core").AddComponent<Core>();
            Application.RunFrame();
            return core;
        }

        /// <summary>
        /// The lines printed since the last call, then forgets them.
        /// </summary>
        public static string[] TakeLines()
        {
            string[] lines = Output.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            output.GetStringBuilder().Clear();
            return lines;
        }

        /// <summary>
        /// Asks for a rewarded video at the monster placement, with a frame after each request,
        /// and returns the lines printed.
        /// </summary>
        public static string[] ShowRewarded(int times, Action callback = null)
        {
            for (int i = 0; i < times; i++)
            {
                Core.Ads.ShowRewarded(callback, AdsPlacement.monster, "m");
                Application.RunFrame();
            }
            return TakeLines();
        }

        public static int Count(string[] lines, string text)
        {
            return lines.Count(l => l.Contains(text));
        }

        /// <summary>
        /// The first letter of each network that showed an ad: U, A(dMob) or F(acebook).
        /// </summary>
        public static string Shown(string[] lines)
        {
            return string.Concat(lines.Where(l => l.Contains(" shown")).Select(l => l[0]));
        }
    }
}
