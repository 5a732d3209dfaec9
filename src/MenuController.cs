/*
 * Runs the menu scene. It switches between the main, shop, level and music-license panels and
 * keeps the analytics menu marker and the ad flag in line with the visible panel. Awake waits for
 * the BootLoader, Start reopens a pending shop visit and spawns the world, and ChooseLevel moves
 * to the game scene.
 */
using AnalyticsPack;
using CoreEngine.AudioManager;
using CoreEngine.Utils.Extensions;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour {

    [Header("GUI")] public GameObject mainMenu;
    public GameObject shopMenu;
    public GameObject levelWindow;
    public GameObject musicLicense;

    public GameObject world;
    public GameObject LoadingWindow;

    private void Awake()
    {
        // While the BootLoader is still loading, the loading window stays up until OnLoaded fires;
        // if it has already loaded, the window keeps whatever state the scene gave it.
        if (!BootLoader.Instance.IsLoaded)
        {
            LoadingWindow.SetActive(true);
            BootLoader.Instance.OnLoaded.AddListener(OnBootLoaded);
        }
    }

    public void OnBootLoaded()
    {
        // Unsubscribes first, so a later OnLoaded invocation does not run this again.
        BootLoader.Instance.OnLoaded.RemoveListener(OnBootLoaded);
        LoadingWindow.SetActive(false);
    }

    private void Start() {
        // A stored inShop of 1 opens the shop at once, and resetting it to 0 makes the jump happen
        // only once.
        if(PlayerPrefs.GetInt("inShop", 0) == 1) {
            OpenShopInGame();
            PlayerPrefs.SetInt("inShop", 0);
        }
        Instantiate(world);
        AudioManager.Instance.PlayMusic("menu");

    }

    public void OpenMainMenu() {
        AnalyticsWizard.Instance.TapMainMenu();
        Analytics.Instance.CurrentMenu = AnalyticsPack.Menu.MainMenu;
        shopMenu.SetActive(false);
        mainMenu.SetActive(true);
        Analytics.Instance.CurrentMenu = AnalyticsPack.Menu.MainMenu;
        // The ad flag is true while the shop or music license is shown and false on the main menu.
        AdStack.Instance.SetGameSceneFlag(false);

    }

    public void OpenShop() {
        AnalyticsWizard.Instance.TapShop();
        Analytics.Instance.CurrentMenu = AnalyticsPack.Menu.ShopWindow;

        shopMenu.SetActive(true);
        mainMenu.SetActive(false);
                        AdStack.Instance.SetGameSceneFlag(true);

    }
    public void OpenShopInGame()
    {
            AdStack.Instance.SetGameSceneFlag(true);
            shopMenu.SetActive(true);
            mainMenu.SetActive(false);
    }

    public void OpenMusicLicense()
    {
        mainMenu.SetActive(false);
        musicLicense.SetActive(true);
                AdStack.Instance.SetGameSceneFlag(true);

    }

    public void CloseMusicLicense()
    {
        mainMenu.SetActive(true);
        musicLicense.SetActive(false);
                AdStack.Instance.SetGameSceneFlag(false);

    }
     public void OpenLevelWindow()
    {
        AnalyticsWizard.Instance.TapLevels();
        Analytics.Instance.CurrentMenu = AnalyticsPack.Menu.MainMenu;

        levelWindow.SetActive(true);
        shopMenu.SetActive(false);
        // The later assignment wins, so the marker ends as Levels.
        Analytics.Instance.CurrentMenu = AnalyticsPack.Menu.Levels;
    }

    public void CloseLevelWindow()
    {
        // Closing the level window goes back to the shop, not to the main menu.
        AnalyticsWizard.Instance.TapShop();
        Analytics.Instance.CurrentMenu = AnalyticsPack.Menu.ShopWindow;

        levelWindow.SetActive(false);
        shopMenu.SetActive(true);
        Analytics.Instance.CurrentMenu = AnalyticsPack.Menu.ShopWindow;

    }

    public void ChooseLevel(int n) {
        LoadingWindow.SetActive(true);
        // The index is stored as typeLevel for the next scene, and analytics get it one-based, so
        // n = 0 is reported as level 1.
        PlayerPrefs.SetInt("typeLevel", n);
        AnalyticsWizard.Instance.TapPlayGame();
        AnalyticsWizard.Instance.StartLevel(n+1 , -1);
        Analytics.Instance.CurrentMenu = AnalyticsPack.Menu.GameWindow;
        // The loading window is turned on before the scene at build index 1 is loaded.
        SceneManager.LoadScene(1);
    }

}
