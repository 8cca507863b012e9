using System;
using UnityEngine;

/// <summary>
/// A furniture piece of the home: its template (FURNITURE_CONFIG), object id, whether it is bought
/// or only previewed, and its interaction.
/// </summary>
public class UEHomeFurnitureObjBase : UEObject
{
    protected UEHomeFurnitureMan mFurnitureMan;
    protected BelraVex.UEActorEntity mEntity;

    public FURNITURE_CONFIG mFurnitureConfig;
    public int MID;
    public uint TID;
    public UEHomeFurnitureType type = UEHomeFurnitureType.ERROR;
    public bool isBuy;
    public bool isModelLoadErr;
    public uint BornStamp;
    public UEInteractFurnitureActionOperate InteractOperate;

    public UEHomeFurnitureObjBase(UEHomeFurnitureMan man)
    {
        mFurnitureMan = man;
    }

    /// <summary>Takes the piece's template; false when the template is missing.</summary>
    public virtual bool Init(FurnitureInitInfo info)
    {
        MID = info.mid;
        TID = info.tid;
        DataMan data = UEGlobal.GetDataMan();
        DATA_TYPE dt;
        mFurnitureConfig = data != null ? data.GetData(info.tid, ID_SPACE.ID_SPACE_CONFIG, out dt) as FURNITURE_CONFIG : null;
        if (mFurnitureConfig == null)
        {
            return false;
        }
        type = (UEHomeFurnitureType)mFurnitureConfig.furniture_type;
        ObjTransform.gameObject.name = "Furniture_" + MID + "_" + TID;
        if (mFurnitureConfig.interaction_number > 0)
        {
            InteractOperate = new UEInteractFurnitureActionOperate(this, mFurnitureConfig);
        }
        return true;
    }

    public void SetParent(Transform parent)
    {
        ObjTransform.parent = parent;
    }

    /// <summary>The model entity; null until the model is loaded.</summary>
    public BelraVex.UEActorEntity GetActiveEntity(bool includeLoading = false)
    {
        return mEntity;
    }

    public virtual bool CanSelect()
    {
        return mFurnitureConfig != null;
    }

    // what a tap on the house hits: furniture
    public const uint TRACE_ENTITY_FURNITURE = 7u;

    /// <summary>
    /// The ray hits the piece's model nearer than anything hit before: the trace then names the
    /// piece (furniture entity, object id). A piece whose model is not loaded is not hit.
    /// </summary>
    public virtual bool RayTrace(BelraVex.UERayTrace traceInfo)
    {
        BelraVex.UEActorEntity entity = GetActiveEntity();
        float dist;
        if (entity == null || !entity.IntersectRayForConvex(traceInfo, out dist))
        {
            return false;
        }
        if (traceInfo.traceRt.hitDist > 0f && dist >= traceInfo.traceRt.hitDist)
        {
            return false;
        }
        traceInfo.traceRt.hitDist = dist;
        traceInfo.traceRt.hitPos = traceInfo.ray.origin + traceInfo.ray.direction * dist;
        traceInfo.traceRt.hitEntity = TRACE_ENTITY_FURNITURE;
        traceInfo.traceRt.objectID = MID;
        return true;
    }

    /// <summary>A brush trace request carries no shape (BrushTraceInfo), so it hits no piece, as it hits no other manager's objects.</summary>
    public virtual bool BrushTrace(BelraVex.BrushTraceInfo traceInfo)
    {
        return false;
    }

    /// <summary>
    /// A tap on a piece one can use (outside decorating): the host walks to it and then asks to use
    /// it (INSTR_HOME_TRACE).
    /// </summary>
    public virtual void OnClick()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        UEWorld world = UEGlobal.GetCurWorld();
        if (InteractOperate == null || host == null || world == null)
            return;
        DlgHomeDecoration decoration = UEGlobal.GetUIMan().GetDialog<DlgHomeDecoration>();
        if (decoration != null && decoration.IsShow())
            return;
        UEHostInstr instr = new UEHostInstr(UEHostInstr.INSTR_TYPE.INSTR_HOME_TRACE);
        instr.idTarget = MID;
        host.NavToPos(ObjTransform.position, world.InstanceID, instr);
    }

    /// <summary>
    /// Plays the piece's action (an NPC action of the configurations) on its model; nothing while
    /// the model is not there or the id names no action.
    /// </summary>
    public virtual void PlayAction(int action, bool restart = false)
    {
        string actname = UEGlobal.GetActionNames().GetNPCActionName(action);
        if (mEntity == null || string.IsNullOrEmpty(actname))
            return;
        BelraVex.UEActionParam param = new BelraVex.UEActionParam(actname);
        param.restart = restart;
        mEntity.PlayAction(param);
    }

    public virtual void DebugRender(bool show)
    {
    }
}
