/*
 * Component on a window object that keeps references to its own RectTransform and Image and
 * applies template settings by WindowType. Apply copies the settings of each template.windows
 * entry with a matching type onto this object through WindowParams, then replaces the image sprite
 * with the one the sprites scheme returns for spriteType. UpdateLinks refreshes the references
 * before each read or write.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CoreEngine.Gui
{
    public class WindowStruct : MonoBehaviour
    {
        #region Fields

        public WindowType type;
        public SpriteType spriteType;

        public RectTransformImage rectImage = new RectTransformImage();

        #endregion

        #region Methods

        public void UpdateLinks()
        {
            rectImage.rect = gameObject.GetComponent<RectTransform>();
            rectImage.img = gameObject.GetComponent<Image>();
        }

        public void Apply(UiTemplates_0 template, SpritesScheme spritesScheme)
        {
            if (this.gameObject != null)
                ApplyParamsToObjectFromWindowScheme(
                    this.gameObject, this.type,template,spritesScheme);
        }

        private void ApplyParamsToObject(GameObject o, string s)
        {
            var p = new WindowParams();
            p.LoadAndSetFromPrefab(s);
            p.SetParamsToObject(o);
        }

        private void ApplyParamsToObjectFromWindowScheme(GameObject o, WindowType type,
            UiTemplates_0 template, SpritesScheme spritesScheme)
        {
            // With several matching entries each is applied in order and the last wins; with no
            // match nothing changes, including the sprite.
            foreach (var e in template.windows)
            {
                if (e.type == type)
                {
                    var p = new WindowParams();
                    p.SetParamsFromObject(e.gameObject);
                    p.SetParamsToObject(o);
                    SetSprites(o, type, template, spritesScheme);
                }
            }
        }

        private void SetSprites(GameObject o, WindowType type,
            UiTemplates_0 template, SpritesScheme spritesScheme)
        {
            var goComp = o.GetComponent<WindowStruct>();
            goComp.UpdateLinks();
            // rectImage.img must not be null here, so the object needs an Image component.
            goComp.rectImage.img.sprite = spritesScheme.GetSpriteByType(this.spriteType);
        }
        #endregion
    }
}
