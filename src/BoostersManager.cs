/*
 * Keeps four booster flags in step with the player's timers. Init subscribes to
 * Core.Player.OnChanged, and each change looks up each booster's timer by its stored id and marks
 * the booster active while that timer exists and is unfinished. AddBoosterTime extends a running
 * timer or replaces a finished or missing one with a new timer whose id is written back into the
 * matching id field.
 */
using UnityEngine;

namespace Clicker {
    public class BoostersManager : MonoBehaviour {
        public bool IsBubbleActive;
        public bool IsCreaturesDiscountActive;
        public bool IsIncomeActive;
        public bool IsIncome2Active;
        
        private PlayerTimer bubbleTimer;
		private PlayerTimer incomeTimer;
		private PlayerTimer creatureDiscountTimer;
		private PlayerTimer income2Timer;

        /// <summary>
        /// Must run after Core.Player exists; it holds the subscription that keeps the flags
        /// current.
        /// </summary>
        public void Init() {
            Core.Player.OnChanged += onPlayerChanged;
        }
        
        private void onPlayerChanged() {
            // Before initialization the flags keep their previous values.
            if (!Core.Player.Initialized) 
            { 
              return;   
            }
            bubbleTimer = Core.Player.Timers.GetTimerById(Core.Player.Timers.bubbleBoosterTimerId);
            incomeTimer = Core.Player.Timers.GetTimerById(Core.Player.Timers.incomeBoosterTimerId); 
            creatureDiscountTimer = Core.Player.Timers.GetTimerById(Core.Player.Timers.discountBoosterTimerId); 
            income2Timer = Core.Player.Timers.GetTimerById(Core.Player.Timers.incomeX4BoosterTimerId); 
            IsBubbleActive = bubbleTimer != null && !bubbleTimer.IsFinished;
			IsCreaturesDiscountActive = creatureDiscountTimer != null && !creatureDiscountTimer.IsFinished;
			IsIncomeActive = incomeTimer != null && !incomeTimer.IsFinished;
			IsIncome2Active = income2Timer != null && !income2Timer.IsFinished;
		}

        /// <summary>
        /// The IsXActive flags are not changed here; they update on the next OnChanged. A booster
        /// type outside the four cases leaves timerId at 0.
        /// </summary>
        public void AddBoosterTime(BoosterType boosterType, long seconds) {
            int timerId = 0;
            switch (boosterType) {
                case BoosterType.BubbleTime:
                    timerId = Core.Player.Timers.bubbleBoosterTimerId;
                    break;
                case BoosterType.CreaturesDiscount:
                    timerId = Core.Player.Timers.discountBoosterTimerId;
                    break;
                case BoosterType.Income:
                    timerId = Core.Player.Timers.incomeBoosterTimerId;
                    break;
                case BoosterType.IncomeX4:
                    timerId = Core.Player.Timers.incomeX4BoosterTimerId;
                    break;
            }

            PlayerTimer timer = Core.Player.Timers.GetTimerById(timerId);
            bool added = false;
            if (timer != null) {
                // A finished timer is removed, every entry with its tId, scanning backwards so
                // RemoveAt does not skip the next element, and a fresh timer is created below.
                if (timer.IsFinished) {
                    for (int index = Core.Player.Timers.timers.Count - 1; index >= 0; index--) {
                        if (Core.Player.Timers.timers[index] != null && Core.Player.Timers.timers[index].tId == timer.tId) {
                            Core.Player.Timers.timers.RemoveAt(index);
                        }
                    }
                }
                else {
                    timer.AddSeconds(seconds);
                    added = true;
                }
            }
            // Reached when no timer existed or the old one had finished; the new timer's tId
            // becomes the booster's id so later lookups find it.
            if (!added) {
                PlayerTimer t = Core.Player.Timers.AddTimer(seconds);
                switch (boosterType) {
                    case BoosterType.BubbleTime:
                        Core.Player.Timers.bubbleBoosterTimerId = t.tId;
                        break;
                    case BoosterType.CreaturesDiscount:
                        Core.Player.Timers.discountBoosterTimerId = t.tId;
                        break;
                    case BoosterType.Income:
                        Core.Player.Timers.incomeBoosterTimerId = t.tId;
                        break;
                    case BoosterType.IncomeX4:
                        Core.Player.Timers.incomeX4BoosterTimerId = t.tId;
                        break;
                }
            }
        }
    }
}
