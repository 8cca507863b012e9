using UnityEngine;

/// <summary>
/// Fades the widgets under the target from transparent (0) to opaque (1).
/// </summary>
public class UIChangeAlpha : UIChangeBase
{
    protected override void OnChange(float factor)
    {
        if (target == null)
        {
            return;
        }
        UIWidget[] widgets = UEMonoTools.GetComponentsInChildren<UIWidget>(target.gameObject, true, true);
        for (int i = 0; i < widgets.Length; i++)
        {
            widgets[i].alpha = factor;
        }
    }
}
