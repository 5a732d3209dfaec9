/*
 * Holds references to a UI slider's parts (text, background, fill, icon, icon back, handle) and a
 * sprite type for each part. Apply goes through the template's sliders and, for each one whose
 * type matches, copies its layout onto this GameObject through SliderParams. It then sets every
 * part's sprite from the sprites scheme. UpdateLinks fills the rect and image references from the
 * child objects and must run before they are read.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CoreEngine.Gui
{
    /// <summary>
    /// Структура слайдера
    /// </summary>
    public class SliderStruct : MonoBehaviour
    {

        /// <summary>
        /// Chooses which template sliders ApplyParamsToObjectFromWindowScheme copies from.
        /// </summary>
        public SliderType type;
        public Slider slider;
        public Text txt;
        public GameObject background;
        public GameObject fill;
        public GameObject icon;
        public GameObject iconBack;

        /// <summary>
        /// Filled by UpdateLinks from txt, so it is kept out of the inspector.
        /// </summary>
        [HideInInspector]
        public RectTransform rectText;

        /// <summary>
        /// Created when the field is initialized, so UpdateLinks can assign .rect and .img without
        /// checking for null first.
        /// </summary>
        public RectTransformImage rectImage = new RectTransformImage();
        public RectTransformImage rectImageBack = new RectTransformImage();
        public RectTransformImage rectImageIcon = new RectTransformImage();
        public RectTransformImage rectImageIconBack = new RectTransformImage();
        public RectTransformImage rectImageFill = new RectTransformImage();
        public RectTransformImage rectImageHandle = new RectTransformImage();
        [HideInInspector]
        public RectTransform rectFill;

        public SpriteType spriteType;
        public SpriteType spriteTypeBack;
        public SpriteType spriteTypeIcon;
        public SpriteType spriteTypeIconBack;
        public SpriteType spriteTypeFill;
        public SpriteType spriteTypeHandle;

        /// <summary>
        /// Needs txt, background, icon, iconBack and slider to be assigned, with the slider's
        /// fillRect and handleRect set; any missing one throws a NullReferenceException.
        /// </summary>
        public void UpdateLinks()
        {
            rectImage.rect = GetComponent<RectTransform>();
            rectImage.img = GetComponent<Image>();

            rectText = txt.GetComponent<RectTransform>();

            rectImageBack.rect = background.GetComponent<RectTransform>();
            rectImageBack.img = background.GetComponent<Image>();

            rectImageIcon.rect = icon.GetComponent<RectTransform>();
            rectImageIcon.img = icon.GetComponent<Image>();

            rectImageIconBack.rect = iconBack.GetComponent<RectTransform>();
            rectImageIconBack.img = iconBack.GetComponent<Image>();

            rectImageFill.rect = slider.fillRect.GetComponent<RectTransform>();
            rectImageFill.img = slider.fillRect.GetComponent<Image>();

            rectImageHandle.rect = slider.handleRect.GetComponent<RectTransform>();
            rectImageHandle.img = slider.handleRect.GetComponent<Image>();

            // The fill's parent RectTransform, the area the fill rect sits in, is kept apart from
            // the fill image itself.
            rectFill = slider.fillRect.parent.GetComponent<RectTransform>();
        }
        //-------------------------------------------------------------------              
        public void Apply(UiTemplates_0 template, SpritesScheme spritesScheme)
        {
            if (this.gameObject != null)
            {
                ApplyParamsToObjectFromWindowScheme(this.gameObject, this.type, template, spritesScheme);
            }
        }
        //-------------------------------------------------------------------              
        void ApplyParamsToObject(GameObject o, string s)
        {
            SliderParams p = new SliderParams();
            p.LoadAndSetFromPrefab(s);
            p.SetParamsToObject(o);
        }
        //-------------------------------------------------------------------              
        void ApplyParamsToObjectFromWindowScheme(GameObject o, SliderType type, UiTemplates_0 template, SpritesScheme spritesScheme)
        {
            // Every match is applied in list order, so with duplicate types the last one wins; if
            // no type matches, o stays unchanged.
            foreach (SliderStruct bs in template.sliders)
            {
                if (bs.type == type)
                {
                    SliderParams p = new SliderParams();
                    // Writing the template's params onto o also stores its sprite types on this
                    // SliderStruct, and SetSprites below relies on that.
                    p.SetParamsFromObject(bs.gameObject);
                    p.SetParamsToObject(o);
                    // Must come after SetParamsToObject, which sets this object's sprite types.
                    SetSprites(o, type, template, spritesScheme);
                }
            }
        }

        void SetSprites(GameObject o, SliderType type, UiTemplates_0 template, SpritesScheme spritesScheme)
        {
            // Sprite types are read from this component, but sprites are written to o's
            // SliderStruct; through Apply, o is this.gameObject, so both are the same component.
            SliderStruct ts = o.GetComponent<SliderStruct>();

            // Each part's Image receives the sprite that the scheme returns for that part's sprite
            // type.
            ts.rectImage.img.sprite = spritesScheme.GetSpriteByType(this.spriteType);
            ts.rectImageBack.img.sprite = spritesScheme.GetSpriteByType(this.spriteTypeBack);
            ts.rectImageIcon.img.sprite = spritesScheme.GetSpriteByType(this.spriteTypeIcon);
            ts.rectImageIconBack.img.sprite = spritesScheme.GetSpriteByType(this.spriteTypeIconBack);
            ts.rectImageFill.img.sprite = spritesScheme.GetSpriteByType(this.spriteTypeFill);
            ts.rectImageHandle.img.sprite = spritesScheme.GetSpriteByType(this.spriteTypeHandle);
        }
    }
}
