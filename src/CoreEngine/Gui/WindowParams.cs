/*
 * Window counterpart of TitleParams, holding only the background rect, image and sprite type, and
 * copying them between WindowStruct components. SetParamsFromObject reads into a fresh instance
 * and then copies it over with SetParams, while SetParamsToObject refreshes the target's links
 * before writing.
 */
using UnityEngine;

namespace CoreEngine.Gui
{
    [System.Serializable]
    public class WindowParams : Params<WindowParams>
    {
        #region Fields
        private GuiStructRectImage rectImage;

        private SpriteType spriteType;

        #endregion


        #region Constructors 
        public WindowParams()
        {

        }
        #endregion

        #region Methods

        public override string GetPrefix()
        {
            return "Window";
        }


        public override void SetParams(WindowParams p)
        {
            rectImage = p.rectImage;
            spriteType = p.spriteType;
        }


        public override void SetParamsFromObject(GameObject go)
        {
            SetParams(GetParamsFromObject(go));
        }

        public override void SetParamsToObject(GameObject go)
        {
            // go must have a WindowStruct; UpdateLinks runs first so the copy targets the object's
            // current RectTransform and Image.
            var goComp = go.GetComponent<WindowStruct>();
            goComp.UpdateLinks();

            GuiStructFuncs.SetTo(rectImage, goComp.rectImage);
            goComp.spriteType = this.spriteType;
        }

        private WindowParams GetParamsFromObject(GameObject go)
        {
            var p = new WindowParams();
            var goComp = go.GetComponent<WindowStruct>();
            goComp.UpdateLinks();

            GuiStructFuncs.SetFrom(goComp.rectImage, ref p.rectImage);
            p.spriteType = goComp.spriteType;
            return p;
        }

        #endregion
    }
}
