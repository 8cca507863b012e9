/*
 * Base for showing a scene entity inside a UI 3D viewport. Init stores the entity and sets a wait
 * flag. Each Tick asks IsObjectLoaded, which is false here and overridden by subclasses, and on
 * the first loaded tick it attaches the entity's object under _parent, adds mOffset, shows it and
 * enables drag rotation. On close the entity is deleted through Release, or hidden and passed to
 * OnCacheEntity when Init was told not to release it. OnEnable calls the PlayDefaultAction hook.
 */
using UnityEngine;
using BelraVex;

//其他角色形象
public class DlgDemoObject : Dlg3DViewPort
{
    public GameObject _parent;
    public GameObject _rotateCollider;
    
    protected UEActorEntity mEntity;
    
    /// <summary>
    /// True from Init until the first Tick that sees the model loaded, so the attach steps run once
    /// per Init.
    /// </summary>
    protected bool          mWaitForModelLoaded;

    protected Vector3 mOffset = Vector3.zero;

    /// <summary>
    /// False keeps the entity alive on close; it is hidden and cached instead of deleted.
    /// </summary>
    protected bool mReleaseEntityOnClose = true;

    public void Init(UEActorEntity entity, bool releaseEntityOnClose = true)
    {
        this.mEntity = entity;
        mWaitForModelLoaded = true;
        mReleaseEntityOnClose = releaseEntityOnClose;
    }
    
    public override void OnClose()
    {
        if (mEntity != null)
        {
            if (mReleaseEntityOnClose)
            {
                Release();
            }
            else
            {
                mEntity.Visible = false;
                OnCacheEntity();
            }
        }
        base.OnClose();
    }

    protected virtual void OnCacheEntity()
    {
        // Detaches the kept entity from its parent.
        mEntity.Parent = null;
    }

    protected override void Tick()
    {
        base.Tick();

        if (mEntity != null && mWaitForModelLoaded && IsObjectLoaded())
        {
            mWaitForModelLoaded = false;

            // Attached under _parent first, so mOffset is added to the local position that this
            // call leaves.
            UEMonoTools.SetChildIdentity(_parent, GetGameObject(),false);
            GetGameObject().transform.localPosition += mOffset;
            mEntity.Visible = true;
            SetRotateOnDrag();
        }
    }

    protected virtual GameObject GetGameObject()
    {
        if (mEntity != null)
        {
            return mEntity.GameObject;
        }

        return null;
    }

    public void SetOffset(Vector3 offset)
    {
        mOffset = offset;
    }
    
    protected virtual bool IsObjectLoaded()
    {
        return false;
    }
        
    //可以左右拖拽旋转
    public void SetRotateOnDrag()
    {
        // Mesh colliders under this object are removed before the drag collider is switched on.
        UEMonoTools.RemoveComponentsInChildren<MeshCollider>(gameObject, false, true);
        if (_rotateCollider != null && _rotateCollider.GetComponent<BoxCollider>() == null)
            UELogMan.LogError("_rotateCollider.GetComponent<BoxCollider>() == null");

        if (_rotateCollider != null)
        {
            _rotateCollider.SetActive(true);
            var sp = UEMonoTools.GetOrAddComponent<SpinWithMouse>(_rotateCollider);
            // SpinWithMouse turns the displayed model; GetGameObject is only non-null here when
            // the entity has loaded.
            sp.target = GetGameObject().transform;
        }
    }
    /// <summary>
    /// 设置渲染层级
    /// </summary>
    public override void ResetLayer()
    {
        base.ResetLayer();

        if (_rotateCollider != null)
        {
            DlgRoot.SetViewByCamera(_rotateCollider.gameObject, DlgCamLayer.UI_2D);
        }
    }


    protected override void OnEnable()
    {
        base.OnEnable();
        PlayDefaultAction();
    }

    protected virtual void PlayDefaultAction()
    {

    }

    public void SetScale(float scale)
    {
        // A scale of 0 is ignored; any other value is applied evenly, so 1.5 gives (1.5, 1.5,
        // 1.5).
        if (_parent != null && scale != 0)
        {
            _parent.transform.localScale = Vector3.one*scale;
        }
    }

    /// <summary>
    /// 释放
    /// </summary>
    public virtual void Release()
    {
        // mEntity is cleared here, so a later OnClose does not delete the same entity again.
        if (BelraVex.BelraVexRoot.Scene != null)
            BelraVex.BelraVexRoot.Scene.DelEntity(mEntity);
        mEntity = null;
    }

}
