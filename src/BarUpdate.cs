using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One stat bar of the shop: the segment images that ShopManager lights for a bike.
/// </summary>
public class BarUpdate : MonoBehaviour
{
    public List<Image> barElements;
}
