using UnityEngine;

namespace CoreEngine.Gui
{
    /// <summary>
    /// Arrays to and from JSON: JsonUtility writes no top-level array, so the array goes in an Items
    /// wrapper.
    /// </summary>
    public static class JsonHelper
    {
        public static T[] FromJson<T>(string json)
        {
            return JsonUtility.FromJson<Wrapper<T>>(json).Items;
        }

        public static string ToJson<T>(T[] array, bool prettyPrint)
        {
            return JsonUtility.ToJson(new Wrapper<T> { Items = array }, prettyPrint);
        }

        [System.Serializable]
        private class Wrapper<T>
        {
            public T[] Items;
        }
    }
}
