/*
 * Holds the template list that UiTemplates_0 searches by type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CoreEngine.Gui
{
    public class BaseTemplates : MonoBehaviour
    {
        public List<UiTemplates_0> list;
    }
}
