using UnityEngine;

/// <summary>
/// Moves the target from fromPostion to toPostion (local or world space).
/// </summary>
public class UIChangePosition : UIChangeBase
{
    public Vector3 fromPostion;
    public Vector3 toPostion;
    public bool isLocal = true;

    protected override void OnChange(float factor)
    {
        if (target == null)
        {
            return;
        }
        Vector3 pos = Vector3.Lerp(fromPostion, toPostion, factor);
        if (isLocal)
        {
            target.localPosition = pos;
        }
        else
        {
            target.position = pos;
        }
    }
}
