/*
 * Describes CanvasScaler settings, with defaults set in the constructor, and applies them to a
 * canvas at startup. GuiCanvas.Awake loads a CanvasParams named after its CanvasType and writes it
 * onto its own CanvasScaler.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CoreEngine.Gui
{
    [System.Serializable]
    public class CanvasParams : Params<CanvasParams>
    {
        [Header("Настройки Canvas Scaler")]
        public GuiStructCanvas canvas;

        /// <summary>
        /// Defaults: scale with screen size against a 1920x1440 reference, matching fully on height
        /// (1 in MatchWidthOrHeight), with 100 reference pixels per unit.
        /// </summary>
        public CanvasParams()
        {
            canvas.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            canvas.referenceResolution = new Vector2(1920, 1440);
            canvas.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
            canvas.matchWidthOrHeight = 1;
            canvas.referencePixelsPerUnit = 100;
        }

        public override string GetPrefix()
        {
            return "Canvas";
        }

        public override void SetParams(CanvasParams p)
        {
            canvas.uiScaleMode = p.canvas.uiScaleMode;
            canvas.referenceResolution = p.canvas.referenceResolution;
            canvas.screenMatchMode = p.canvas.screenMatchMode;
            canvas.matchWidthOrHeight = p.canvas.matchWidthOrHeight;
            canvas.referencePixelsPerUnit = p.canvas.referencePixelsPerUnit;
        }

        /// <summary>
        /// Requires a CanvasScaler on go; copies the five scaler settings held in canvas.
        /// </summary>
        public override void SetParamsToObject(GameObject go)
        {
            CanvasScaler canvasScaler = go.GetComponent<CanvasScaler>();
            canvasScaler.uiScaleMode = canvas.uiScaleMode;
            canvasScaler.referenceResolution = canvas.referenceResolution;
            canvasScaler.screenMatchMode = canvas.screenMatchMode;
            canvasScaler.matchWidthOrHeight = canvas.matchWidthOrHeight;
            canvasScaler.referencePixelsPerUnit = canvas.referencePixelsPerUnit;
        }

        /// <summary>
        /// Reads from a CanvasParamsConfig component on go rather than from its CanvasScaler.
        /// </summary>
        public override void SetParamsFromObject(GameObject go)
        {
            SetParams(go.GetComponent<CanvasParamsConfig>().parameters);
        }
    }

    public class GuiCanvas : MonoBehaviour
    {
        [Header("Тип канваса")]
        public CanvasType canvasType;

        public int schemeNumber;

        private void Awake()
        {
            InitFromPrefab(canvasType);
        }

        /// <summary>
        /// File-based variant: the static LoadFromFile returns a ready instance keyed by the canvas
        /// type's name.
        /// </summary>
        private void InitFromJson(CanvasType type)
        {
            CanvasParams canvasParam = Params<CanvasParams>.LoadFromFile(type.ToString());
            canvasParam.SetParamsToObject(this.gameObject);
        }

        /// <summary>
        /// The CanvasType name is the key given to LoadAndSetFromPrefab.
        /// </summary>
        private void InitFromPrefab(CanvasType type)
        {
            CanvasParams canvasParam = new CanvasParams();
            canvasParam.LoadAndSetFromPrefab(type.ToString());
            canvasParam.SetParamsToObject(this.gameObject);
        }
    }
}
