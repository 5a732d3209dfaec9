/*
 * Builds a name-to-sprite table for one GUI scheme from a JSON description and serves sprites by
 * enum name. Init, run from an inspector button, parses the JSON entry list, loads each sprite
 * from Resources under the scheme folder, and keeps only sprites whose size, texture name and
 * nine-slice borders match their entry. GetSpriteByType then looks sprites up by the enum value's
 * name, so JSON sprite names must match SpriteType names.
 */
using System.Collections.Generic;
using System.IO;
using Sirenix.OdinInspector;
using UnityEngine;

namespace CoreEngine.Gui
{
    public class SpritesScheme : SerializedMonoBehaviour
    {
        [Header("Fonts")] public Font fontText;
        public Font fontTitle;

        /// <summary>
        /// Filled by Init from the JSON file and replaced on each run.
        /// </summary>
        private SpriteData[] spritesData;

        [Sirenix.OdinInspector.GUIColor(1f, 0.95f, 0f, 1f)]
        public string fileName = "SpritesDataConfig";

        [Sirenix.OdinInspector.GUIColor(1f, 0.95f, 0f, 1f)]
        public string schemeName = "Scheme Name";

        /// <summary>
        /// Keyed by spriteName; holds only sprites that passed every test in Check.
        /// </summary>
        public Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        [Sirenix.OdinInspector.Button("Init Sprite Scheme From Files", Sirenix.OdinInspector.ButtonSizes.Medium)]
        [Sirenix.OdinInspector.GUIColor(1f, 0.7f, 0f, 1f)]
        private void InitSpriteSchemeFromFiles()
        {
            Init();
        }

        [Sirenix.OdinInspector.Button("Clear", Sirenix.OdinInspector.ButtonSizes.Medium)]
        [Sirenix.OdinInspector.GUIColor(1f, 0.7f, 0f, 1f)]
        private void Clear()
        {
            sprites.Clear();
        }

        /// <summary>
        /// Returns a bit mask of failures: 1 for size, 2 for texture name, 4 for borders, so a
        /// sprite with wrong size and wrong slices gives 1 + 4 = 5; 0 means it matches.
        /// </summary>
        private int Check(Sprite sprite, SpriteData data)
        {
            int err = 0;
            if (sprite.texture.width != data.spriteSize.x || sprite.texture.height != data.spriteSize.y)
            {
                Debug.Log("<color=red>Sprite = <b>" + data.spriteName + "</b>. Size error. Texture size=<b>" +
                          sprite.texture.width + "x" + sprite.texture.height + "</b>. Need=<b>" + (int) data.spriteSize.x + "x" +
                          (int) data.spriteSize.y +
                          "</b></color>");
                err += 1;
            }

            if (sprite.texture.name != data.spriteName)
            {
                Debug.Log("<color=red>Sprite = <b>" + data.spriteName + "</b>. Name error! Texture name=<b>" +
                          sprite.texture.name +
                          "</b>. Need=<b>" + data.spriteName + "</b></color>");
                err += 2;
            }

            // Left and right borders (x, z) must both equal slice.x, and y and w must both equal
            // slice.y.
            if (sprite.border.x != data.slice.x || sprite.border.z != data.slice.x || sprite.border.y != data.slice.y ||
                sprite.border.w != data.slice.y)
            {
                Debug.Log("<color=red>Sprite = <b>" + data.spriteName + "</b>. Slice size error! Texture slice=<b>L:" +
                          sprite.border.x +
                          ", R:" + sprite.border.z +
                          ", T:" + sprite.border.y +
                          ", B:" + sprite.border.w +
                          "</b>. Need=<b>LR:" + data.slice.x +
                          ", TB:" + data.slice.y +
                          "</b></color>");
                err += 4;
            }

            return err;
        }

        private void Init()
        {
            string result = string.Empty;
            spritesData = null;
            var contents =
                File.ReadAllText("Assets/Engine/GuiManager/Resources/GuiConfigs/" + fileName + ".json");
            spritesData = JsonHelper.FromJson<SpriteData>(contents);

            // Clearing only after reading and parsing means an exception there leaves the previous
            // table intact.
            sprites.Clear();

            foreach (var data in spritesData)
            {
                // Resources path is GUI/schemeName/spritePath/spriteName, given without a file
                // extension.
                Sprite s = Resources.Load<Sprite>("GUI/" + schemeName + "/" + data.spritePath + "/" + data.spriteName);
                if (s != null)
                {
                    var error = Check(s, data);
                    if (error == 0)
                    {
                        // A repeated spriteName keeps the first accepted sprite; later ones are
                        // skipped without a log line.
                        if (!sprites.ContainsKey(data.spriteName))
                        {
                            result += "<color=green>Added Sprite = <b>" + data.spriteName + "</b></color>\n";
                            sprites.Add(data.spriteName, s);
                        }
                    }
                }
                else
                {
                    Debug.Log("<color=red>File " + (data.spriteName) + " not found!</color>");
                }
            }

            // Accepted sprites are gathered into one log entry, while failures are logged one by
            // one as they occur.
            Debug.Log(result);
        }

        public Sprite GetSpriteByType(SpriteType spriteType)
        {
            // The key is the enum member's name from ToString; a miss logs an error and returns
            // null.
            if (sprites.ContainsKey(spriteType.ToString())) return sprites[spriteType.ToString()];
            Debug.Log("<color=red>Sprite '" + spriteType.ToString() + "' not found!" + "</color>");
            return null;
        }
    }
}
