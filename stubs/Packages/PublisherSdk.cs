// Stand-in for the publisher's SDK (not its code). Analytics and ads are services and are not
// rebuilt: each call prints one line naming it and its values. BootLoader finishes loading on its
// first frame.
using UnityEngine;
using UnityEngine.Events;

namespace AnalyticsPack
{
    public enum Menu
    {
        MainMenu,
        ShopWindow,
        Levels,
        GameWindow,
        NoMoneyWindow
    }

    public class Analytics
    {
        public static Analytics Instance { get; } = new Analytics();

        public Menu CurrentMenu
        {
            set { Debug.Log("Analytics.CurrentMenu " + value); }
        }
    }

    public class AnalyticsWizard
    {
        public static AnalyticsWizard Instance { get; } = new AnalyticsWizard();

        public void TapMainMenu() { Debug.Log("AnalyticsWizard.TapMainMenu"); }
        public void TapShop() { Debug.Log("AnalyticsWizard.TapShop"); }
        public void TapLevels() { Debug.Log("AnalyticsWizard.TapLevels"); }
        public void TapPlayGame() { Debug.Log("AnalyticsWizard.TapPlayGame"); }
        public void NoMoney() { Debug.Log("AnalyticsWizard.NoMoney"); }
        public void StartLevel(int level, int mode) { Debug.Log("AnalyticsWizard.StartLevel " + level + " " + mode); }
        public void BuyItem(int type, int item) { Debug.Log("AnalyticsWizard.BuyItem " + type + " " + item); }
        public void CompleteReward(int reward) { Debug.Log("AnalyticsWizard.CompleteReward " + reward); }
    }
}

public class AdStack
{
    public static AdStack Instance { get; } = new AdStack();

    public void SetGameSceneFlag(bool inGameScene)
    {
        Debug.Log("AdStack.SetGameSceneFlag " + inGameScene);
    }
}

/// <summary>
/// Made on first use and kept across scene loads; loaded on its first frame.
/// </summary>
public class BootLoader : MonoBehaviour
{
    private static BootLoader instance;
    public bool IsLoaded;
    public UnityEvent OnLoaded;

    public static BootLoader Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("BootLoader").AddComponent<BootLoader>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    private void Update()
    {
        if (IsLoaded) return;
        IsLoaded = true;
        OnLoaded.Invoke();
    }
}
