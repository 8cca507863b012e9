/*
 * Exposes inspector references to a debuff icon and its left and right slider transforms.
 */
using UnityEngine;

/// <summary>
/// Debuff显示
/// </summary>
public class UEDebuffShow : MonoBehaviour
{
    public Transform icon;
    public Transform leftSlider;
    public Transform rightSlider;
}
