using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The small map of a scene with its special points (camp towers, strong points ...): one marker
/// (DlgMapPoint, copied from _pointTemplate) a point id, its icon and text set by the game.
/// </summary>
public class DlgMapChild : DlgChild
{
    public DlgMapPoint _pointTemplate;

    private readonly Dictionary<int, DlgMapPoint> mSpecialPoints = new Dictionary<int, DlgMapPoint>();

    public void ReSetSpecailPoint(int id, string icon, string arg2)
    {
        DlgMapPoint point;
        if (!mSpecialPoints.TryGetValue(id, out point) || point == null)
        {
            if (_pointTemplate == null)
            {
                return;
            }
            GameObject go = UEMonoTools.CreateChild(_pointTemplate.transform.parent != null ? _pointTemplate.transform.parent.gameObject : gameObject, _pointTemplate.gameObject);
            point = go != null ? go.GetComponent<DlgMapPoint>() : null;
            if (point == null)
            {
                return;
            }
            mSpecialPoints[id] = point;
        }
        point.gameObject.SetActive(true);
        point.isFill = true;
        point.SetSpriteName(icon);
        point.SetInfo(arg2);
    }
}
