/*
 * Static helpers that copy UI settings in both directions between live Unity components and the
 * plain structs from GuiStructParams. Each From method reads component fields into a struct passed
 * by ref, and each To method writes a struct's fields onto a component. The GameObject overloads
 * only look up the component and pass it to the component overload. Every component overload does
 * nothing when its component is null, so a missing component leaves the struct or object
 * unchanged. SetTo and SetFrom run the rect and image copies together for a RectTransformImage
 * pair.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CoreEngine.Gui
{
    /// <summary>
    /// Has only static methods and keeps no instance state.
    /// </summary>
    public class GuiStructFuncs : MonoBehaviour
    {
        #region Methods

        /// <summary>
        /// go itself must not be null because GetComponent is called on it; a go without an Image
        /// is accepted and leaves img unchanged.
        /// </summary>
        public static void SetImageFromGameObject(GameObject go, ref GuiStructImage img)
        {
            var goImage = go.GetComponent<Image>();
            SetImageFromImage(goImage, ref img);
        }

        public static void SetImageFromImage(Image src, ref GuiStructImage img)
        {
            // The ref struct is changed field by field, so when src is null the caller's existing
            // values stay as they were.
            if (src != null)
            {
                img.img = src.sprite;
                img.color = src.color;
                img.raycastTarget = src.raycastTarget;
                img.imageType = src.type;
                img.preserveAspect = src.preserveAspect;
                img.fillCenter = src.fillCenter;
            }
        }

        /// <summary>
        /// img is taken by value, so nothing is written back into the caller's struct.
        /// </summary>
        public static void SetImageToGameObject(GuiStructImage img, GameObject go)
        {
            var goImage = go.GetComponent<Image>();
            SetImageToImage(img, goImage);
        }

        public static void SetImageToImage(GuiStructImage img, Image image)
        {
            if (image != null)
            {
                image.sprite = img.img;
                image.color = img.color;
                image.raycastTarget = img.raycastTarget;
                image.type = img.imageType;
                image.preserveAspect = img.preserveAspect;
                image.fillCenter = img.fillCenter;
            }
        }

        public static void SetRectFromGameObject(GameObject go, ref GuiStructRect rect)
        {
            var goRect = go.GetComponent<RectTransform>();
            SetRectFromRect(goRect, ref rect);
        }

        public static void SetRectFromRect(RectTransform goRect, ref GuiStructRect rect)
        {
            if (goRect != null)
            {
                // Both the world position and the anchored position are saved; SetRectToRect shows
                // the order in which they are written back.
                rect.pos = goRect.position;
                rect.size = goRect.sizeDelta;
                rect.scale = goRect.localScale;
                rect.anchoredPosition = goRect.anchoredPosition;
                rect.anchorMin = goRect.anchorMin;
                rect.anchorMax = goRect.anchorMax;
                rect.pivot = goRect.pivot;
                rect.siblingIndex = goRect.GetSiblingIndex();
            }
        }

        public static void SetRectToGameObject(GuiStructRect rect, GameObject go)
        {
            var goRect = go.GetComponent<RectTransform>();
            SetRectToRect(rect, goRect);
        }

        public static void SetRectToRect(GuiStructRect rect, RectTransform goRect)
        {
            if (goRect != null)
            {
                // position and anchoredPosition both place the same rect, so the anchoredPosition
                // written after it decides the final x and y.
                goRect.position = rect.pos;
                goRect.sizeDelta = rect.size;
                goRect.localScale = rect.scale;
                goRect.anchoredPosition = rect.anchoredPosition;
                goRect.anchorMin = rect.anchorMin;
                goRect.anchorMax = rect.anchorMax;
                goRect.pivot = rect.pivot;
                // Runs last; moving this object among its parent's children can change the sibling
                // indices of the other children.
                goRect.SetSiblingIndex(rect.siblingIndex);
            }
        }

        public static void SetTextFromGameObject(GameObject go, ref GuiStructText txt)
        {
            // Unlike the image and rect overloads, this uses the Text on go itself or, if there is
            // none, one found on its children.
            var goText = go.GetComponentInChildren<Text>();
            SetTextFromText(goText, ref txt);
        }

        public static void SetTextFromText(Text goText, ref GuiStructText txt)
        {
            if (goText != null)
            {
                txt.text = goText.text;
                txt.fontSize = goText.fontSize;
                // bestFit, minSize and maxSize correspond to Text's resizeText settings.
                txt.bestFit = goText.resizeTextForBestFit;
                txt.color = goText.color;
                txt.lineSpacing = goText.lineSpacing;
                txt.richText = goText.supportRichText;
                txt.alignment = goText.alignment;
                txt.minSize = goText.resizeTextMinSize;
                txt.maxSize = goText.resizeTextMaxSize;
            }
        }

        public static void SetTextToGameObject(GuiStructText txt, GameObject go)
        {
            var goText = go.GetComponentInChildren<Text>();
            SetTextToText(txt, goText);
        }

        public static void SetTextToText(GuiStructText txt, Text goText)
        {
            // Unity's bool conversion on an Object is false for null or destroyed components,
            // which is the same test as the != null checks in the other methods.
            if (goText)
            {
                goText.text = txt.text;
                goText.fontSize = txt.fontSize;
                goText.resizeTextForBestFit = txt.bestFit;
                goText.color = txt.color;
                goText.lineSpacing = txt.lineSpacing;
                goText.supportRichText = txt.richText;
                goText.alignment = txt.alignment;
                goText.resizeTextMinSize = txt.minSize;
                goText.resizeTextMaxSize = txt.maxSize;
            }
        }

        public static void SetGridToGrid(GuiStructGrid p, GridLayoutGroup go)
        {
            if (go != null)
            {
                // isOn switches the whole component on or off, and a disabled grid still receives
                // the other settings.
                go.enabled = p.isOn;
                // RectOffset takes left, right, top and bottom in that order, matching the four
                // padding fields.
                go.padding = new RectOffset(p.paddingLeft, p.paddingRight, p.paddingTop, p.paddingBottom);
                go.cellSize = p.cellSize;
                go.spacing = p.spacing;
                go.startCorner = p.startCorner;
                go.startAxis = p.startAxis;
                go.childAlignment = p.childAlignment;
                go.constraint = p.constraint;
                go.constraintCount = p.constraintCount;
            }
            
        }

        public static void SetGridFromGrid(GridLayoutGroup go, ref GuiStructGrid p)
        {
            if (go != null)
            {
                p.isOn = go.enabled;
                p.paddingLeft = go.padding.left;
                p.paddingRight = go.padding.right;
                p.paddingTop = go.padding.top;
                p.paddingBottom = go.padding.bottom;
                p.cellSize = go.cellSize;
                p.spacing = go.spacing;
                p.startCorner = go.startCorner;
                p.startAxis = go.startAxis;
                p.childAlignment = go.childAlignment;
                p.constraint = go.constraint;
                p.constraintCount = go.constraintCount;
            }
        }

        /// <summary>
        /// Both halves need rect and img already filled in, as UpdateLinks does in TitleStruct and
        /// WindowStruct; each half skips its own null target on its own.
        /// </summary>
        public static void SetTo(GuiStructRectImage rectImage, RectTransformImage goRectImage)
        {
            SetRectToRect(rectImage.rect, goRectImage.rect);
            SetImageToImage(rectImage.img, goRectImage.img);
        }

        public static void SetFrom(RectTransformImage goRectImage, ref GuiStructRectImage rectImage)
        {
            // Passing the fields of rectImage by ref lets one call fill both nested structs in
            // place.
            SetRectFromRect(goRectImage.rect, ref rectImage.rect);
            SetImageFromImage(goRectImage.img, ref rectImage.img);
        }

        #endregion
    }
}
