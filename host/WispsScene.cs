using CoreEngine.SaveManager;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    internal static partial class Scenes
    {
        /// <summary>
        /// Scene 2: the wisp sample of the save system, its group and wisp presets and the save manager.
        /// </summary>
        private static void Wisps()
        {
            var canvas = Make("Canvas", ui: true);
            var manager = Make("WispGroupManager", canvas, ui: true).AddComponent<WispGroupManager>();
            manager.wispRegion1 = Make("WispRegion1", manager.gameObject, ui: true).transform;
            manager.wispRegion2 = Make("WispRegion2", manager.gameObject, ui: true).transform;
            manager.wispGroup1Preset = Group("Group1");
            manager.wispGroup2Preset = Group("Group2");
            manager.wispOnePreset = Wisp<WispOne>("WispOne");
            manager.wispTwoPreset = Wisp<WispTwo>("WispTwo");

            Make("SampleSaveManager", canvas, ui: true).AddComponent<SampleSaveManager>().root = manager;
        }

        /// <summary>
        /// A group preset: an image with its wispCircle child.
        /// </summary>
        private static WispGroup Group(string name)
        {
            var group = Make(name, ui: true).AddComponent<WispGroup>();
            group.gameObject.AddComponent<Image>();
            group.wispCircle = Make("wispCircle", group.gameObject, ui: true).transform;
            Engine.Asset(group.gameObject);
            return group;
        }

        /// <summary>
        /// A wisp preset: an image and its wisp component, disabled until the group starts it.
        /// </summary>
        private static T Wisp<T>(string name) where T : AbstractWisp
        {
            var go = Make(name, ui: true);
            go.AddComponent<Image>();
            var wisp = go.AddComponent<T>();
            wisp.enabled = false;
            Engine.Asset(go);
            return wisp;
        }
    }
}
