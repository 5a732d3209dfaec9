/*
 * Serializable record that links an axis name to positive, negative and gamepad keys, and stores
 * the current value, the previous value and a per-frame use flag.
 */
using System;
using UnityEngine;

namespace CoreEngine.InputControllers {
    [System.Serializable]
    public class Axis
    {
        #region Fields

        public string axisName;
        public KeyCode keyPositive;
        public KeyCode keyNegative;
        public KeyCode keyGamepadAndroid;

        public float val;
        public float prevVal;
        public bool usedInCurrentFrame;

        #endregion
    }
}
