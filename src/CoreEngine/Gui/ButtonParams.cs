/*
 * Copies text, layout and sprite-type settings from a template button onto a live button, then
 * assigns sprites from a sprite scheme. Unlike bars, a button's text and icon are optional:
 * missing references are skipped, and a text object is created from a resource prefab when the
 * template carries text that the target lacks. ButtonStruct.Apply drives the flow by matching
 * template buttons on ButtonType.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace CoreEngine.Gui
{
    [System.Serializable]
    public class ButtonParams : Params<ButtonParams>
    {
        GuiStructText txt;
        GuiStructRect rectText;
        GuiStructRectImage rectImage;
        GuiStructRectImage rectImageIcon;

        SpriteType spriteType;
        SpriteType spriteTypeIcon;

        public override string GetPrefix()
        {
            return "Button";
        }

        public override void SetParams(ButtonParams p)
        {
            txt = p.txt;
            rectText = p.rectText;
            rectImage = p.rectImage;
            rectImageIcon = p.rectImageIcon;
            spriteType = p.spriteType;
            spriteTypeIcon = p.spriteTypeIcon;
        }

        public override void SetParamsFromObject(GameObject go)
        {
            SetParams(GetParamsFromObject(go));
        }

        public override void SetParamsToObject(GameObject go)
        {
            ButtonStruct button = go.GetComponent<ButtonStruct>();
            button.UpdateLinks();

            // Runs only when the target has no Text and the template's text is non-null. It
            // instantiates the Elements/GuiText resource under the button, names it ButtonText and
            // links it.
            if (button.txt == null && txt.text != null)
            {
                GameObject goText = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Elements/GuiText"));
                goText.transform.parent = button.gameObject.transform;
                goText.name = "ButtonText";
                button.txt = goText.GetComponent<Text>();
                Debug.Log("added text");
            }

            // The second refresh picks up the new text's RectTransform; without it, rectText would
            // stay unset for a newly added label.
            button.UpdateLinks();

            GuiStructFuncs.SetTextToText(this.txt, button.txt);
            GuiStructFuncs.SetRectToRect(this.rectText, button.rectText);
            GuiStructFuncs.SetTo(this.rectImage, button.rectImage);
            GuiStructFuncs.SetTo(this.rectImageIcon, button.rectImageIcon);
            button.spriteType = this.spriteType;
            button.spriteTypeIcon = this.spriteTypeIcon;
        }

        /// <summary>
        /// Reads a template button into a new instance through ref fields; the snapshot also
        /// records both sprite types.
        /// </summary>
        private ButtonParams GetParamsFromObject(GameObject go)
        {
            ButtonParams p = new ButtonParams();
            ButtonStruct button = go.GetComponent<ButtonStruct>();
            button.UpdateLinks();

            GuiStructFuncs.SetTextFromText(button.txt, ref p.txt);
            GuiStructFuncs.SetRectFromRect(button.rectText, ref p.rectText);
            GuiStructFuncs.SetFrom(button.rectImage, ref p.rectImage);
            GuiStructFuncs.SetFrom(button.rectImageIcon, ref p.rectImageIcon);

            p.spriteType = button.spriteType;
            p.spriteTypeIcon = button.spriteTypeIcon;
            return p;
        }
    }

    /// <summary>
    /// Runtime button component. txt and icon may be left empty, and UpdateLinks then leaves the
    /// matching rect and image references as they were.
    /// </summary>
    public class ButtonStruct : MonoBehaviour
    {
        public ButtonType type;
        public Text txt;
        public GameObject icon;
        [HideInInspector]
        public RectTransform rectText;

        public SpriteType spriteType;
        public SpriteType spriteTypeIcon;

        public RectTransformImage rectImage = new RectTransformImage();
        public RectTransformImage rectImageIcon = new RectTransformImage();

        public void UpdateLinks()
        {
            //UI
            this.rectImage.rect = gameObject.GetComponent<RectTransform>();
            this.rectImage.img = gameObject.GetComponent<Image>();

            if (txt != null)
            {
                this.rectText = txt.GetComponent<RectTransform>();
            }

            if(icon != null)
            {
                this.rectImageIcon.rect = icon.GetComponent<RectTransform>();
                this.rectImageIcon.img = icon.GetComponent<Image>();
            }
        }

        public void Apply(UiTemplates_0 template, SpritesScheme spritesScheme)
        {
            if (gameObject != null)
            {
                ApplyParamsToObjectFromWindowScheme(gameObject, type, template, spritesScheme);
            }
        }

        /// <summary>
        /// Name-based variant: loads params through the base LoadAndSetFromPrefab, then writes them
        /// to o.
        /// </summary>
        private void ApplyParamsToObject(GameObject o, string s)
        {
            ButtonParams p = new ButtonParams();
            p.LoadAndSetFromPrefab(s);
            p.SetParamsToObject(o);
        }

        private void ApplyParamsToObjectFromWindowScheme(GameObject o, ButtonType type, UiTemplates_0 template, SpritesScheme spritesScheme)
        {
            // Each matching template is applied in order, so the last match decides; no match
            // leaves the button untouched.
            foreach (var b in template.buttons)
            {
                if (b.type == type)
                {
                    ButtonParams p = new ButtonParams();
                    p.SetParamsFromObject(b.gameObject);
                    p.SetParamsToObject(o);
                    SetSprites(o, type, template, spritesScheme);
                }
            }
        }

        /// <summary>
        /// Uses this button's sprite types, which SetParamsToObject has just overwritten with the
        /// template's. The icon sprite is set only when an icon Image was linked, while the main
        /// Image must exist.
        /// </summary>
        private void SetSprites(GameObject o, ButtonType type, UiTemplates_0 template, SpritesScheme spritesScheme)
        {
            ButtonStruct b = o.GetComponent<ButtonStruct>();
            b.UpdateLinks();

            b.rectImage.img.sprite = spritesScheme.GetSpriteByType(spriteType);
            if (b.rectImageIcon.img)
            {
                b.rectImageIcon.img.sprite = spritesScheme.GetSpriteByType(spriteTypeIcon);
            }
        }
    }
}
