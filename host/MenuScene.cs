/*
 * Builds scene 0. Under the canvas are the main menu and the inactive shop, levels, licence and
 * loading panels, all wired into MenuController. ShopManager sits on the canvas with six bikes
 * held in parallel lists by index, along with the shop's texts, icons and three ten-segment stat
 * bars. The scene also holds the no-money window with its hidden panel, an AudioManager with one
 * music clip and two sounds, and DebugCheats. Inactive panels can still be reached by path.
 */
using CoreEngine.AudioManager;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    internal static partial class Scenes
    {
        /// <summary>
        /// Scene 0: the menu panels, the garage shop with its six bikes, the no-money window, audio and
        /// the cheats.
        /// </summary>
        private static void Menu()
        {
            var canvas = Make("Canvas", ui: true);
            // Shop is made inactive and as a UI object; Find still reaches it at Canvas/Shop.
            var shop = Make("Shop", canvas, false, true);
            var world = Make("World");
            Make("Ground", world);

            var menu = Make("MenuController").AddComponent<MenuController>();
            menu.mainMenu = Make("MainMenu", canvas, ui: true);
            menu.shopMenu = shop;
            menu.levelWindow = Make("Levels", canvas, false, true);
            menu.musicLicense = Make("MusicLicense", canvas, false, true);
            menu.LoadingWindow = Make("Loading", canvas, false, true);
            menu.world = Engine.Asset(world);

            var manager = canvas.AddComponent<ShopManager>();
            // Index i is the same bike in bikeIcons, costs and bought. Bike 0 is free and starts
            // bought (1), and the rest cost 300 to 3500 and start at 0.
            int[] costs = { 0, 300, 700, 1200, 2000, 3500 };
            for (int i = 0; i < costs.Length; i++)
            {
                manager.bikeIcons.Add(Blank("Bike" + i));
                manager.costs.Add(costs[i]);
                manager.bought.Add(i == 0 ? 1 : 0);
            }
            manager.barOn = Blank("BarOn");
            manager.barOff = Blank("BarOff");
            manager.mainImage = Make("BikeImage", shop, ui: true).AddComponent<Image>();
            manager.textCost = Make("TextCost", shop, ui: true).AddComponent<Text>();
            manager.costIcon = GuiPanel("CoinIcon", shop);
            manager.textMoney = Make("TextMoney", shop, ui: true).AddComponent<Text>();
            manager.speedBar = Bar("SpeedBar", shop);
            manager.accelerationBar = Bar("AccelerationBar", shop);
            manager.energyBar = Bar("EnergyBar", shop);

            var noMoney = Make("NoMoneyWindow", canvas, ui: true).AddComponent<NoMoneyWindow>();
            noMoney.gameObject.AddComponent<Animation>();
            noMoney.panel = Make("Panel", noMoney.gameObject, false, true);
            noMoney.priceText = Make("Price", noMoney.panel, ui: true).AddComponent<Text>();

            var audio = Make("AudioManager").AddComponent<AudioManager>();
            // Lengths are in samples at 44100 Hz: music lasts 90 s in stereo, click 0.5 s (22050
            // samples) and coin 1 s, both mono.
            audio.musicClips.Add(AudioClip.Create("menu", 44100 * 90, 2, 44100, false));
            audio.sounds.Add(AudioClip.Create("click", 44100 / 2, 1, 44100, false));
            audio.sounds.Add(AudioClip.Create("coin", 44100, 1, 44100, false));

            Make("DebugCheats").AddComponent<DebugCheats>();
        }

        /// <summary>
        /// A stat bar of ten segments.
        /// </summary>
        private static BarUpdate Bar(string name, GameObject parent)
        {
            var bar = Make(name, parent, ui: true).AddComponent<BarUpdate>();
            // Adds Segment0 to Segment9 as Image children, in the order that fills barElements.
            for (int i = 0; i < 10; i++)
            {
                bar.barElements.Add(Make("Segment" + i, bar.gameObject, ui: true).AddComponent<Image>());
            }
            return bar;
        }
    }
}
