using UnityEngine;

namespace Clicker
{
    /// <summary>
    /// Interstitials shown every few player actions; the period comes from remote settings.
    /// </summary>
    public class PeriodicAdsManager : MonoBehaviour
    {
        public int period;

        public void UpdatePeriod(int period)
        {
            this.period = period;
        }
    }
}
