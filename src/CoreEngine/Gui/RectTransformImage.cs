/*
 * Live references to a RectTransform and an Image that SetTo and SetFrom copy to and from;
 * UpdateLinks in TitleStruct and WindowStruct fills them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CoreEngine.Gui
{
    public class RectTransformImage
    {
        public RectTransform rect;
        public Image img;
    }
}
