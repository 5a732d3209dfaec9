/*
 * Provides an Odin Inspector button that writes the spritesData array as JSON to a fixed
 * GuiConfigs folder path under the name in fileName, then logs the name of the created file.
 * SpriteData holds one entry's name, path, size and slice values, with defaults of 128 by 128 for
 * size and zero for slice.
 */
using CoreEngine.Gui;
using Sirenix.OdinInspector;
using UnityEngine;

namespace CoreEngine.Gui
{
    [System.Serializable]
    public class SpriteData
    {
        public string spriteName = "SpriteName";
        public string spritePath = string.Empty;
        public Vector2 spriteSize = new Vector2(128, 128);
        public Vector2 slice = new Vector2(0, 0);
    }

    public class SpriteDataCreator : MonoBehaviour
    {
        public SpriteData[] spritesData;
        public string fileName = "SpritesDataConfig";

        [Button("Create json Sprites Data", ButtonSizes.Medium), GUIColor(1f, 0.7f, 0f, 1f)]
        private void CreateJson()
        {
            var data = JsonHelper.ToJson(spritesData, true);
            // Overwrites any existing file with the same name; ".json" is appended, so fileName
            // should not include an extension.
            System.IO.File.WriteAllText(
                "Assets/Engine/GuiManager/Resources/GuiConfigs/" + fileName + ".json", data);
            Debug.Log("<b><color=yellow>Создан файл " + fileName + ".json</color></b>");
        }
    }
}
