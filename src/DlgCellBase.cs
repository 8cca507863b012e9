/*
 * A selectable grid cell button. Its index is mirrored into an optional label, selection is passed
 * on to SelectChange helpers, and typed components are fetched from a configured array. Init
 * resets selection to false through OnInit, which subclasses can extend.
 */
using UnityEngine;

public class DlgCellBase : DlgButton 
{
    public SelectChange[] _selectChanges;
    public Component[] _cellComponents;

    public UILabel IndexLabel = null;
    public DlgGridViewBase ParentView { get; set; }

    protected int mIndex = 0;
    public int Index
    {
        get
        {
            return mIndex;
        }
        set
        {
            mIndex = value;
            if (IndexLabel != null)
            {
                IndexLabel.text = mIndex.ToString();
            }
        }
    }

    protected bool mSelected = false;
    public bool Selected 
    {
        get
        {
            return mSelected;
        }
        set
        {
            // The setter calls OnSelected even when the value is unchanged, so assigning the same
            // value re-applies the visuals.
            mSelected = value;
            OnSelected(mSelected);
        }
    }

    public virtual void OnSelected(bool isSelected)
    {
        // Gray or hidden cells still store mSelected, but their SelectChange visuals are not
        // updated.
        if (IsGray() || !IsShowInHierarchy())
            return;

        if (_selectChanges != null)
        {
            for (int i = 0; i < _selectChanges.Length; i++)
            {
                if (_selectChanges[i] != null)
                    _selectChanges[i].Select(isSelected);
            }
        }
    }

    public void Init()
    {
        OnInit();
    }

    public virtual void OnInit()
    {
        Selected = false;
    }

    public T GetCellComponent<T>( int index = 0 ) where T:Component
    {
        if( _cellComponents != null && _cellComponents.Length > index && _cellComponents[index] != null )
        {
            // If the slot holds a different component type, the slot's GameObject and its children
            // are searched for T instead. An out-of-range or empty slot returns null.
            T t = _cellComponents[index] as T;
            if( t == null )
            {
                t = UEMonoTools.GetComponentInChildren<T>(_cellComponents[index].gameObject, true, true );
            }
            return t;
        }
        return null;
    }

    public void SetLocalPos(Vector3 localPos)
    {
        transform.localPosition = localPos;
    }

    protected override void Start()
    {
        base.Start();
        mIsAlwaysTick = true;
    }
}
