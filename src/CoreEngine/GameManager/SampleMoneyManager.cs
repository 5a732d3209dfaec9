/*
 * Keeps one player money total in a component on a GameObject that the class creates itself the
 * first time the total is accessed. The first read of Money loads the total from PlayerPrefs key
 * "PlayerMoney", or 950 if the key is absent. Each write saves to that key and raises moneyIncome
 * with the change, then moneyHaveSet.
 */
using System;
using UnityEngine;

namespace CoreEngine.GameManager
{
    public class SampleMoneyManager
        : MonoBehaviour
    {
        static private SampleMoneyManager _instance = null;
        /// <summary>
        /// Marks the total as not yet loaded; the Money getter uses it to load from PlayerPrefs
        /// only once.
        /// </summary>
        const int MONEY_UNDEFINED = -1;
        private int _money = MONEY_UNDEFINED;

        private const int START_MONEY_FREE = 950;
        private const int START_MONEY_FULL = 5000;

        private System.Action<int> moneyIncome;

        private System.Action moneyHaveSet;

        static private SampleMoneyManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = (new GameObject("_SampleMoneyManager")).AddComponent<SampleMoneyManager>();
                }

                return _instance;
            }
        }
        static public int Money
        {
            get
            {
                if (Instance._money == MONEY_UNDEFINED)
                {
                    Instance._money = PlayerPrefs.GetInt("PlayerMoney", START_MONEY_FREE);

                    if (Instance.moneyHaveSet!=null) Instance.moneyHaveSet();
                }
                return Instance._money;
            }
            set
            {
                // The change is taken against the cached value, so a set made before any read
                // measures from -1: setting 100 reports 101.
                if (Instance.moneyIncome != null) Instance.moneyIncome(value - Instance._money);

                Instance._money = value;
                PlayerPrefs.SetInt("PlayerMoney", value);
                if (Instance.moneyHaveSet != null) Instance.moneyHaveSet();
            }
        }
    }
}
