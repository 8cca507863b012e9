// Replaces NGUI's UIWidgetContainer: the base of controls made of widgets (progress bars, popup lists).
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
