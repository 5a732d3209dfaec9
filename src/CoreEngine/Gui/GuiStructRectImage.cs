/*
 * Pairs the rect and image structs so that SetTo and SetFrom can copy both together.
 */
using UnityEngine;

namespace CoreEngine.Gui
{
    [System.Serializable]
    public struct GuiStructRectImage
    {
        public GuiStructRect rect;
        public GuiStructImage img;
    }
}
