/*
 * Runs the bike shop. The player steps through bikes, sees a price or ownership and three stat
 * bars, and buys or selects one, with all of it saved in PlayerPrefs. bikeIcons, costs and bought
 * are parallel lists indexed by id, the bike on screen, while currentBike is the chosen bike.
 * Start loads saved data before showing a bike, and DebugCheats events are subscribed only while
 * the component is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AnalyticsPack;
using CoreEngine.Utils.Extensions;
using System;

public class ShopManager : MonoBehaviour {
    private static ShopManager _instance;
    /// <summary>
    /// Если инстанс не установлен то вернёт первый созданный
    /// </summary>
    public static ShopManager Instance {
        get {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ShopManager>();
            }
            return _instance;
        }
    }
    [Header("Images")]
    public List<Sprite> bikeIcons;
    public List<int> costs;
    /// <summary>
    /// Ownership per bike, where 1 means owned and 0 means not; it needs at least as many entries
    /// as bikeIcons.
    /// </summary>
    public List<int> bought;
    public Sprite barOn;
    public Sprite barOff;
    public GameObject costIcon;
    public Image mainImage;
    public Text textCost;
    public Text textMoney;
    public int money;
    private int currentBike;
    private int id;
    private int speedValue;
    private int accelerationValue;
    private int energyValue;

    public BarUpdate speedBar;
    public BarUpdate accelerationBar;
    public BarUpdate energyBar;
    
    private void Start()
    {
        Load();
        UpdateMoney();
        // id is still 0 at this point, so adding currentBike shows the saved bike directly.
        SelectCar(currentBike);
    }

    private void OnEnable()
    {
        DebugCheats.OnAddMoney += CheatsMoney;
        DebugCheats.OnClearPrefs += DeleteSaves;
    }

    public void SelectCar(int side) {
        // Moves by side and wraps at each end: with six icons, id 5 plus 1 becomes 0 and id 0
        // minus 1 becomes 5.
        id += side;
        if (id >= bikeIcons.Count) {
            id = 0;
        }
        if (id < 0) {
            id = bikeIcons.Count - 1;
        }
        mainImage.sprite = bikeIcons[id];

        if (bought[id] == 1) {
            if (currentBike != id) {
                textCost.resizeTextMaxSize = 200;
                textCost.text = "SELECT";
            }
            else
            {
                textCost.resizeTextMaxSize = 200;
                textCost.text = "SELECTED";
            }
            costIcon.SetActive(false);
        }
        else
        {
            textCost.resizeTextMaxSize = 100;
            costIcon.SetActive(true);
            textCost.text = costs[id].ToString();
        }
        UpdateStats();
    }

    /// <summary>
    /// An owned bike is selected, an affordable one has its cost taken and is marked owned, and
    /// otherwise the no-money window opens; every path then saves and refreshes the money display.
    /// </summary>
    public void BuyCar() {
        if (bought[id] == 1) {
            Select();
        }
        else if(money >= costs[id])
        {
            money -= costs[id];
            bought[id] = 1;
            Select();
            AnalyticsWizard.Instance.BuyItem( 1, id+1);
        }
        else
        {
            // 10 is the amount AddMoneyRewardNoMoney adds after an ad.
            NoMoneyWindow.Instance.OpenWindow(10);
            AnalyticsWizard.Instance.NoMoney();
            Analytics.Instance.CurrentMenu = AnalyticsPack.Menu.NoMoneyWindow;
        }
        Save();
        UpdateMoney();
    }

    private void Select() {
        currentBike = id;
        textCost.resizeTextMaxSize = 200;
        costIcon.SetActive(false);
        textCost.text = "SELECTED";
    }

    private void Save() {
        for (int i = 0; i < bought.Count; i++) {
            PlayerPrefs.SetInt("bought" + i, bought[i]);
        }
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetInt("currentBike", currentBike);

        PlayerPrefs.SetInt("speedValue", speedValue);
        PlayerPrefs.SetInt("accelerationValue", accelerationValue);
        PlayerPrefs.SetInt("energyValue", energyValue);
    }

    private void Load() {
        for (int i = 0; i < bought.Count; i++) {
            bought[i] = PlayerPrefs.GetInt("bought" + i, 0);
        }
        // The first bike is marked owned whatever the save holds.
        bought[0] = 1;
        // Saved stat values are not read back; SelectCar in Start works them out again from id.
        currentBike = PlayerPrefs.GetInt("currentBike", 0);
        money = PlayerPrefs.GetInt("money", 0);
    }

    private void UpdateMoney() {
        textMoney.text = money.ToString();
    }

    private void CheatsMoney(int amount) {
        money += amount;
        Save();
        UpdateMoney();
    }

    private void DeleteSaves() {
        PlayerPrefs.DeleteAll();
        // Reloads the scene at build index 0 after deleting all keys.
        SceneManager.LoadScene(0);
    }

    private void UpdateStats() {
        
        // Stats are fixed for ids 0 to 5; any other id keeps the values from before.
        switch (id) {
            case 0:
                speedValue = 2;
                accelerationValue = 2;
                energyValue = 2;
                break;
            case 1:
                speedValue = 3;
                accelerationValue = 5;
                energyValue = 4;
                break;
            case 2:
                speedValue = 4;
                accelerationValue = 6;
                energyValue = 5;
                break;
            case 3:
                speedValue = 4;
                accelerationValue = 7;
                energyValue = 7;
                break;
            case 4:
                speedValue = 7;
                accelerationValue = 8;
                energyValue = 8;
                break;
            case 5:
                speedValue = 10;
                accelerationValue = 10;
                energyValue = 10;
                break;
            default:
                break;
        }
        
                // Every segment is turned off before the first N are lit, so a weaker bike never
                // shows segments left on by a stronger one; each bar needs at least 10 elements
                // for id 5.
                foreach (Image i in speedBar.barElements) {
                    i.sprite = barOff;
                }
                foreach (Image i in accelerationBar.barElements) {
                    i.sprite = barOff;
                }
                foreach (Image i in energyBar.barElements) {
                    i.sprite = barOff;
                }

                for(int i = 0; i < speedValue; i++) {
                    speedBar.barElements[i].sprite = barOn;
                }
                for (int i = 0; i < accelerationValue; i++) {
                    accelerationBar.barElements[i].sprite = barOn;
                }
                for (int i = 0; i < energyValue; i++) {
                    energyBar.barElements[i].sprite = barOn;
                }

    }

    

    /// <summary>
    /// Removes the cheat handlers added in OnEnable.
    /// </summary>
    private void OnDisable() {
        DebugCheats.OnAddMoney -= CheatsMoney;
        DebugCheats.OnClearPrefs -= DeleteSaves;
    }

    public void AddMoneyRewardNoMoney() {
        money += 10;
        UpdateMoney();
        Save();
        AnalyticsWizard.Instance.CompleteReward(1);
    }
}
