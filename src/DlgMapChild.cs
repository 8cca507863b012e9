using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The small map of a scene with its special points (camp towers, strong points ...): one marker
/// (DlgMapPoint, copied from _pointTemplate) a point id, its icon and text set by the game; and
/// the instance's transfer points, where a click on one walks the host.
/// </summary>
public class DlgMapChild : DlgChild
{
    public DlgMapPoint _pointTemplate;

    private readonly Dictionary<int, DlgMapPoint> mSpecialPoints = new Dictionary<int, DlgMapPoint>();

    public void ReSetSpecailPoint(int id, string icon, string info)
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
        point.SetInfo(info);
    }

    private readonly List<DlgMapPoint> mTransPoints = new List<DlgMapPoint>();
    private readonly UEMapInfo mMapInfo = new UEMapInfo();
    private int mInstanceID;

    /// <summary>
    /// The map of the instance: a marker on each of its transfer points.
    /// </summary>
    public void ShowInstance(InstanceInfo info)
    {
        if (_pointTemplate == null || info == null)
        {
            return;
        }
        _pointTemplate.gameObject.SetActive(false);
        mInstanceID = info.InstID;
        mMapInfo.init(info.coordinaterLD, info.coordinaterRU, info.coordinaterLU, info.mapWidth, info.mapHeight);
        for (int i = 0; i < info.transPointList.Count; i++)
        {
            if (i == mTransPoints.Count)
            {
                GameObject go = UEMonoTools.CreateChild(_pointTemplate.transform.parent != null ? _pointTemplate.transform.parent.gameObject : gameObject, _pointTemplate.gameObject);
                go.name = "TransPoint" + i;
                UIEventListener.Get(go).onClick = OnClickTransPoint;
                mTransPoints.Add(go.GetComponent<DlgMapPoint>());
            }
            InstanceInfo.TransPoint trans = info.transPointList[i];
            DlgMapPoint point = mTransPoints[i];
            point.gameObject.SetActive(true);
            point.isFill = true;
            point.roleId = trans.id;
            point.SetName(null);
            point.SetSpriteName("map_trans_ico");
            point.SetWorldPos(trans.pos);
            point.transform.localPosition = mMapInfo.GetMapLocalPosByWorldPos(trans.pos);
        }
        for (int i = info.transPointList.Count; i < mTransPoints.Count; i++)
        {
            mTransPoints[i].Clear();
        }
    }

    // the host walks to the clicked transfer point
    private void OnClickTransPoint(GameObject go)
    {
        DlgMapPoint point = go.GetComponent<DlgMapPoint>();
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (point == null || host == null)
        {
            return;
        }
        UEHostInstr instr = new UEHostInstr(UEHostInstr.INSTR_TYPE.INSTR_UNKNOWN);
        instr.isClickMap = true;
        host.NavToPos(point.GetWorldPos(), mInstanceID, instr, true);
    }
}
