/*
 * Copies RectTransform and GridLayoutGroup settings from a template grid onto a live grid.
 * GridStruct.Apply finds template grids with the same GridType and, for each one, takes a snapshot
 * with GetParamsFromObject and writes it through SetParamsToObject. Unlike bars and buttons, no
 * sprites are involved.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CoreEngine.Gui
{
    [System.Serializable]
    public class GridParams : Params<GridParams>
    {
        GuiStructRect rect;
        GuiStructGrid gridLayout;
        public override string GetPrefix()
        {
            return "GridLayout";
        }

        public override void SetParams(GridParams p)
        {
            rect = p.rect;
            gridLayout = p.gridLayout;
        }

        public override void SetParamsFromObject(GameObject go)
        {
            SetParams(GetParamsFromObject(go));
        }

        /// <summary>
        /// Requires a GridStruct on go. UpdateLinks first resolves its RectTransform and
        /// GridLayoutGroup, which are hidden from the Inspector and set only at runtime.
        /// </summary>
        public override void SetParamsToObject(GameObject go)
        {
            GridStruct grid = go.GetComponent<GridStruct>();
            grid.UpdateLinks();

            GuiStructFuncs.SetRectToRect(this.rect, grid.rect);
            GuiStructFuncs.SetGridToGrid(this.gridLayout, grid.gridLayout);
        }

        /// <summary>
        /// Fills a new instance's private rect and gridLayout through ref arguments, taken from the
        /// template's components.
        /// </summary>
        private GridParams GetParamsFromObject(GameObject go)
        {
            GridParams p = new GridParams();
            GridStruct grid = go.GetComponent<GridStruct>();
            grid.UpdateLinks();

            GuiStructFuncs.SetRectFromRect(grid.rect, ref p.rect);
            GuiStructFuncs.SetGridFromGrid(grid.gridLayout, ref p.gridLayout);
            return p;
        }
    }

    public class GridStruct : MonoBehaviour
    {
        public GridType type;

        [HideInInspector]
        public GridLayoutGroup gridLayout; // сам LayoutGroup
        [HideInInspector]
        public RectTransform rect; // его трансформ

        /// <summary>
        /// Must run before either reference is read; GetComponent leaves gridLayout null when the
        /// object has no GridLayoutGroup.
        /// </summary>
        public void UpdateLinks()
        {
            //UI
            this.rect = GetComponent<RectTransform>();
            this.gridLayout = gameObject.GetComponent<GridLayoutGroup>();
        }

        public void Apply(UiTemplates_0 template, SpritesScheme spritesScheme)
        {
            if (gameObject != null)
            {
                ApplyParamsToObjectFromWindowScheme(gameObject, type, template, spritesScheme);
            }
        }

        private void ApplyParamsToObject(GameObject o, string s)
        {
            GridParams p = new GridParams();
            p.LoadAndSetFromPrefab(s);
            p.SetParamsToObject(o);
        }

        private void ApplyParamsToObjectFromWindowScheme(GameObject o, GridType type, UiTemplates_0 template, SpritesScheme spritesScheme)
        {
            // All matches are applied in order, so the last matching template wins; with none, the
            // grid keeps its layout.
            foreach (var b in template.grids)
            {
                if (b.type == type)
                {
                    GridParams p = new GridParams();
                    p.SetParamsFromObject(b.gameObject);
                    p.SetParamsToObject(o);
                }
            }
        }
    }
}
