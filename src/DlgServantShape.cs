/*
 * Lists the host's appearance shapes in a scroll view and uses the selection to drive the 3D
 * preview and the detail panel. OnInit fetches the shape list into mDatas, which both cell
 * callbacks index. OnCreateScrollCell looks up each shape's config and awake config to fill a
 * cell. OnSelectScrollCell loads the shape's model into the preview and passes the selected cell
 * to DlgServantShapeDetail.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class DlgServantShape : DlgPanel
{
    public DlgScrollView ShapeScrollView;

    private List<UIDataServantShape> mDatas;

    public override void OnInit()
    {
        base.OnInit();

        if (UEGlobal.GetHostServant() == null)
        {
            return;
        }

        mDatas = UEGlobal.GetHostServant().GetProfServantShapes();

        ShapeScrollView.NotSelectIfIndexSame = true;
        ShapeScrollView.Init(mDatas.Count, OnCreateScrollCell, OnSelectScrollCell);
        // Index 0 is passed, so the first shape in mDatas is the initial selection.
        ShapeScrollView.UpdateView(0);
    }

    public void UpdateView()
    {
        //强制刷新当前选中的位置
        ShapeScrollView.NotSelectIfIndexSame = false;
        ShapeScrollView.UpdateView(ShapeScrollView.CurSelectlIndex);
        ShapeScrollView.NotSelectIfIndexSame = true;
    }

    void OnCreateScrollCell(DlgGridCell cell, int index)
    {
        DlgServantShapeCell shapeCell = cell as DlgServantShapeCell;

        DATA_TYPE confType;

        SERVANT_SHAPE_CONFIG config = UEGlobal.GetDataMan().GetData(mDatas[index].tid, ID_SPACE.ID_SPACE_CONFIG, out confType)
            as SERVANT_SHAPE_CONFIG;

        DATA_TYPE awakeConType;
        AWAKE_LUCKY_CONFIG awakeData = UEGlobal.GetDataMan().GetData(mDatas[index].awake_tid, ID_SPACE.ID_SPACE_CONFIG, out awakeConType)
            as AWAKE_LUCKY_CONFIG;

        if (shapeCell != null)
        {
            shapeCell.Init(mDatas[index], config, awakeData);
        }
    }

    void OnSelectScrollCell(DlgGridCell cell, int index)
    {
        DlgServantShapeCell shapeCell = cell as DlgServantShapeCell;

        DlgDemoNPC npc = GetDialog<DlgDemoNPC>();

        if (npc != null && UEGlobal.CanLoadUIModel(UEConfig.UIModelID.NPC_SERVANT_SHAPE))
        {
            // The model path, scale and vertical offset all come from the selected cell's
            // ShapeConf, set earlier by OnCreateScrollCell. The preview is left unchanged when the
            // NPC shape UI model cannot be loaded.
            npc.LoadDemoNpc(shapeCell.ShapeConf.model_path);
            npc.SetDefaultAction(UENPCDef.NPC_ACTION.ACT_STAND);
            npc.SetScale(shapeCell.ShapeConf.model_ui_scale);
            npc.SetOffset(new Vector3(0, shapeCell.ShapeConf.model_ui_offset_y, 0));
        }

        DATA_TYPE confType;

        SERVANT_SHAPE_CONFIG config = UEGlobal.GetDataMan().GetData(mDatas[index].tid, ID_SPACE.ID_SPACE_CONFIG, out confType)
            as SERVANT_SHAPE_CONFIG;

        DlgServantShapeDetail detailUI = UEGlobal.GetUIMan().GetDialog<DlgServantShapeDetail>();

        if (detailUI != null)
        {
            detailUI.Init(shapeCell);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        mDatas = null;
    }
}
