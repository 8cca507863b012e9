using UnityEngine;

/// <summary>
/// Floating tips over the scene: the small "+exp" of a gain below DlgCommonExp's threshold,
/// shown where it came from (the task, the clicked button, the killed monster).
/// </summary>
public class DlgTip3DMan : DlgPanel
{
    public UILabel _smallExpTip;

    public void ShowSmallExpTip(Vector3 pos, long expInc)
    {
        if (_smallExpTip == null)
        {
            return;
        }
        _smallExpTip.gameObject.SetActive(true);
        _smallExpTip.transform.position = pos;
        _smallExpTip.text = "+" + expInc;
        UEUITools.PlayTween(_smallExpTip, -1, true, null, true);
    }
}
