// Stand-in for the Odin Inspector package (not its code): its attributes and base class. The host's
// `call` command plays an inspector button.
using System;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public enum ButtonSizes
    {
        Small,
        Medium,
        Large,
        Gigantic
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute
    {
        public ButtonAttribute()
        {
        }

        public ButtonAttribute(ButtonSizes size)
        {
        }

        public ButtonAttribute(string name, ButtonSizes size)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class GUIColorAttribute : Attribute
    {
        public GUIColorAttribute(float r, float g, float b, float a)
        {
        }
    }

    public class SerializedMonoBehaviour : MonoBehaviour
    {
    }
}
