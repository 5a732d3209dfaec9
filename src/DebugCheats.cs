using System;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// Cheat buttons for testing: add coins and clear the saves. ShopManager listens while enabled.
/// </summary>
public class DebugCheats : MonoBehaviour
{
    public static event Action<int> OnAddMoney;
    public static event Action OnClearPrefs;

    [Button(ButtonSizes.Medium)]
    public void AddMoney(int amount)
    {
        if (OnAddMoney != null) OnAddMoney(amount);
    }

    [Button(ButtonSizes.Medium)]
    public void ClearPrefs()
    {
        if (OnClearPrefs != null) OnClearPrefs();
    }
}
