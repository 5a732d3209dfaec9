using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The scenes in build order, each made by its builder as the scene file would make it.
    /// </summary>
    internal static partial class Scenes
    {
        internal static void Register()
        {
            SceneManager.scenes.Add(("Menu", Menu));
            SceneManager.scenes.Add(("DemoGame", DemoGame));
            SceneManager.scenes.Add(("Wisps", Wisps));
            SceneManager.scenes.Add(("Gui", Gui));
        }

        /// <summary>
        /// A scene object, under parent when one is given; UI objects get a RectTransform.
        /// </summary>
        private static GameObject Make(string name, GameObject parent = null, bool active = true, bool ui = false)
        {
            var go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// A UI object with an Image.
        /// </summary>
        private static GameObject GuiPanel(string name, GameObject parent)
        {
            var go = Make(name, parent, ui: true);
            go.AddComponent<Image>();
            return go;
        }

        /// <summary>
        /// Blank art of a size and nine-slice border.
        /// </summary>
        private static Sprite Blank(string name, int width = 64, int height = 64, Vector4 border = default)
        {
            return Sprite.Create(new Texture2D(width, height) { name = name }, border);
        }
    }
}
