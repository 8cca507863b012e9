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

    public virtual bool RayTrace(BelraVex.UERayTrace traceInfo)
    {
        throw new NotImplementedException();
    }

    public virtual bool BrushTrace(BelraVex.BrushTraceInfo traceInfo)
    {
        throw new NotImplementedException();
    }

    public virtual void OnClick()
    {
        throw new NotImplementedException();
    }

    public virtual void PlayAction(int action, bool loop = false)
    {
        throw new NotImplementedException();
    }

    public virtual void DebugRender(bool show)
    {
    }
}
