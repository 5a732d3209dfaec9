/*
 * MonoBehaviour whose Start and Update are empty, so it does nothing at runtime.
 */
using CoreEngine.Gui;
using Sirenix.OdinInspector;
using UnityEngine;

public class GuiElement : MonoBehaviour
{
    #region Methods

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    #endregion
}
