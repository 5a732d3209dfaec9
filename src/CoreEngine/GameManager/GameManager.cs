/*
 * Routes gameplay outcomes and UI actions to the matching GameEvents hooks, and runs an optional
 * countdown that then loads the DemoGame scene. Awake links the events component, the public
 * methods invoke the hooks, and Update ticks the timer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CoreEngine.GameManager
{
    public class GameManager : MonoBehaviour
    {
        //События
        [HideInInspector]
        public GameEvents events;

        //Показатели
        public Currency scores = new Currency(0, 9999);
        public Currency diamonds = new Currency(0, 99);

        private float restartTimer;

        private void Awake()
        {
            // Requires GameEvents on the same GameObject; without it events stays null and every
            // hook-raising method throws.
            events = GetComponent<GameEvents>();
        }

        private void Start()
        {
        }

        /// <summary>
        /// Helper to handle failure.
        /// </summary>
        public void Lose()
        {
            events.loseLevel.Invoke();
        }

        //Call when level is finished
        public void Win()
        {
            events.winLevel.Invoke();
        }

        private void OpenOptions()
        {
            SendLog("Open Options");
        }

        public void Pause()
        {
            events.tapPause.Invoke();
        }

        public void GetReward()
        {
            events.getReward.Invoke();
        }

        public void RestartLevel()
        {
            // Listeners run before the load call, so they can react while the current scene's
            // objects still exist.
            events.restartLevel.Invoke();
            SceneManager.LoadScene("DemoGame");
        }

        public void SetRestartTimer(float timer)
        {
            restartTimer = timer;
        }

        private void RestartGameTimerUpdate()
        {
            // A value at or below zero means no countdown; e.g. SetRestartTimer(2) subtracts frame
            // time each Update and calls RestartLevel once, about two seconds later.
            if (restartTimer > 0)
            {
                restartTimer -= Time.deltaTime;
                if (restartTimer <= 0) RestartLevel();
            }
        }

        private void Update()
        {
            RestartGameTimerUpdate();
        }

        public static void SendLog(string log)
        {
        }
    }
}
