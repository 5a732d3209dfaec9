/*
 * Serializable value structs that mirror the settings of the Unity UI components Image,
 * RectTransform, Text, GridLayoutGroup and CanvasScaler. GuiStructFuncs copies the first four
 * between a live component and its struct, so the settings can be held in fields or JSON and
 * applied again later. Because they are structs, assigning one copies it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CoreEngine.Gui
{
    [System.Serializable]
    public struct GuiStructImage
    {
        public Sprite img;
        public Color color;
        public bool raycastTarget;
        public Image.Type imageType;
        public bool preserveAspect;
        public bool fillCenter;
    }

    [System.Serializable]
    public struct GuiStructRect
    {
        /// <summary>
        /// World-space position from RectTransform.position; anchoredPosition holds the
        /// anchor-relative position, and both are saved and restored.
        /// </summary>
        public Vector3 pos;
        public Vector2 size;
        public Vector3 scale;
        public Vector2 anchoredPosition;
        public Vector2 anchorMin;
        public Vector2 anchorMax;
        public Vector2 pivot;
        /// <summary>
        /// Index among the parent's children, restored with SetSiblingIndex.
        /// </summary>
        public int siblingIndex;
    }

    [System.Serializable]
    public struct GuiStructText
    {
        public string text;
        public int fontSize;
        public bool bestFit;
        public Color color;
        public float lineSpacing;
        public bool richText;
        public TextAnchor alignment;
        public int minSize;
        public int maxSize;
    }

    [System.Serializable]
    public struct GuiStructGrid
    {
        /// <summary>
        /// The four padding ints are rebuilt into a RectOffset in left, right, top, bottom order.
        /// </summary>
        public int paddingLeft;
        public int paddingRight;
        public int paddingTop;
        public int paddingBottom;
        public Vector2 cellSize;
        public Vector2 spacing;
        public GridLayoutGroup.Corner startCorner;
        public GridLayoutGroup.Axis startAxis;
        public TextAnchor childAlignment;
        public GridLayoutGroup.Constraint constraint;
        public int constraintCount;
        /// <summary>
        /// Mirrors the GridLayoutGroup's enabled flag.
        /// </summary>
        public bool isOn;
    }

    /// <summary>
    /// Plain copy of CanvasScaler settings.
    /// </summary>
    [System.Serializable]
    public struct GuiStructCanvas
    {
        public CanvasScaler.ScaleMode uiScaleMode;
        public Vector2 referenceResolution;
        public CanvasScaler.ScreenMatchMode screenMatchMode;
        public float matchWidthOrHeight;
        public float referencePixelsPerUnit;
    }
}
