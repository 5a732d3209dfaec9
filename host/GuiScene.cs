/*
 * Builds scene 3. The live canvas holds a GuiCanvas and a Ui object with bare elements and the
 * "Blue" sprite scheme. Sprite art is registered under "GUI/Blue/<path>/<name>" from the creator's
 * data. The template objects are collected into a BaseTemplates registered as "GuiTemplates",
 * along with a GuiText prefab. The two canvas presets are registered as
 * "Canvas/CanvasParams<type>". The runtime components find these by resource key, so a name
 * changed here must match its key.
 */
using CoreEngine.Gui;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    internal static partial class Scenes
    {
        /// <summary>
        /// Scene 3: a canvas with its preset, one element of each kind under a UiTemplates_0 with its
        /// sprite scheme, the sprites data creator, and the templates, text, canvas presets and sprites
        /// that they load.
        /// </summary>
        private static void Gui()
        {
            var canvas = Make("Canvas", ui: true);
            canvas.AddComponent<CanvasScaler>();
            // Landscape names the preset registered at the end of this builder under
            // "Canvas/CanvasParamsLandscape".
            canvas.AddComponent<GuiCanvas>().canvasType = CanvasType.Landscape;
            var ui = Make("Ui", canvas, ui: true).AddComponent<UiTemplates_0>();
            ui.spritesScheme = ui.gameObject.AddComponent<SpritesScheme>();
            // "Blue" matches the folder in the sprite resource keys added below.
            ui.spritesScheme.schemeName = "Blue";
            GuiElements(ui.gameObject, false);

            var creator = Make("SpriteDataCreator").AddComponent<SpriteDataCreator>();
            // There is one entry for each of the seven SpriteType members, named alike, because
            // sprites are looked up by those member names. Back and Fill share the Bars folder.
            creator.spritesData = new[]
            {
                SpriteInfo("Window", "Windows", 256, 256, 40, 40),
                SpriteInfo("Button", "Buttons", 128, 128, 24, 24),
                SpriteInfo("Icon", "Icons", 128, 128, 0, 0),
                SpriteInfo("Back", "Bars", 256, 32, 8, 8),
                SpriteInfo("Fill", "Bars", 256, 32, 8, 8),
                SpriteInfo("Handle", "Sliders", 64, 64, 0, 0),
                SpriteInfo("Title", "Titles", 512, 96, 48, 0)
            };
            foreach (var d in creator.spritesData)
            {
                // The slice is applied to both sides: x becomes the left and right border, and y
                // becomes the bottom and top. Window (40, 40) gives (40, 40, 40, 40), and Title
                // (48, 0) gives (48, 0, 48, 0), which stretches only across the middle. The key
                // for Window is "GUI/Blue/Windows/Window".
                var border = new Vector4(d.slice.x, d.slice.y, d.slice.x, d.slice.y);
                Resources.Add("GUI/Blue/" + d.spritePath + "/" + d.spriteName, Blank(d.spriteName, (int) d.spriteSize.x, (int) d.spriteSize.y, border));
            }

            // Only Main1 gets the styled elements. Main2 and Main1Spare have none, and the spare
            // keeps the default type, the first member Main1. Two entries therefore share Main1,
            // and in list order the styled one comes before the spare.
            var main = Make("Main1", ui: true).AddComponent<UiTemplates_0>();
            GuiElements(main.gameObject, true);
            var other = Make("Main2", ui: true).AddComponent<UiTemplates_0>();
            other.type = GuiTemplateType.Main2;
            var spare = Make("Main1Spare", ui: true).AddComponent<UiTemplates_0>();
            var templates = Make("GuiTemplates").AddComponent<BaseTemplates>();
            templates.list.AddRange(new[] { other, main, spare });
            templates.list.ForEach(t => Engine.Asset(t.gameObject));
            Resources.Add("GuiTemplates", templates.gameObject);
            // The GuiText resource is a UI object with a Text component, registered as its
            // GameObject.
            Resources.Add("Elements/GuiText", Make("GuiText", ui: true).AddComponent<Text>().gameObject);

            // Makes one preset per canvas type under the names CanvasParamsPortrait and
            // CanvasParamsLandscape. Portrait uses 1080×1920 and matches on width (0). Landscape
            // uses 1920×1080 in Expand mode, where the match value of 1 is not used by the scaler.
            foreach (var type in new[] { CanvasType.Portrait, CanvasType.Landscape })
            {
                var preset = Make("CanvasParams" + type).AddComponent<CanvasParamsConfig>();
                bool portrait = type == CanvasType.Portrait;
                preset.parameters.canvas.referenceResolution = portrait ? new Vector2(1080, 1920) : new Vector2(1920, 1080);
                preset.parameters.canvas.screenMatchMode = portrait ? CanvasScaler.ScreenMatchMode.MatchWidthOrHeight : CanvasScaler.ScreenMatchMode.Expand;
                preset.parameters.canvas.matchWidthOrHeight = portrait ? 0 : 1;
                Resources.Add("Canvas/CanvasParams" + type, preset.gameObject);
            }
        }

        private static SpriteData SpriteInfo(string name, string path, int width, int height, int sliceX, int sliceY)
        {
            return new SpriteData { spriteName = name, spritePath = path, spriteSize = new Vector2(width, height), slice = new Vector2(sliceX, sliceY) };
        }

        /// <summary>
        /// A window, grid, button without text, bar, slider and title under parent; a template's carry
        /// other sizes, colours, texts, grid layout and sprite types, and its button a text.
        /// </summary>
        private static void GuiElements(GameObject parent, bool template)
        {
            // The same hierarchy is made for the live Ui and for the template, so their elements
            // line up by name under each parent.
            var window = GuiPanel("Window", parent).AddComponent<WindowStruct>();
            var grid = Make("Grid", parent, ui: true).AddComponent<GridStruct>();
            var layout = grid.gameObject.AddComponent<GridLayoutGroup>();
            var button = GuiPanel("Button", parent).AddComponent<ButtonStruct>();
            var bar = GuiPanel("Bar", parent).AddComponent<BarStruct>();
            bar.txt = GuiLabel("Text", bar.gameObject);
            bar.background = GuiPanel("Background", bar.gameObject);
            bar.fill = GuiPanel("Fill", bar.gameObject);
            bar.icon = GuiPanel("Icon", bar.gameObject);
            bar.iconBack = GuiPanel("IconBack", bar.gameObject);
            var slider = GuiPanel("Slider", parent).AddComponent<SliderStruct>();
            slider.slider = slider.gameObject.AddComponent<Slider>();
            slider.txt = GuiLabel("Text", slider.gameObject);
            slider.background = GuiPanel("Background", slider.gameObject);
            slider.fill = GuiPanel("Fill", Make("FillArea", slider.gameObject, ui: true));
            // Both casts rely on Make with ui: true having given these objects a RectTransform.
            // Fill sits under FillArea and Handle under HandleArea.
            slider.slider.fillRect = (RectTransform) slider.fill.transform;
            slider.slider.handleRect = (RectTransform) GuiPanel("Handle", Make("HandleArea", slider.gameObject, ui: true)).transform;
            slider.icon = GuiPanel("Icon", slider.gameObject);
            slider.iconBack = GuiPanel("IconBack", slider.gameObject);
            var title = GuiPanel("Title", parent).AddComponent<TitleStruct>();
            title.txt = GuiLabel("Text", title.gameObject);
            // A live element keeps its default sizes, colours and sprite types, and its button has
            // no Text child.
            if (!template) return;

            ((RectTransform) window.transform).sizeDelta = new Vector2(800, 600);
            window.GetComponent<Image>().color = new Color(0.2f, 0.4f, 0.8f);
            layout.cellSize = new Vector2(200, 200);
            layout.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
            layout.constraintCount = 3;
            button.txt = GuiLabel("Text", button.gameObject);
            button.txt.text = "Play";
            button.txt.fontSize = 36;
            button.spriteType = SpriteType.Button;
            // Bars and sliders use the Back sprite both for themselves and for their background.
            bar.spriteType = bar.spriteTypeBack = SpriteType.Back;
            bar.spriteTypeFill = SpriteType.Fill;
            bar.spriteTypeIcon = SpriteType.Icon;
            slider.spriteType = slider.spriteTypeBack = SpriteType.Back;
            slider.spriteTypeFill = SpriteType.Fill;
            slider.spriteTypeHandle = SpriteType.Handle;
            slider.spriteTypeIcon = SpriteType.Icon;
            ((RectTransform) title.transform).sizeDelta = new Vector2(600, 96);
            title.txt.text = "Garage";
            title.spriteType = SpriteType.Title;
        }

        private static Text GuiLabel(string name, GameObject parent)
        {
            return Make(name, parent, ui: true).AddComponent<Text>();
        }
    }
}
