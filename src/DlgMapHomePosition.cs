/*
 * Draws a home map for an instance. InitInfo reads the instance config, sets up UEMapInfo through
 * SetScale to turn world positions into map-local ones, requests the map texture asynchronously,
 * and rebuilds point clones for each configured home and transport point. Home points stay in
 * mConfigList, so SetCheckPosition can put the check marker on the point whose roleId equals the
 * given house id. OnCellCreate fills a two-row legend, and OnClose clears the texture and releases
 * the map asset.
 */
using UnityEngine;
using System.Collections.Generic;
using GNET;


public class DlgMapHomePosition : DlgPanel
{
    public DlgGridView _scrollview;
    public UILabel name_label;
    public GameObject _mapContainer;      //地图根节点
    public UITexture _mapTexture;        //地图贴图
    public GameObject _mapPointRoot;   //点列表
    public DlgMapPoint _pointInstance; //点实例
    public GameObject _mapCheck;
    /// <summary>
    /// Created by SetScale on first use and reused after that; InitInfo calls SetScale before it
    /// converts any point position.
    /// </summary>
    UEMapInfo mapInfo;
    /// <summary>
    /// Full path of the last requested map texture; OnClose releases this path.
    /// </summary>
    string mMapImgPath;     //贴图路径
    string mMapImgBase = "Interface&Atlas&Textures&Texture_Map&";
    /// <summary>
    /// Two legend rows, indexed by the DlgMapPoint.DotState values Transport and Npc.
    /// </summary>
    const int scrollListCount = 2;
    /// <summary>
    /// Copied from the instance's mapScale on each InitInfo.
    /// </summary>
    float mScale;
    /// <summary>
    /// Home point clones; roleId holds the homeTid, and SetCheckPosition searches this list.
    /// </summary>
    List<DlgMapPoint> mConfigList = new List<DlgMapPoint>();
    /// <summary>
    /// Transport point clones; roleId holds the transport point id.
    /// </summary>
    List<DlgMapPoint> mTransList = new List<DlgMapPoint>();

    /// <summary>
    /// 按照地图静态配表生成地图相关信息
    /// </summary>
    /// <param name="instance_id">副本配置ID</param>
    /// <param name="house_id">家园ID</param>
    public void InitInfo(int instance_id, int house_id)
    {
        // The template stays hidden, and GetDlgMapPoint activates each clone made from it.
        if (_pointInstance != null)
        {
            _pointInstance.gameObject.SetActive(false);
        }
        _mapContainer.SetActive(true);
        UEInstance confIns = UEGlobal.GetInsanceConf();
        InstanceInfo insInfo = confIns != null ? confIns.GetInstanceInfo(instance_id) : null;
        // When the config or its map path is missing, it returns with the container active and any
        // earlier clones still in place.
        if (insInfo == null)
        {
            return;
        }
        if (insInfo.mapPath == null)
            return;

        if (name_label != null)
        {
            name_label.text = insInfo.Name;
        }
        // Must run before the point loops, because they convert positions through mapInfo.
        SetScale(insInfo.coordinaterLD, insInfo.coordinaterRU,
            insInfo.coordinaterLU, insInfo.mapWidth, insInfo.mapHeight);

        mMapImgPath = mMapImgBase + insInfo.mapPath;
        // The texture arrives later through MapTextureLoaded; the points are built without waiting
        // for it.
        UEGlobal.GetUIAsset(mMapImgPath, MapTextureLoaded, false);

        mScale = insInfo.mapScale; //得到缩放值 给相关点算坐标
        // Clones from an earlier call are destroyed before the lists drop their references.
        for (int i = 0; i < mConfigList.Count; ++i)
        {
            if (mConfigList[i] != null)
                Destroy(mConfigList[i].gameObject);
        }
        for (int i = 0; i < mTransList.Count; ++i)
        {
            if (mTransList[i] != null)
                Destroy(mTransList[i].gameObject);
        }
        mConfigList.Clear();
        if (insInfo.mapPointList != null)
        {
            for (int j = 0; j < insInfo.mapPointList.Count; j++)  //遍场景中所有点
            {
                if (insInfo.mapPointList[j] == null)
                    continue;
                int homeTid = insInfo.mapPointList[j].homeTid;
                DATA_TYPE datatype;

                // An entry whose homeTid has no HOME_CONFIG gets no point, so SetCheckPosition can
                // never mark it.
                HOME_CONFIG config = UEGlobal.GetDataMan().GetData((uint)homeTid, ID_SPACE.ID_SPACE_CONFIG, out datatype) as HOME_CONFIG;
                if (config != null)
                {
                    DlgMapPoint mapPoint = GetDlgMapPoint();
                    mapPoint.transform.parent = _mapPointRoot.transform;
                    mapPoint.isFill = true;
                    mapPoint.transform.localPosition = mapInfo.GetMapLocalPosByWorldPos(insInfo.mapPointList[j].pos); //根据服务器坐标算出相应的在本地图中的坐标
                    mapPoint.SetName(insInfo.mapPointList[j].name);
                    mapPoint.SetSpriteName(insInfo.mapPointList[j].imgPath);
                    mapPoint.SetWorldPos(insInfo.mapPointList[j].pos);
                    mapPoint.roleId = insInfo.mapPointList[j].homeTid;
                    mConfigList.Add(mapPoint);
                }
            }
        }

        mTransList.Clear();
        if(insInfo.transPointList != null)
        {
            for (int j = 0; j < insInfo.transPointList.Count; ++j )
            {
                if (insInfo.transPointList[j] == null)
                    continue;
                DlgMapPoint mapPoint = GetDlgMapPoint();
                mapPoint.transform.parent = _mapPointRoot.transform;
                mapPoint.isFill = true;
                mapPoint.transform.localPosition = mapInfo.GetMapLocalPosByWorldPos(insInfo.transPointList[j].pos); //根据服务器坐标算出相应的在本地图中的坐标
                // Transport points carry no label and all use the icon that the legend's transport
                // row shows.
                mapPoint.SetName(null);
                mapPoint.SetSpriteName("map_trans_ico");
                mapPoint.SetWorldPos(insInfo.transPointList[j].pos);
                mapPoint.roleId = insInfo.transPointList[j].id;
                mTransList.Add(mapPoint);
            }
        }

        _mapContainer.SetActive(true);

        if (_scrollview != null)
        {
            _scrollview.Init(scrollListCount, OnCellCreate);
            _scrollview.UpdateView();
        }

        // Runs after mConfigList is rebuilt, so the marker is matched against the current points.
        SetCheckPosition(house_id);
    }

    /// <summary>
    /// Hides the marker first, then shows it at the first home point whose roleId equals id; it
    /// stays hidden when there are no points or no match.
    /// </summary>
    private void SetCheckPosition(int id)
    {
        if (_mapCheck == null)
        {
            return;
        }
        _mapCheck.gameObject.SetActive(false);

        if (mConfigList == null)
        {
            return;
        }

        if (mConfigList.Count == 0)
        {
            return;
        }

        for (int i = 0; i < mConfigList.Count; ++i)
        {
            if (mConfigList[i] != null && mConfigList[i].roleId == id)
            {
                _mapCheck.gameObject.SetActive(true);
                _mapCheck.transform.localPosition = mConfigList[i].transform.localPosition;
                return;
            }
        }
    }

    /// <summary>
    /// 加载地图贴图
    /// </summary>
    void MapTextureLoaded(string str, System.Object obj)
    {
        // A null asset leaves the current texture in place.
        if (obj == null) return;
        _mapTexture.mainTexture = obj as Texture;
        UEUITools.SnapTexure(_mapTexture);
    }        

    /// <summary>
    /// 得到或创建一个MapPoint对象
    /// </summary>
    /// <returns></returns>
    DlgMapPoint GetDlgMapPoint()
    {
        // Clones the template under _mapPointRoot and activates it; returns null if no object was
        // created.
        GameObject go = UEMonoTools.CreateChild(_mapPointRoot, _pointInstance.gameObject);
        if (go != null)
        {
            go.SetActive(true);
            DlgMapPoint pointMonster = go.GetComponent<DlgMapPoint>();
            go.transform.parent = _mapPointRoot.transform;
            return pointMonster;
        }
        return null;
    }

    /// <summary>
    /// 设置缩放比例
    /// </summary>
    public void SetScale(Vector3 LD, Vector3 RU, Vector3 LU, float width, float height)
    {
        if (mapInfo == null)
        {
            mapInfo = new UEMapInfo();
        }
        mapInfo.init(LD, RU, LU, width, height);
    }

    void OnCellCreate(DlgGridCell cell, int index)
    {
        if (index < 0 || index >= scrollListCount)
        {
            return;
        }

        // The row index is compared with the DotState values to choose the transport or house
        // label and icon.
        if (index == (int)(DlgMapPoint.DotState.Transport))
        {
            UILabel lable1 = cell.GetCellComponent<UILabel>((int)WorldMapScollCell.Items.Name);
            if (lable1 != null)
            {
                lable1.text = UEGlobal.GetString("HOME_TRANSFER_POINT");
            }
            UISprite ID1 = cell.GetCellComponent<UISprite>((int)WorldMapScollCell.Items.Ico);
            if (ID1 != null)
            {
                ID1.spriteName = "map_trans_ico";
            }
        }
        else if (index == (int)(DlgMapPoint.DotState.Npc))
        {
            UILabel lable = cell.GetCellComponent<UILabel>((int)WorldMapScollCell.Items.Name);
            if (lable != null)
            {
                lable.text = UEGlobal.GetString("HOME_HOUSE");
            }
            UISprite ID = cell.GetCellComponent<UISprite>((int)WorldMapScollCell.Items.Ico);
            if (ID != null)
            {
                ID.spriteName = "map_home1_ico";
            }
        }
    }

    /// <summary>
    /// Releases the asset with the same callback that was used to request it.
    /// </summary>
    public override void OnClose()
    {
        base.OnClose();
        _mapTexture.mainTexture = null;
        UEUITools.ReleaseAsset(mMapImgPath, MapTextureLoaded, true);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mConfigList = null;
        mTransList = null;
    }
};
