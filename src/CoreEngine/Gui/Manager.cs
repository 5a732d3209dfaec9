/*
 * Holds the shared folder path from which Params builds its .guicfg file paths.
 */
using UnityEngine;

namespace CoreEngine.Gui
{
    public class Manager:MonoBehaviour
    {
        public static string url = "Assets/Engine/GuiManager/Resources/GuiParams/";
    }
}
