/*
 * Holds a title's text settings, text rect, background rect and image, and sprite type, and moves
 * them between TitleStruct components. Reading goes through GetParamsFromObject into a fresh
 * instance, which SetParams then copies over. Writing refreshes the target's component links
 * first, then applies each struct through GuiStructFuncs.
 */
using UnityEngine;

namespace CoreEngine.Gui
{
    [System.Serializable]
    public class TitleParams : Params<TitleParams>
    {
        #region Fields

        private GuiStructText txt;
        private GuiStructRect rectText;
        private GuiStructRectImage rectImage;

        private SpriteType spriteType;

        #endregion


        #region Constructors 
        public TitleParams()
        {

        }
        #endregion

        #region Methods

        public override string GetPrefix()
        {
            return "Title";
        }


        /// <summary>
        /// The Gui structs are value types, so this instance gets its own copies and later changes
        /// to p do not reach it.
        /// </summary>
        public override void SetParams(TitleParams p)
        {
            txt = p.txt;
            rectText = p.rectText;
            rectImage = p.rectImage;
            spriteType = p.spriteType;
        }

        public override void SetParamsFromObject(GameObject go)
        {
            SetParams(GetParamsFromObject(go));
        }

        public override void SetParamsToObject(GameObject go)
        {
            // go must have a TitleStruct; UpdateLinks runs before the copies so that rectImage and
            // rectText point at the object's current components.
            var goComp = go.GetComponent<TitleStruct>();
            goComp.UpdateLinks();

            GuiStructFuncs.SetTextToText(this.txt, goComp.txt);
            GuiStructFuncs.SetRectToRect(this.rectText,goComp.rectText);
            GuiStructFuncs.SetTo(this.rectImage, goComp.rectImage);
            goComp.spriteType = this.spriteType;
        }

        private TitleParams GetParamsFromObject(GameObject go)
        {
            var p = new TitleParams();
            var goComp = go.GetComponent<TitleStruct>();
            goComp.UpdateLinks();

            // The new instance's private fields can be reached here because this method is in the
            // same class.
            GuiStructFuncs.SetTextFromText(goComp.txt, ref p.txt);
            GuiStructFuncs.SetRectFromRect(goComp.rectText, ref p.rectText);
            GuiStructFuncs.SetFrom(goComp.rectImage, ref p.rectImage);

            p.spriteType = goComp.spriteType;
            return p;
        }

        #endregion
    }
}
