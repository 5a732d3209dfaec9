/*
 * Drives the Menu scene through a Session and checks panels, level choice, the garage shop, the
 * no-money window, debug cheats, audio and the money balance, mostly by reading scene objects and
 * PlayerPrefs. Analytics and ad calls appear as lines in the text that Run returns, so tests
 * assert on those calls by their printed text. "call -" calls a static member, "frame N" runs
 * several frames, and "load Menu" reloads the scene inside the same session, which is how values
 * saved to PlayerPrefs are shown to be read back on the next load.
 */
using System.Linq;
using CoreEngine.AudioManager;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Menu scene: boot, menu panels, level choice, the garage shop, the no-money window, cheats,
    /// audio and the shared money balance.
    /// </summary>
    public class MenuTests
    {
        /// <summary>
        /// Created per test instance, so each test starts from the scene before its first frame.
        /// </summary>
        private readonly Session menu = new Session("Menu");

        private bool Shown(string path)
        {
            // activeSelf is the object's own flag; it stays true even when a parent is hidden.
            return menu.Find(path).activeSelf;
        }

        private string Cost()
        {
            // Shows either the selected bike's price or the words SELECT / SELECTED.
            return menu.Get<Text>("Canvas/Shop/TextCost").text;
        }

        /// <summary>
        /// Counts the bar's segment images that use the shop's barOn sprite, i.e. how many segments
        /// are lit.
        /// </summary>
        private int Lit(string bar)
        {
            var shop = menu.Get<ShopManager>("Canvas");
            return menu.Get<BarUpdate>("Canvas/Shop/" + bar).barElements.Count(i => i.sprite == shop.barOn);
        }

        [Fact]
        public void LoadingShowsUntilTheBootLoaderHasLoaded()
        {
            // The loading panel is visible before the first frame and hidden once that frame has
            // finished loading.
            Assert.True(Shown("Canvas/Loading"));
            menu.Run("frame");
            Assert.False(Shown("Canvas/Loading"));
            Assert.True(BootLoader.Instance.IsLoaded);
        }

        [Fact]
        public void ABadLinePrintsItsErrorAndTheHostGoesOn()
        {
            // Each of the four bad lines prints one Error line and the rest still run: the
            // trailing frame prints nothing, yet it hides the loading panel.
            string printed = menu.Run("jump", "show Canvas/Nope", "call Canvas ShopManager.Fly", "set Canvas Nope.money 1", "frame");
            Assert.Equal(new[] { "Error: unknown command jump", "Error: unknown path Canvas/Nope", "Error: no method Fly with 0 arguments on ShopManager",
                "Error: no Nope on Canvas" }, printed.TrimEnd().Split('\n'));
            Assert.False(Shown("Canvas/Loading"));
        }

        [Fact]
        public void StartCopiesTheWorldAndPlaysTheMenuMusic()
        {
            menu.Run("frame");
            // The world is copied at start, so its objects appear under "World(Clone)".
            Assert.NotNull(menu.Find("World(Clone)/Ground"));
            var music = menu.Get<AudioSource>("AudioManager");
            Assert.Equal("menu", music.clip.name);
            Assert.True(music.isPlaying && music.loop);
            Assert.False(Shown("Canvas/Shop"));
        }

        [Fact]
        public void SavedInShopOpensTheShopOnceAndIsCleared()
        {
            // inShop is set before the first frame, so start-up opens the shop instead of the main
            // menu; the default of 5 in GetInt shows the key was rewritten to 0, not removed.
            string printed = menu.Run("call - PlayerPrefs.SetInt inShop 1", "frame");
            Assert.True(Shown("Canvas/Shop"));
            Assert.False(Shown("Canvas/MainMenu"));
            Assert.Contains("AdStack.SetGameSceneFlag True", printed);
            Assert.Equal(0, PlayerPrefs.GetInt("inShop", 5));
        }

        [Fact]
        public void NavigationShowsAndHidesThePanels()
        {
            menu.Run("frame");
            string printed = menu.Run("call MenuController MenuController.OpenShop");
            Assert.True(Shown("Canvas/Shop") && !Shown("Canvas/MainMenu"));
            // OpenShop prints exactly these three lines, in this order.
            Assert.Equal("AnalyticsWizard.TapShop\nAnalytics.CurrentMenu ShopWindow\nAdStack.SetGameSceneFlag True\n", printed);
            printed = menu.Run("call MenuController MenuController.OpenLevelWindow");
            Assert.True(Shown("Canvas/Levels") && !Shown("Canvas/Shop"));
            // Opening the level window reports MainMenu before Levels.
            Assert.EndsWith("TapLevels\nAnalytics.CurrentMenu MainMenu\nAnalytics.CurrentMenu Levels\n", printed);
            printed = menu.Run("call MenuController MenuController.CloseLevelWindow");
            Assert.True(!Shown("Canvas/Levels") && Shown("Canvas/Shop"));
            Assert.Contains("TapShop", printed);
            printed = menu.Run("call MenuController MenuController.OpenMainMenu");
            Assert.True(Shown("Canvas/MainMenu") && !Shown("Canvas/Shop"));
            Assert.Contains("TapMainMenu", printed);
            // The ad flag is False on the main menu and True on the shop.
            Assert.Contains("AdStack.SetGameSceneFlag False", printed);
            menu.Run("call MenuController MenuController.OpenMusicLicense");
            Assert.True(Shown("Canvas/MusicLicense") && !Shown("Canvas/MainMenu"));
            printed = menu.Run("call MenuController MenuController.CloseMusicLicense");
            Assert.True(!Shown("Canvas/MusicLicense") && Shown("Canvas/MainMenu"));
            Assert.Contains("AdStack.SetGameSceneFlag False", printed);
        }

        [Fact]
        public void ChooseLevelSavesItReportsTheNextNumberAndLoadsSceneOne()
        {
            menu.Run("frame");
            // Index 2 is saved as typeLevel, while StartLevel reports 3, the next number.
            string printed = menu.Run("call MenuController MenuController.ChooseLevel 2");
            Assert.True(Shown("Canvas/Loading"));
            Assert.Equal(2, PlayerPrefs.GetInt("typeLevel"));
            Assert.Contains("AnalyticsWizard.StartLevel 3 -1", printed);
            // On the next frame the loaded scene provides a GameManager.
            menu.Run("frame");
            Assert.NotNull(menu.Find("GameManager"));
        }

        [Fact]
        public void SelectCarWrapsBothWaysAndShowsTheBike()
        {
            menu.Run("frame");
            // The starting bike is already selected, with two speed segments lit.
            Assert.Equal("SELECTED", Cost());
            Assert.Equal(2, Lit("SpeedBar"));
            // Stepping back from the first bike wraps around to the last one, Bike5, which costs
            // 3500 and shows the coin icon.
            menu.Run("call Canvas ShopManager.SelectCar -1");
            Assert.Equal("Bike5", menu.Get<Image>("Canvas/Shop/BikeImage").sprite.name);
            Assert.Equal("3500", Cost());
            Assert.True(Shown("Canvas/Shop/CoinIcon"));
            Assert.Equal(10, Lit("EnergyBar"));
            // Two steps forward from Bike5 wrap to bike 0 and then bike 1, which costs 300.
            menu.Run("call Canvas ShopManager.SelectCar 1", "call Canvas ShopManager.SelectCar 1");
            Assert.Equal("300", Cost());
            Assert.Equal(new[] { 3, 5, 4 }, new[] { Lit("SpeedBar"), Lit("AccelerationBar"), Lit("EnergyBar") });
            // After buying bike 1 with exactly 300, stepping back to the owned bike 0 offers
            // SELECT without a price icon.
            menu.Run("set Canvas ShopManager.money 300", "call Canvas ShopManager.BuyCar", "call Canvas ShopManager.SelectCar -1");
            Assert.Equal("SELECT", Cost());
            Assert.False(Shown("Canvas/Shop/CoinIcon"));
        }

        [Fact]
        public void BuyingPaysWhenThereAreCoinsAndIsSavedForTheNextLoad()
        {
            // 500 coins buy bike 1 at 300, leaving 200; BuyItem reports bike 1 and then 2.
            menu.Run("frame", "set Canvas ShopManager.money 500", "call Canvas ShopManager.SelectCar 1");
            string printed = menu.Run("call Canvas ShopManager.BuyCar");
            Assert.Contains("AnalyticsWizard.BuyItem 1 2", printed);
            Assert.Equal("SELECTED", Cost());
            Assert.Equal("200", menu.Get<Text>("Canvas/Shop/TextMoney").text);
            // The next bike can't be paid for, so the no-money window opens instead with a
            // priceValue of 10.
            printed = menu.Run("call Canvas ShopManager.SelectCar 1", "call Canvas ShopManager.BuyCar");
            Assert.Contains("AnalyticsWizard.NoMoney\nAnalytics.CurrentMenu NoMoneyWindow", printed);
            Assert.Equal(10, menu.Get<NoMoneyWindow>("Canvas/NoMoneyWindow").priceValue);
            Assert.True(Shown("Canvas/NoMoneyWindow/Panel"));
            // The balance of 200 was saved, and bike 2 stays unbought.
            Assert.Equal(200, PlayerPrefs.GetInt("money"));
            Assert.Equal(0, PlayerPrefs.GetInt("bought2"));
            // bought0 is cleared before the reload, yet the first bike still reads as owned; bike
            // 1 stays the current bike.
            menu.Run("call - PlayerPrefs.SetInt bought0 0", "load Menu", "frame");
            var shop = menu.Get<ShopManager>("Canvas");
            Assert.Equal(new[] { 1, 1, 0, 0, 0, 0 }, shop.bought);
            Assert.Equal(200, shop.money);
            Assert.Equal("Bike1", menu.Get<Image>("Canvas/Shop/BikeImage").sprite.name);
            Assert.Equal("SELECTED", Cost());
        }

        [Fact]
        public void BuyingAnOwnedBikeSelectsItWithoutPaying()
        {
            // Bike 0 is owned but not current, so buying it only selects it: nothing is paid and
            // currentBike becomes 0 (the default of 9 shows the key was written).
            menu.Run("frame", "set Canvas ShopManager.money 300", "call Canvas ShopManager.SelectCar 1", "call Canvas ShopManager.BuyCar", "call Canvas ShopManager.SelectCar -1");
            string printed = menu.Run("call Canvas ShopManager.BuyCar");
            Assert.DoesNotContain("BuyItem", printed);
            Assert.Equal("SELECTED", Cost());
            Assert.Equal(0, PlayerPrefs.GetInt("currentBike", 9));
        }

        [Fact]
        public void NoMoneyWindowOpensClosesAndRewardsTheAd()
        {
            // Opening sets opened and priceValue, shows the panel and starts its Animation.
            menu.Run("frame", "call Canvas/NoMoneyWindow NoMoneyWindow.OpenWindow 25");
            var window = menu.Get<NoMoneyWindow>("Canvas/NoMoneyWindow");
            Assert.True(window.opened && Shown("Canvas/NoMoneyWindow/Panel"));
            Assert.Equal(25, window.priceValue);
            Assert.True(window.GetComponent<Animation>().isPlaying);
            string printed = menu.Run("call Canvas/NoMoneyWindow NoMoneyWindow.CloseWindow");
            Assert.False(Shown("Canvas/NoMoneyWindow/Panel"));
            Assert.Equal("AnalyticsWizard.TapShop\nAnalytics.CurrentMenu ShopWindow\n", printed);
            // The Animation is removed before reopening, and the output must still hold no Error
            // line.
            Object.DestroyImmediate(window.GetComponent<Animation>());
            printed = menu.Run("call Canvas/NoMoneyWindow NoMoneyWindow.OpenWindow 10", "call Canvas/NoMoneyWindow NoMoneyWindow.AfterWatchADS");
            Assert.DoesNotContain("Error", printed);
            // The reward adds the window's priceValue of 10, which reaches both the shop text and
            // PlayerPrefs.
            Assert.Contains("AnalyticsWizard.CompleteReward 1", printed);
            Assert.False(Shown("Canvas/NoMoneyWindow/Panel"));
            Assert.Equal("10", menu.Get<Text>("Canvas/Shop/TextMoney").text);
            Assert.Equal(10, PlayerPrefs.GetInt("money"));
        }

        [Fact]
        public void CheatsAddMoneyAndClearPrefsUntilTheShopIsDisabled()
        {
            // AddMoney updates the shop's field and the saved balance together.
            menu.Run("frame", "call DebugCheats DebugCheats.AddMoney 250");
            Assert.Equal(250, menu.Get<ShopManager>("Canvas").money);
            Assert.Equal(250, PlayerPrefs.GetInt("money"));
            menu.Run("call MenuController MenuController.OpenShop", "call DebugCheats DebugCheats.ClearPrefs");
            Assert.Empty(PlayerPrefs.Values);
            // After ClearPrefs and two frames the shop is hidden and shows a balance of 0.
            menu.Run("frame", "frame");
            Assert.False(Shown("Canvas/Shop"));
            Assert.Equal("0", menu.Get<Text>("Canvas/Shop/TextMoney").text);
            // With ShopManager disabled, AddMoney leaves the balance at 0.
            menu.Run("set Canvas ShopManager.enabled false", "call DebugCheats DebugCheats.AddMoney 100");
            Assert.Equal(0, menu.Get<ShopManager>("Canvas").money);
        }

        [Fact]
        public void VolumesAreSavedAppliedToOtherSourcesAndRestored()
        {
            // PlaySound adds a second AudioSource; the Sound setter sets that one to 0.25, while
            // Music sets the first one to 0.5.
            menu.Run("frame", "call AudioManager AudioManager.PlaySound click", "set AudioManager AudioManager.Sound 0.25", "set AudioManager AudioManager.Music 0.5");
            var sources = menu.Find("AudioManager").GetComponents<AudioSource>();
            Assert.Equal(new[] { 0.5f, 0.25f }, sources.Select(s => s.volume));
            Assert.Equal(0.25f, PlayerPrefs.GetFloat("snd"));
            // After a reload both saved volumes come back: the music source's 0.5 and the static
            // Volume of 0.25.
            menu.Run("load Menu", "frame");
            Assert.Equal(0.5f, menu.Get<AudioSource>("AudioManager").volume);
            Assert.Equal(0.25f, AudioManager.Volume);
        }

        [Fact]
        public void PlaySoundRemovesItsSourceAfterTheClipOnUnscaledTime()
        {
            // timeScale 0 means the clean-up has to run on unscaled time; "nope" adds no source,
            // so index 1 is the click.
            menu.Run("frame", "call - Time.set_timeScale 0", "call AudioManager AudioManager.PlaySound nope", "call AudioManager AudioManager.PlaySound click");
            var manager = menu.Find("AudioManager");
            Assert.Equal("click", manager.GetComponents<AudioSource>()[1].clip.name);
            // The click's source is still there after 28 frames and gone after 3 more.
            menu.Run("frame 28");
            Assert.Equal(2, manager.GetComponents<AudioSource>().Length);
            menu.Run("frame 3");
            Assert.Single(manager.GetComponents<AudioSource>());
            // The static Play and PlayRandom (which takes a comma-separated list) also add a
            // source per clip.
            menu.Run("call - AudioManager.Play coin", "call - AudioManager.PlayRandom coin,coin");
            Assert.Equal(new[] { "menu", "coin", "coin" }, manager.GetComponents<AudioSource>().Select(s => s.clip.name));
        }

        [Fact]
        public void DoMusicFadesOnUnscaledTime()
        {
            // The fade from 1 to 0 runs with timeScale 0; after 25 frames the volume is about
            // halfway.
            menu.Run("frame", "call - Time.set_timeScale 0", "call AudioManager AudioManager.DoMusic 0 1", "frame 25");
            Assert.Equal(0.5f, menu.Get<AudioSource>("AudioManager").volume, 2);
            menu.Run("frame 30");
            // Once the fade ends the music volume is 0 and saved under "msc"; the default of 1
            // shows the key was written.
            Assert.Equal(0f, menu.Get<AudioManager>("AudioManager").Music);
            Assert.Equal(0f, PlayerPrefs.GetFloat("msc", 1));
        }

        [Fact]
        public void MoneyStartsAt950AndIsReadBackAfterAReload()
        {
            Assert.Equal("950\n", menu.Run("call - SampleMoneyManager.get_Money"));
            // set_Money stores the value under PlayerMoney, and after a reload get_Money reads
            // 1200 back.
            menu.Run("call - SampleMoneyManager.set_Money 1200", "load Menu");
            Assert.Equal(1200, PlayerPrefs.GetInt("PlayerMoney"));
            Assert.Equal("1200\n", menu.Run("call - SampleMoneyManager.get_Money"));
        }
    }
}
