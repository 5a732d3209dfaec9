/*
 * Drives the Gui scene through a Session, which runs text command lines ("set" a field, "call" a
 * method, "frame") and returns what they printed, then checks the components and files they leave
 * behind. The tests cover writing the sprite config to JSON, loading sprites into SpritesScheme
 * and leaving out bad entries, restyling scene elements from a template, copying element params,
 * canvas scaler presets and the bar's clamped value display. xUnit creates a new GuiTests for each
 * test, so each test starts from its own Session of the scene.
 */
using System.IO;
using System.Linq;
using CoreEngine.Gui;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Gui scene: the sprites config, the sprite scheme, template restyling, parameter presets,
    /// the canvas preset and bars.
    /// </summary>
    public class GuiTests
    {
        /// <summary>
        /// Ui prefixes every path under the canvas's Ui object; Configs is the folder that
        /// CreateJson writes into and that also holds the shipped SpritesDataConfig.json.
        /// </summary>
        private const string Ui = "Canvas/Ui/", Configs = "Assets/Engine/GuiManager/Resources/GuiConfigs/";
        /// <summary>
        /// Every test that restyles runs this line before InitScheme, so the scheme already holds
        /// sprites when the template assigns them.
        /// </summary>
        private const string InitSprites = "call Canvas/Ui SpritesScheme.InitSpriteSchemeFromFiles";
        private const string InitScheme = "call Canvas/Ui UiTemplates_0.InitScheme";
        /// <summary>
        /// Created per test instance, so changes to scene objects made in one test start over in
        /// the next.
        /// </summary>
        private readonly Session gui = new Session("Gui");

        /// <summary>
        /// Yields null when the Image has no sprite, which is how an element left unstyled is
        /// detected.
        /// </summary>
        private string SpriteOf(string path)
        {
            return gui.Get<Image>(Ui + path).sprite?.name;
        }

        [Fact]
        public void CreateJsonWritesTheShippedConfigThatReadsBackEqual()
        {
            // Deleted first, so the file read back below can only have been written by this run's
            // CreateJson.
            File.Delete(Configs + "Made.json");
            string printed = gui.Run("set SpriteDataCreator SpriteDataCreator.fileName Made", "call SpriteDataCreator SpriteDataCreator.CreateJson");
            Assert.Contains("Создан файл Made.json", printed);
            string made = File.ReadAllText(Configs + "Made.json");
            // The creator's default spritesData must serialize to exactly the text of the shipped
            // config file.
            Assert.Equal(File.ReadAllText(Configs + "SpritesDataConfig.json"), made);
            var data = gui.Get<SpriteDataCreator>("SpriteDataCreator").spritesData;
            // Round trip: parsing the written file with JsonHelper.FromJson gives the same four
            // fields, entry by entry and in the same order.
            Assert.Equal(data.Select(d => (d.spriteName, d.spritePath, d.spriteSize, d.slice)),
                JsonHelper.FromJson<SpriteData>(made).Select(d => (d.spriteName, d.spritePath, d.spriteSize, d.slice)));
        }

        [Fact]
        public void InitSpriteSchemeLoadsEachConfiguredSpriteByItsPath()
        {
            // GetSpriteByType prints the name of the sprite it returns, so the output ends with
            // "Handle".
            string printed = gui.Run(InitSprites, "call Canvas/Ui SpritesScheme.GetSpriteByType Handle");
            var scheme = gui.Get<SpritesScheme>("Canvas/Ui");
            // One key per SpriteType, in the enum's declared order, shows that every configured
            // entry was loaded.
            Assert.Equal(System.Enum.GetNames<SpriteType>(), scheme.sprites.Keys);
            // Assert.Same: the scheme stores the very object that Resources.Load returns for the
            // configured path.
            Assert.Same(Resources.Load("GUI/Blue/Sliders/Handle"), scheme.sprites["Handle"]);
            Assert.Contains("Added Sprite = <b>Title</b>", printed);
            Assert.EndsWith("\nHandle\n", printed);
        }

        [Fact]
        public void SpritesOfWrongSizeNameOrBorderOrMissingAreLeftOutAndClearEmpties()
        {
            // Puts a sprite whose texture is named "icon" at Icon's path, so that entry fails the
            // name check.
            Resources.Add("GUI/Blue/Icons/Icon", Sprite.Create(new Texture2D(128, 128) { name = "icon" }, default));
            var data = gui.Get<SpriteDataCreator>("SpriteDataCreator").spritesData;
            // The messages below show that entries 0, 1 and 3 are Window, Button and Back; each
            // gets one broken value.
            data[0].spriteSize = new Vector2(1, 1);
            data[1].slice = new Vector2(24, 12);
            data[3].spritePath = "Gone";
            // The broken data is written to Bad.json and the scheme is pointed at that file, so
            // InitSpriteSchemeFromFiles reads the altered entries.
            string printed = gui.Run("set SpriteDataCreator SpriteDataCreator.fileName Bad", "call SpriteDataCreator SpriteDataCreator.CreateJson",
                "set Canvas/Ui SpritesScheme.fileName Bad", InitSprites, "call Canvas/Ui SpritesScheme.GetSpriteByType Window");
            var scheme = gui.Get<SpritesScheme>("Canvas/Ui");
            // Window, Button, Icon and Back are all left out; only the untouched entries remain.
            Assert.Equal(new[] { "Fill", "Handle", "Title" }, scheme.sprites.Keys);
            Assert.Contains("<b>Window</b>. Size error. Texture size=<b>256x256</b>. Need=<b>1x1</b>", printed);
            // The texture has 24 on every side, while the entry now asks for 24 left/right and 12
            // top/bottom.
            Assert.Contains("<b>Button</b>. Slice size error! Texture slice=<b>L:24, R:24, T:24, B:24</b>. Need=<b>LR:24, TB:12</b>", printed);
            Assert.Contains("<b>Icon</b>. Name error! Texture name=<b>icon</b>", printed);
            Assert.Contains("File Back not found!", printed);
            // Asking for a left-out type prints a not-found message and returns null.
            Assert.EndsWith("Sprite 'Window' not found!</color>\nnull\n", printed);
            gui.Run("call Canvas/Ui SpritesScheme.Clear");
            Assert.Empty(scheme.sprites);
        }

        [Fact]
        public void InitSchemeRestylesEachElementFromTheFirstTemplateOfItsType()
        {
            // InitScheme prints the name of the template it used, Main1, last.
            string printed = gui.Run(InitSprites, InitScheme);
            Assert.EndsWith("\nadded text\nInitScheme - <b>Main1</b>\n", printed);
            // Each element takes the sprite of its type: Bar and Slider both get Back, while the
            // bar's children get Fill and Icon.
            Assert.Equal(new[] { "Window", "Button", "Back", "Fill", "Icon", "Back", "Handle", "Title" },
                new[] { "Window", "Button", "Bar", "Bar/Fill", "Bar/Icon", "Slider", "Slider/HandleArea/Handle", "Title" }.Select(SpriteOf));
            // The values below are the template's: size, colour, grid cell and column count,
            // button text and font size, title text and size.
            Assert.Equal(new Vector2(800, 600), gui.Get<RectTransform>(Ui + "Window").sizeDelta);
            Assert.Equal(new Color(0.2f, 0.4f, 0.8f), gui.Get<Image>(Ui + "Window").color);
            var grid = gui.Get<GridLayoutGroup>(Ui + "Grid");
            Assert.Equal((new Vector2(200, 200), 3), (grid.cellSize, grid.constraintCount));
            var text = gui.Get<Text>(Ui + "Button/ButtonText");
            Assert.Equal(("Play", 36), (text.text, text.fontSize));
            Assert.Equal("Garage", gui.Get<Text>(Ui + "Title/Text").text);
            Assert.Equal(new Vector2(600, 96), gui.Get<RectTransform>(Ui + "Title").sizeDelta);
        }

        /// <summary>
        /// Reads the element's params, copies them into another instance and writes that back.
        /// </summary>
        private void CopyThroughSetParams<T>(string element) where T : Params<T>, new()
        {
            // Read from the scene object, copied with SetParams into a second instance, then
            // written back; a field SetParams skips would reach the object with the new instance's
            // value.
            var read = new T();
            read.SetParamsFromObject(gui.Find(Ui + element));
            var copy = new T();
            copy.SetParams(read);
            copy.SetParamsToObject(gui.Find(Ui + element));
        }

        [Fact]
        public void ParamsCopiedFromOtherParamsCarryTheirSpriteTypes()
        {
            // Every element is set to SpriteType.Icon, so a copy that lost the sprite type would
            // show up in the assertion.
            gui.Get<WindowStruct>(Ui + "Window").spriteType = gui.Get<ButtonStruct>(Ui + "Button").spriteType = SpriteType.Icon;
            gui.Get<BarStruct>(Ui + "Bar").spriteType = gui.Get<SliderStruct>(Ui + "Slider").spriteType = gui.Get<TitleStruct>(Ui + "Title").spriteType = SpriteType.Icon;
            CopyThroughSetParams<WindowParams>("Window");
            CopyThroughSetParams<ButtonParams>("Button");
            CopyThroughSetParams<BarParams>("Bar");
            CopyThroughSetParams<SliderParams>("Slider");
            CopyThroughSetParams<TitleParams>("Title");
            Assert.All(new[] { gui.Get<WindowStruct>(Ui + "Window").spriteType, gui.Get<ButtonStruct>(Ui + "Button").spriteType, gui.Get<BarStruct>(Ui + "Bar").spriteType,
                gui.Get<SliderStruct>(Ui + "Slider").spriteType, gui.Get<TitleStruct>(Ui + "Title").spriteType }, t => Assert.Equal(SpriteType.Icon, t));
        }

        [Fact]
        public void AnElementOfATypeTheTemplateLacksIsLeftAsItWas()
        {
            // Header has no template entry, so the Title keeps no sprite, empty text and 100x100,
            // unlike the restyled Garage title at 600x96.
            gui.Run("set Canvas/Ui/Title TitleStruct.type Header", InitSprites, InitScheme);
            Assert.Null(SpriteOf("Title"));
            Assert.Equal("", gui.Get<Text>(Ui + "Title/Text").text);
            Assert.Equal(new Vector2(100, 100), gui.Get<RectTransform>(Ui + "Title").sizeDelta);
        }

        [Fact]
        public void GuiCanvasGivesItsScalerThePresetOfItsType()
        {
            var scaler = gui.Get<CanvasScaler>("Canvas");
            // The canvas preset scales with screen size from 1920x1080, uses Expand and a match of
            // 1.
            Assert.Equal((CanvasScaler.ScaleMode.ScaleWithScreenSize, new Vector2(1920, 1080), CanvasScaler.ScreenMatchMode.Expand, 1f),
                (scaler.uiScaleMode, scaler.referenceResolution, scaler.screenMatchMode, scaler.matchWidthOrHeight));
        }

        [Fact]
        public void PresetsLoadFromPrefabAndRoundTripThroughJsonAndFiles()
        {
            var preset = new CanvasParams();
            // The Portrait prefab holds a 1080x1920 reference resolution and a match of 0.
            preset.LoadAndSetFromPrefab("Portrait");
            Assert.Equal((new Vector2(1080, 1920), 0f), (preset.canvas.referenceResolution, preset.canvas.matchWidthOrHeight));
            Assert.Equal(preset.canvas, CanvasParams.CreateFromJson(preset.ToJson()).canvas);
            // The saved file is named "json" + preset name + ".guicfg" under Manager.url; deleting
            // it first makes the Exists check prove SaveToFile wrote it.
            File.Delete(Manager.url + "jsonPortrait.guicfg");
            preset.SaveToFile("Portrait");
            Assert.True(File.Exists(Manager.url + "jsonPortrait.guicfg"));
            Assert.Equal(preset.canvas, CanvasParams.LoadFromFile("Portrait").canvas);
        }

        [Fact]
        public void BarStartsFullAndShowsItsRoundedValueAndFill()
        {
            var bar = gui.Get<BarStruct>(Ui + "Bar");
            // The bar starts at its max of 100.
            Assert.Equal(100, bar.val);
            // The text and fill update only after a frame runs; 33.6 is shown rounded as 34, and
            // the fill is 33.6 / 100 = 0.336.
            gui.Run("set Canvas/Ui/Bar BarStruct.val 33.6", "frame");
            Assert.Equal("34/100", bar.txt.text);
            Assert.Equal(0.336f, gui.Get<Image>(Ui + "Bar/Fill").fillAmount, 5);
        }

        [Fact]
        public void BarValueIsClampedToMinAndMax()
        {
            var bar = gui.Get<BarStruct>(Ui + "Bar");
            // 120 is clamped to the max of 100, giving a fill of 1.
            gui.Run("set Canvas/Ui/Bar BarStruct.val 120", "frame");
            Assert.Equal((100f, "100/100", 1f), (bar.val, bar.txt.text, gui.Get<Image>(Ui + "Bar/Fill").fillAmount));
            // With min 10, the value 4 is raised to 10; the fill of 0.1 is 10 / 100, so it is val
            // over max rather than measured from min (which would give 0).
            gui.Run("set Canvas/Ui/Bar BarStruct.min 10", "set Canvas/Ui/Bar BarStruct.val 4", "frame");
            Assert.Equal((10f, "10/100", 0.1f), (bar.val, bar.txt.text, gui.Get<Image>(Ui + "Bar/Fill").fillAmount));
        }
    }
}
