/*
 * Component on a title object that keeps references to its Text, the text's RectTransform, and its
 * own RectTransform and Image. Apply finds the template's titles with the same TitleType, copies
 * each match's settings onto this object through TitleParams, and then sets the image sprite from
 * the sprites scheme. UpdateLinks must run before those references are used, and txt must already
 * be assigned because the text rect is taken from it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CoreEngine.Gui
{
    public class TitleStruct : MonoBehaviour
    {
        #region Fields

        public TitleType type;
        public Text txt;

        public SpriteType spriteType;

        [HideInInspector] public RectTransform rectText;
        public RectTransformImage rectImage = new RectTransformImage();

        #endregion

        #region Methods

        public void UpdateLinks()
        {
            rectImage.rect = gameObject.GetComponent<RectTransform>();
            rectImage.img = gameObject.GetComponent<Image>();
            rectText = txt.GetComponent<RectTransform>();
        }

        public void Apply(UiTemplates_0 template, SpritesScheme spritesScheme)
        {
            if (this.gameObject != null)
                ApplyParamsToObjectFromWindowScheme(
                    this.gameObject, this.type, template, spritesScheme);
        }

        /// <summary>
        /// Applies settings read from the Resources prefab named by s, rather than from a template.
        /// </summary>
        private void ApplyParamsToObject(GameObject o, string s)
        {
            var p = new TitleParams();
            p.LoadAndSetFromPrefab(s);
            p.SetParamsToObject(o);
        }

        private void ApplyParamsToObjectFromWindowScheme(GameObject o, TitleType type,
            UiTemplates_0 template, SpritesScheme spritesScheme )
        {
            // Each matching entry is applied in turn, so with several matches the last one wins;
            // with no match the object is left as it is.
            foreach (var e in template.titles)
            {
                if (e.type == type)
                {
                    var p = new TitleParams();
                    p.SetParamsFromObject(e.gameObject);
                    p.SetParamsToObject(o);
                    SetSprites(o, type,template,spritesScheme);
                }
            }
        }

        private void SetSprites(GameObject o, TitleType type,
            UiTemplates_0 template, SpritesScheme spritesScheme)
        {
            var goComp = o.GetComponent<TitleStruct>();
            goComp.UpdateLinks();
            // When called from Apply with a single TitleStruct on the object, o is this object, so
            // spriteType is the value SetParamsToObject just copied from the template entry; the
            // object needs an Image or this line throws.
            goComp.rectImage.img.sprite = spritesScheme.GetSpriteByType(this.spriteType);
        }
        #endregion
    }
}
