/*
 * Serializable snapshot of a slider's look: text, rect and image settings for each part, plus a
 * sprite type for each part. SetParamsFromObject reads a GameObject's SliderStruct into a new
 * snapshot and copies it into this one. SetParamsToObject writes this snapshot onto another
 * object's SliderStruct. Both paths call UpdateLinks on the struct first, so its rect and image
 * references point at the current child components. Sprite types are copied as values only, and no
 * sprite is assigned here.
 */
using UnityEngine;

namespace CoreEngine.Gui {
    //-----------------------------------------------------------------------
    [System.Serializable]
    public class SliderParams : Params<SliderParams>

    {
        /// <summary>
        /// Each field mirrors the SliderStruct field of the same name, so the three copy methods
        /// must stay in step with it and with each other.
        /// </summary>
        GuiStructText txt;
        GuiStructRect rectText;

        GuiStructRectImage rectImage;

        GuiStructRectImage rectImageBack;
        GuiStructRectImage rectImageIcon;
        GuiStructRectImage rectImageIconBack;
        GuiStructRectImage rectImageFill;
        GuiStructRectImage rectImageHandle;

        GuiStructRect rectFill;

        // ONLY SPRITES TYPE
        SpriteType spriteType;
        SpriteType spriteTypeBack;
        SpriteType spriteTypeIcon;
        SpriteType spriteTypeIconBack;
        SpriteType spriteTypeFill;
        SpriteType spriteTypeHandle;
        //-------------------------------------------------------------------      
        public override string GetPrefix()
        {
            return "Slider";
        }
        //-------------------------------------------------------------------              
        public override void SetParams(SliderParams p)
        {
            // Copies each field of p one by one; a field added to the class must also be added
            // here.
            txt = p.txt;
            rectText = p.rectText;

            rectImage = p.rectImage;
            rectImageBack = p.rectImageBack;
            rectImageIcon = p.rectImageIcon;
            rectImageIconBack = p.rectImageIconBack;
            rectImageFill = p.rectImageFill;
            rectImageHandle = p.rectImageHandle;

            rectFill = p.rectFill;

            // ONLY SPRITES TYPE
            spriteType = p.spriteType;
            spriteTypeBack = p.spriteTypeBack;
            spriteTypeIcon = p.spriteTypeIcon;
            spriteTypeIconBack = p.spriteTypeIconBack;
            spriteTypeFill = p.spriteTypeFill;
            spriteTypeHandle = p.spriteTypeHandle;
        }
        //-------------------------------------------------------------------              
        public override void SetParamsFromObject(GameObject go)
        {
            // Reads into a new instance first, then copies it in, so the object-reading code lives
            // only in GetParamsFromObject.
            SetParams(GetParamsFromObject(go));
        }
        //-------------------------------------------------------------------              
        public override void SetParamsToObject(GameObject go)
        {
            // The target must carry a SliderStruct; GetComponent returns null otherwise, and the
            // next line then throws.
            SliderStruct s = go.GetComponent<SliderStruct>();
            // The struct's rect and image references are filled only by UpdateLinks, so it has to
            // run before they are written.
            s.UpdateLinks();

            GuiStructFuncs.SetTextToText(this.txt, s.txt);
            GuiStructFuncs.SetRectToRect(this.rectText, s.rectText);

            GuiStructFuncs.SetTo(this.rectImage, s.rectImage);
            GuiStructFuncs.SetTo(this.rectImageBack, s.rectImageBack);
            GuiStructFuncs.SetTo(this.rectImageIcon, s.rectImageIcon);
            GuiStructFuncs.SetTo(this.rectImageIconBack, s.rectImageIconBack);
            GuiStructFuncs.SetTo(this.rectImageFill, s.rectImageFill);
            GuiStructFuncs.SetTo(this.rectImageHandle, s.rectImageHandle);

            GuiStructFuncs.SetRectToRect(this.rectFill, s.rectFill);

            // Only the sprite type values reach the struct; a caller such as
            // SliderStruct.SetSprites must then look up the actual sprites.
            s.spriteType = this.spriteType;
            s.spriteTypeBack = this.spriteTypeBack;
            s.spriteTypeIcon = this.spriteTypeIcon;
            s.spriteTypeIconBack = this.spriteTypeIconBack;
            s.spriteTypeFill = this.spriteTypeFill;
            s.spriteTypeHandle = this.spriteTypeHandle;
        }
        //-------------------------------------------------------------------              
        SliderParams GetParamsFromObject(GameObject go)
        {
            // A new SliderParams receives the data; the helpers fill its fields through ref.
            SliderParams p = new SliderParams();

            // As in SetParamsToObject, go must carry a SliderStruct, and its links are refreshed
            // before they are read.
            SliderStruct s = go.GetComponent<SliderStruct>();
            s.UpdateLinks();

            GuiStructFuncs.SetTextFromText(s.txt, ref p.txt);
            GuiStructFuncs.SetRectFromRect(s.rectText, ref p.rectText);

            GuiStructFuncs.SetFrom(s.rectImage, ref p.rectImage);
            GuiStructFuncs.SetFrom(s.rectImageBack, ref p.rectImageBack);
            GuiStructFuncs.SetFrom(s.rectImageIcon, ref p.rectImageIcon);
            GuiStructFuncs.SetFrom(s.rectImageIconBack, ref p.rectImageIconBack);
            GuiStructFuncs.SetFrom(s.rectImageFill, ref p.rectImageFill);
            GuiStructFuncs.SetFrom(s.rectImageHandle, ref p.rectImageHandle);

            GuiStructFuncs.SetRectFromRect(s.rectFill, ref p.rectFill);

            p.spriteType = s.spriteType;
            p.spriteTypeBack = s.spriteTypeBack;
            p.spriteTypeIcon = s.spriteTypeIcon;
            p.spriteTypeIconBack = s.spriteTypeIconBack;
            p.spriteTypeFill = s.spriteTypeFill;
            p.spriteTypeHandle = s.spriteTypeHandle;

            return p;
        }
    }
}
