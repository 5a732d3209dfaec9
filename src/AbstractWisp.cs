/*
 * Saveable base type; WispGroup calls InitWisp on each newly created instance.
 */
using UnityEngine;
using CoreEngine.SaveManager;

public abstract class AbstractWisp : PreservableObject{
    public abstract void InitWisp();
}
