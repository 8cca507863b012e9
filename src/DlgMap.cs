using System.Collections.Generic;
using GNET.Common;
using GNET.Rpcdata;

/// <summary>
/// The map: the lines of the server (to change line) and the enemies' names, refreshed when the
/// server sends them.
/// </summary>
public class DlgMap : DlgPanel
{
    public DlgScrollView _lineList;
    public DlgScrollView _enemyList;

    private readonly List<LineInfo> mLines = new List<LineInfo>();
    private readonly List<EnemyInfo> mEnemies = new List<EnemyInfo>();

    // the map of the instance the host is in, and the zones of the world map
    public DlgMapChild _mapChild;
    public DlgMapSceneInstance[] _sceneInstances;

    public override void OnShow()
    {
        base.OnShow();
        RequestEnemyInfo();
        RequestLines();
        // the zones' holder leagues come with GetAllMapOwnerLeague_Re
        UEC2SDlv.GetAllMapOwnerLeagueID();
        ShowSceneMap();
    }

    // the enemies' names come with GetEnemyList_Re (RefreshEnemy)
    private void RequestEnemyInfo()
    {
        UEC2SDlv.GetEnemyInfo(UEGlobal.GetHostPlayerID());
    }

    /// <summary>
    /// The current instance's map with its transfer points, and the world map's zones with their
    /// names and travel.
    /// </summary>
    private void ShowSceneMap()
    {
        UEInstance conf = UEGlobal.GetInsanceConf();
        UEWorld world = UEGlobal.GetCurWorld();
        if (conf == null || world == null)
        {
            return;
        }
        if (_mapChild != null)
        {
            _mapChild.ShowInstance(conf.GetInstanceInfo(world.InstanceID));
        }
        if (_sceneInstances == null)
        {
            return;
        }
        for (int i = 0; i < _sceneInstances.Length; i++)
        {
            InstanceInfo info = conf.GetInstanceInfo(_sceneInstances[i].SceneId);
            _sceneInstances[i].Init();
            _sceneInstances[i].SetName(info != null ? info.Name : string.Empty);
            _sceneInstances[i].NeedLv = info != null ? info.needLv : 0;
        }
    }

    public List<LineInfo> GetLines()
    {
        return mLines;
    }

    public List<EnemyInfo> GetEnemies()
    {
        return mEnemies;
    }

    public void RefreshEnemy(RpcDataVector<EnemyInfo> enemies)
    {
        mEnemies.Clear();
        if (enemies != null)
        {
            mEnemies.AddRange(enemies);
        }
        if (_enemyList != null)
        {
            _enemyList.Init(mEnemies.Count, OnCreateEnemyCell, null);
            _enemyList.UpdateView();
        }
    }

    public void RefreshLine(RpcDataVector<LineInfo> lines)
    {
        mLines.Clear();
        if (lines != null)
        {
            mLines.AddRange(lines);
        }
        if (_lineList != null)
        {
            _lineList.Init(mLines.Count, OnCreateLineCell, OnSelectLineCell);
            _lineList.UpdateView();
        }
    }

    /// <summary>
    /// Asks the server for the lines; its LineList refreshes the open map.
    /// </summary>
    private void RequestLines()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            UEC2SDlv.GetLineList(host.CID);
        }
    }

    /// <summary>
    /// A line row chosen: the host changes to that line.
    /// </summary>
    private void OnSelectLineCell(DlgGridCell cell, int index)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && index >= 0 && index < mLines.Count)
        {
            host.ChangeLine(mLines[index].line_id);
        }
    }

    private static void SetCellText(DlgGridCell cell, string text)
    {
        UILabel label = cell.GetCellComponent<UILabel>(0);
        if (label == null)
        {
            label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        }
        if (label != null)
        {
            label.text = text;
        }
    }

    private void OnCreateLineCell(DlgGridCell cell, int index)
    {
        if (index >= 0 && index < mLines.Count)
        {
            SetCellText(cell, UEDataUtil.UnmarshalString(mLines[index].name));
        }
    }

    private void OnCreateEnemyCell(DlgGridCell cell, int index)
    {
        if (index >= 0 && index < mEnemies.Count)
        {
            SetCellText(cell, UEDataUtil.UnmarshalString(mEnemies[index].name));
        }
    }
}
