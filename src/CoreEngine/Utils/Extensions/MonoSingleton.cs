using UnityEngine;

namespace CoreEngine.Utils.Extensions
{
    /// <summary>
    /// One instance of T: the scene's own, or a new GameObject holding one. Init runs once, before the
    /// instance is first used.
    /// </summary>
    public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T instance;
        private bool initialized;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                if (!instance.initialized)
                {
                    instance.initialized = true;
                    instance.Init();
                }
                return instance;
            }
        }

        protected virtual void Init()
        {
        }
    }
}
