// Replaces NGUI's UIDragScrollView: marks an object whose drags scroll its scroll view (no scroll views are drawn here).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
