/*
 * Drives the bottom banner each frame once Activate has been called. With NoAds or VIP it hides
 * the banner and disables its own GameObject, which stops further updates. Otherwise the banner
 * shows only while no UI is showing and the rules in bannerCanBeShown hold. bannerActive records
 * the last request, so show and hide are sent only on a change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Clicker {
    public class BannerManager : MonoBehaviour {
        private bool active;
        private bool bannerActive;
        private AdsManager adsManager;
        private int startMonster = 100;
        private List<int> planets = new List<int>();
        
        public void SetMonsterId(int startMonster) {
            this.startMonster = startMonster;
        }
        
        public void SetPlanets(int[] planets) {
            this.planets = new List<int>(planets);
        }
        
        public void Activate() {
            active = true;
        }

        /// <summary>
        /// True only when the current planet is in the configured list and the collection holds
        /// startMonster; the list starts empty, so nothing shows until SetPlanets supplies planets.
        /// </summary>
        private bool bannerCanBeShown() {
            return Core.Player != null && Core.Player.PlanetsSave != null && planets != null && planets.Contains(Core.Player.PlanetsSave.currentPlanetId) && Core.Player.PlanetsSave.collection != null && Core.Player.PlanetsSave.collection.Contains(startMonster);
        }
        
        private void Update() {
            if (!active) {
                return;
            }
            if (adsManager == null) {
                adsManager = Core.Ads;
            }

            if (Core.Player.NoAds == 1 || Core.Store.VipActive) {
                adsManager.HideBottomBanner();
                gameObject.SetActive(false);
                return;
            }
            // Hiding is checked first, so a frame where conditions hold again can re-show the
            // banner at once.
            if (bannerActive) {
                if (Core.UI.IsSomethingShowing() || !bannerCanBeShown()) {
                    bannerActive = false;
                    adsManager.HideBottomBanner();
                }
            }
            if(!bannerActive) {
                if (!Core.UI.IsSomethingShowing() && bannerCanBeShown()) {
                    bannerActive = true;
                    adsManager.ShowBottomBanner();
                }
            }
        }
    }
}
