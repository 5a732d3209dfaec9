/*
 * Generic base component exposing one serialized parameters value of type T.
 */
using UnityEngine;

namespace CoreEngine.Gui
{
    public abstract class Config<T> : MonoBehaviour
    {
        public T parameters;
    }
}
