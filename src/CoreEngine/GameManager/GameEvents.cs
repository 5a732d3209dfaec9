/*
 * Holds the game's named UnityEvent hooks as one component whose listeners are wired in the
 * Inspector. GameManager fetches it from its own GameObject in Awake and raises some of these
 * events from its public methods.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CoreEngine.GameManager
{
    public class GameEvents : MonoBehaviour
    {
        public UnityEvent startGame;
        public UnityEvent startLevel;
        public UnityEvent restartLevel;

        public UnityEvent tapShop;
        public UnityEvent tapLevels;
        public UnityEvent tapSettings;
        public UnityEvent tapPause;
        public UnityEvent tapResume;
        public UnityEvent tapRestart;
        public UnityEvent tapMainMenu;
        public UnityEvent tapNextLevel;
        public UnityEvent tapMoreGames;
        public UnityEvent tapRateGame;
        public UnityEvent tapPrivacyPolicy;
        public UnityEvent tapCrosspromo;
        public UnityEvent tapYouTube;
        public UnityEvent tapReward;
        public UnityEvent impression;
        public UnityEvent getReward;
        public UnityEvent buyItem;
        public UnityEvent buyUpgrade;
        public UnityEvent buyLocation;

        public UnityEvent noMoney;

        /// <summary>
        /// Raised by GameManager.Win and GameManager.Lose; Invoke runs every listener synchronously
        /// before returning.
        /// </summary>
        public UnityEvent winLevel;
        public UnityEvent loseLevel;
        public UnityEvent completeTutorial;
    }
}
