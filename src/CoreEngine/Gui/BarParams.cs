/*
 * Copies the layout, text and sprite-type settings of a bar template onto a live bar, and keeps
 * the bar's text and fill in step with its value. BarParams takes a snapshot of one BarStruct via
 * GetParamsFromObject and writes it to another via SetParamsToObject; both resolve component
 * references through UpdateLinks first. BarStruct.Apply drives this: it finds template bars with
 * the same BarType, copies their params onto itself, then assigns sprites from the sprite scheme.
 * Each frame the bar clamps its value, shows it as text and scales the fill image.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace CoreEngine.Gui
{ 
    [System.Serializable]
    public class BarParams : Params<BarParams>
    {
        GuiStructText txt;
        GuiStructRect rectText;
        GuiStructRectImage rectImage;
        GuiStructRectImage rectImageBack;
        GuiStructRectImage rectImageIcon;
        GuiStructRectImage rectImageIconBack;
        GuiStructRectImage rectImageFill;

        SpriteType spriteType;
        SpriteType spriteTypeBack;
        SpriteType spriteTypeIcon;
        SpriteType spriteTypeIconBack;
        SpriteType spriteTypeFill;

        /// <summary>
        /// Returns the prefix this Params subtype reports to its base class.
        /// </summary>
        public override string GetPrefix()
        {
            return "Bar";
        }

        /// <summary>
        /// Field-by-field copy from another instance: all seven layout fields and all five sprite
        /// types are taken, and nothing is merged.
        /// </summary>
        public override void SetParams(BarParams p)
        {
            txt = p.txt;
            rectText = p.rectText;
            rectImage = p.rectImage;
            rectImageBack = p.rectImageBack;
            rectImageIcon = p.rectImageIcon;
            rectImageIconBack = p.rectImageIconBack;
            rectImageFill = p.rectImageFill;

            spriteType = p.spriteType;
            spriteTypeBack = p.spriteTypeBack;
            spriteTypeIcon = p.spriteTypeIcon;
            spriteTypeIconBack = p.spriteTypeIconBack;
            spriteTypeFill = p.spriteTypeFill;
        }

        public override void SetParamsFromObject(GameObject go)
        {
            SetParams(GetParamsFromObject(go));
        }

        /// <summary>
        /// Requires a BarStruct on go; UpdateLinks runs first so that the rect and image references
        /// written to below belong to go's current children.
        /// </summary>
        public override void SetParamsToObject(GameObject go)
        {
            BarStruct bar = go.GetComponent<BarStruct>();
            bar.UpdateLinks();

            GuiStructFuncs.SetTextToText(this.txt, bar.txt);
            GuiStructFuncs.SetRectToRect(this.rectText, bar.rectText);
            GuiStructFuncs.SetTo(this.rectImage, bar.rectImage);
            GuiStructFuncs.SetTo(this.rectImageBack, bar.rectImageBack);
            GuiStructFuncs.SetTo(this.rectImageIcon, bar.rectImageIcon);
            GuiStructFuncs.SetTo(this.rectImageIconBack, bar.rectImageIconBack);
            GuiStructFuncs.SetTo(this.rectImageFill, bar.rectImageFill);

            bar.spriteType = this.spriteType;
            bar.spriteTypeBack = this.spriteTypeBack;
            bar.spriteTypeIcon = this.spriteTypeIcon;
            bar.spriteTypeIconBack = this.spriteTypeIconBack;
            bar.spriteTypeFill = this.spriteTypeFill;
        }

        /// <summary>
        /// Builds a new snapshot from go's BarStruct, filling the new instance's private fields
        /// through ref arguments.
        /// </summary>
        private BarParams GetParamsFromObject(GameObject go)
        {
            BarParams p = new BarParams();
            BarStruct bar = go.GetComponent<BarStruct>();
            bar.UpdateLinks();

            GuiStructFuncs.SetTextFromText(bar.txt, ref p.txt);
            GuiStructFuncs.SetRectFromRect(bar.rectText, ref p.rectText);
            GuiStructFuncs.SetFrom(bar.rectImage, ref p.rectImage);
            GuiStructFuncs.SetFrom(bar.rectImageBack, ref p.rectImageBack);
            GuiStructFuncs.SetFrom(bar.rectImageIcon, ref p.rectImageIcon);
            GuiStructFuncs.SetFrom(bar.rectImageIconBack, ref p.rectImageIconBack);
            GuiStructFuncs.SetFrom(bar.rectImageFill, ref p.rectImageFill);

            p.spriteType = bar.spriteType;
            p.spriteTypeBack = bar.spriteTypeBack;
            p.spriteTypeIcon = bar.spriteTypeIcon;
            p.spriteTypeIconBack = bar.spriteTypeIconBack;
            p.spriteTypeFill = bar.spriteTypeFill;
            return p;
        }
    }

    /// <summary>
    /// Runtime bar component. Its background, fill, icon, iconBack and txt references must all be
    /// assigned, because UpdateLinks reads each of them without a null check.
    /// </summary>
    public class BarStruct : MonoBehaviour
    {
        public BarType type;

        [Header("Ссылки на компоненты")]
        public Text txt;
        public GameObject background;
        public GameObject fill;
        public GameObject icon;
        public GameObject iconBack;
        [HideInInspector]
        public RectTransform rectText;

        [Header("Параметры бара")]
        public float val;
        public float min;
        public float max = 100;

        [Header("Настройки спрайтов")]
        public SpriteType spriteType;
        public SpriteType spriteTypeBack;
        public SpriteType spriteTypeIcon;
        public SpriteType spriteTypeIconBack;
        public SpriteType spriteTypeFill;

        public RectTransformImage rectImage = new RectTransformImage();
        public RectTransformImage rectImageIcon = new RectTransformImage();
        public RectTransformImage rectImageIconBack = new RectTransformImage();
        public RectTransformImage rectImageBack = new RectTransformImage();
        public RectTransformImage rectImageFill = new RectTransformImage();

        private void Awake()
        {
            // Bars start full, with their links set so that the fill follows val.
            val = max;
            UpdateLinks();
        }

        /// <summary>
        /// Refreshes the RectTransform and Image pairs for the bar itself and its four image
        /// children, plus the text rect. The Params classes call it before every read or write.
        /// </summary>
        public void UpdateLinks()
        {
            //UI
            this.rectImage.rect = gameObject.GetComponent<RectTransform>();
            this.rectImage.img = gameObject.GetComponent<Image>();

            this.rectText = txt.GetComponent<RectTransform>();

            this.rectImageIcon.rect = icon.GetComponent<RectTransform>();
            this.rectImageIcon.img = icon.GetComponent<Image>();

            this.rectImageIconBack.rect = iconBack.GetComponent<RectTransform>();
            this.rectImageIconBack.img = iconBack.GetComponent<Image>();

            this.rectImageBack.rect = background.GetComponent<RectTransform>();
            this.rectImageBack.img = background.GetComponent<Image>();

            this.rectImageFill.rect = fill.GetComponent<RectTransform>();
            this.rectImageFill.img = fill.GetComponent<Image>();
        }

        //Обновление в зависимости от действия игрока
        void Update()
        {
            UpdateText();
            UpdateFill();
        }

        private void UpdateText()
        {
            // Clamping writes back into val, so a value set outside [min, max] is corrected every
            // frame; e.g. val 150 with max 100 becomes 100 and shows "100/100", while val 42.6
            // shows "43/100".
            val = Mathf.Clamp(val, min, max);
            txt.text = Mathf.Round(val).ToString() + "/" + Mathf.Round(max).ToString();
        }

        private void UpdateFill()
        {
            if (rectImageFill.img != null)
            {
                // The fill is a fraction of max, not of the min..max span; e.g. val 25 with max
                // 100 gives 0.25, and with min 20 the result is still 0.25.
                rectImageFill.img.fillAmount = val / max;
            }
        }

        /// <summary>
        /// Checks gameObject, then restyles this bar from the template bars whose type matches its
        /// own.
        /// </summary>
        public void Apply(UiTemplates_0 template, SpritesScheme spritesScheme)
        {
            if (gameObject != null)
            {
                ApplyParamsToObjectFromWindowScheme(gameObject, type, template, spritesScheme);
            }
        }

        /// <summary>
        /// Name-based variant: loads params through the base LoadAndSetFromPrefab instead of
        /// reading a template bar, then writes them to o.
        /// </summary>
        private void ApplyParamsToObject(GameObject o, string s)
        {
            BarParams p = new BarParams();
            p.LoadAndSetFromPrefab(s);
            p.SetParamsToObject(o);
        }

        private void ApplyParamsToObjectFromWindowScheme(GameObject o, BarType type, UiTemplates_0 template, SpritesScheme spritesScheme)
        {
            // Every matching template is applied in turn, so with several matches the last one
            // wins; with none, the bar is left unchanged.
            foreach (var b in template.bars)
            {
                if (b.type == type)
                {
                    BarParams p = new BarParams();
                    p.SetParamsFromObject(b.gameObject);
                    p.SetParamsToObject(o);
                    SetSprites(o, type, template, spritesScheme);
                }
            }
        }

        /// <summary>
        /// After SetParamsToObject, this bar's sprite-type fields hold the template's values, so
        /// the sprites looked up here follow the template. When reached from Apply, o is this bar's
        /// own GameObject.
        /// </summary>
        private void SetSprites(GameObject o, BarType type, UiTemplates_0 template, SpritesScheme spritesScheme)
        {
            BarStruct b = o.GetComponent<BarStruct>();
            b.UpdateLinks();

            b.rectImage.img.sprite = spritesScheme.GetSpriteByType(spriteType);
            b.rectImageBack.img.sprite = spritesScheme.GetSpriteByType(spriteTypeBack);
            b.rectImageIcon.img.sprite = spritesScheme.GetSpriteByType(spriteTypeIcon);
            b.rectImageIconBack.img.sprite = spritesScheme.GetSpriteByType(spriteTypeIconBack);
            b.rectImageFill.img.sprite = spritesScheme.GetSpriteByType(spriteTypeFill);
        }
    }
}
