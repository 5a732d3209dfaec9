/*
 * Shows a panel saying the player cannot afford a purchase and records the requested price. After
 * a watched ad it credits the shop reward and closes, which sets analytics back to the shop.
 */
using UnityEngine;
using UnityEngine.Events;
using AnalyticsPack;
using CoreEngine.Utils.Extensions;
using UnityEngine.UI;

public class NoMoneyWindow : MonoBehaviour {
    private static NoMoneyWindow _instance;
    public static NoMoneyWindow Instance {
        get {
            // Found with FindObjectOfType on first use, and found again if the cached object has
            // been destroyed.
            if (_instance == null)
            {
                _instance = FindObjectOfType<NoMoneyWindow>();
            }
            return _instance;
        }
    }

    public bool opened;

    public int priceValue;
    [Header("References")]
    public GameObject panel;
    public Text priceText;

    public void AfterWatchADS() {
        ShopManager.Instance.AddMoneyRewardNoMoney();
        CloseWindow();
    }

    public void OpenWindow(int price) {
        OpenWindow(null, price);
    }

    public void OpenWindow(UnityEngine.Events.UnityAction after, int price) {
        opened = true;
        priceValue = price;
        panel.SetActive(true);
        // The Animation on this object plays only when one is attached.
        if (GetComponent<Animation>()) {
            GetComponent<Animation>().Play();
        }
    }

    public void CloseWindow() {
        opened = false;
        panel.SetActive(false);
        AnalyticsWizard.Instance.TapShop();
        Analytics.Instance.CurrentMenu = AnalyticsPack.Menu.ShopWindow;
    }

    private void OnEnable()
    {
        
    }

    private void Update()
    {
    }
}
