/*
 * Declares an ad service: rewarded and simple ads, readiness flags, and a per-placement video
 * check.
 */
using System;

namespace Clicker
{
    public interface IAdsManager
    {
        int Index { get; }
        int ShowsNumber { get; }
        bool IsRewardedReady { get; }
        bool IsSimpleReady { get; }

        /// <summary>
        /// Void return: successCallback is the only reward signal.
        /// </summary>
        void ShowRewarded(Action successCallback, AdsPlacement placement, string objectId);
        void ShowSimpleAd(AdsPlacement placement, string objectId);

        bool IsVideoReady(AdsPlacement placement);
        void UpdateAlternateNumber(int number);
    }
}
