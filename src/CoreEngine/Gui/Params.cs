/*
 * Generic base for GUI settings objects. Subclasses copy settings between themselves and a
 * GameObject, and the base adds JsonUtility conversion, file save and load under Manager.url, and
 * loading from a Resources prefab. T is the subclass itself, so CreateFromJson and LoadFromFile
 * return that type.
 */
using UnityEngine;

namespace CoreEngine.Gui
{
    public abstract class Params<T>
    {
        public static T CreateFromJson(string jsonString)
        {
            return JsonUtility.FromJson<T>(jsonString);
        }

        public abstract void SetParams(T p);
        public abstract void SetParamsToObject(GameObject go);
        public abstract void SetParamsFromObject(GameObject go);

        public string ToJson()
        {
            return JsonUtility.ToJson(this);
        }

        public static T LoadFromFile(string typeName)
        {
            // For typeName "Main" the path is Manager.url followed by "jsonMain.guicfg";
            // ReadAllText throws if the file does not exist.
            string path = Manager.url + "json" + typeName + ".guicfg";
            string jsonString = System.IO.File.ReadAllText(path);
            return CreateFromJson(jsonString);
        }

        public void SaveToFile(string typeName)
        {
            string path = Manager.url + "json" + typeName+".guicfg"; 
            System.IO.File.WriteAllText(path,ToJson());
        }

        public void LoadAndSetFromPrefab(string typeName)
        {
            // With prefix "Title" and typeName "Big" the Resources path is "Title/TitleParamsBig".
            var prefab = (GameObject)Resources.Load(GetPrefix()+"/"+GetPrefix()+"Params"+ typeName);
            SetParamsFromObject(prefab);
        }

        public abstract string GetPrefix();

    }
}
