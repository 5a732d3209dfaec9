/*
 * Restyles the GUI elements under this object to match a template of the chosen type. The
 * InitScheme inspector button finds the matching template in the GuiTemplates prefab, collects
 * this object's button, bar, slider, title, window and grid components, and has each apply itself
 * with the loaded template and the sprite scheme. The element arrays and loadedTemplate must be
 * set before ApplyScheme runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CoreEngine.Gui
{
    public class UiTemplates_0 : MonoBehaviour
    {
        public GuiTemplateType type = GuiTemplateType.Main1;
        public SpritesScheme spritesScheme;

        /// <summary>
        /// Filled by UpdateElements; null until it runs, and a foreach over a null array in
        /// ApplyScheme throws.
        /// </summary>
        [HideInInspector] public ButtonStruct[] buttons;
        [HideInInspector] public BarStruct[] bars;
        [HideInInspector] public SliderStruct[] sliders;
        [HideInInspector] public TitleStruct[] titles;
        [HideInInspector] public WindowStruct[] windows;
        [HideInInspector] public GridStruct[] grids;

        /// <summary>
        /// Template from the prefab that ApplyScheme passes to every element; set only by
        /// InitScheme.
        /// </summary>
        private UiTemplates_0 loadedTemplate;

        #region EDITOR

        /// <summary>
        /// Includes components on this object itself but, with the default argument, skips inactive
        /// children.
        /// </summary>
        public void UpdateElements()
        {
            buttons = GetComponentsInChildren<ButtonStruct>();
            bars = GetComponentsInChildren<BarStruct>();
            sliders = GetComponentsInChildren<SliderStruct>();
            titles = GetComponentsInChildren<TitleStruct>();
            windows = GetComponentsInChildren<WindowStruct>();
            grids = GetComponentsInChildren<GridStruct>();
        }

        #endregion
        
        [Sirenix.OdinInspector.Button("InitScheme", Sirenix.OdinInspector.ButtonSizes.Medium)]
        [Sirenix.OdinInspector.GUIColor(1f, 0.7f, 0f, 1f)]
        private void InitScheme()
        {
            loadedTemplate = LoadTemplateFromPrefab(type);
            UpdateElements();
            ApplyScheme();
            Debug.Log("InitScheme - <b>" + loadedTemplate.name + "</b>");
        }

        public void ApplyScheme()
        {
            // Windows and grids are applied before buttons, bars, sliders and titles.
            foreach (var w in windows)
            {
                w.Apply(loadedTemplate, spritesScheme);
            }

            foreach (var g in grids)
            {
                g.Apply(loadedTemplate, spritesScheme);
            }

            foreach (var b in buttons)
            {
                b.Apply(loadedTemplate, spritesScheme);
            }

            foreach (var bar in bars)
            {
                bar.Apply(loadedTemplate, spritesScheme);
            }

            foreach (var slider in sliders)
            {
                slider.Apply(loadedTemplate, spritesScheme);
            }

            foreach (var title in titles)
            {
                title.Apply(loadedTemplate, spritesScheme);
            }
        }

        private UiTemplates_0 LoadTemplateFromPrefab(GuiTemplateType templateType)
        {
            var resourcesPath = "GuiTemplates";
            // Loads the prefab named GuiTemplates from a Resources folder; its BaseTemplates
            // component supplies the candidates.
            var go = (GameObject) Resources.Load(resourcesPath);
            var config = go.GetComponent<BaseTemplates>();
            var t = GetTemplateByType(config.list, templateType);
            // The template's own arrays are refreshed too, so its elements are ready for each
            // Apply call.
            t.UpdateElements();
            return t;
        }

        /// <summary>
        /// Returns the first entry of the given type, or null if none matches.
        /// </summary>
        private UiTemplates_0 GetTemplateByType(List<UiTemplates_0> list, GuiTemplateType type)
        {
            foreach (var te in list)
            {
                if (te.type == type)
                {
                    return te;
                }
            }

            return null;
        }
    }
}
