/*
 * Base for elements shown above a unit's head, each wrapping one GameObject created through the
 * shared UEHeadDlgMan. Showing, hiding and positioning act directly on that object and do nothing
 * while it is null. Colour, alpha, height, Tick and clear are empty hooks for subclasses to
 * override.
 */
using System;
using UnityEngine;
using BelraVex;
using Object = System.Object;

/// <summary>
/// 头顶蓝图
/// </summary>
public class UEHeadDlgBase
{
    public UEHeadDlgMan HeadDlgMan;

    /// <summary>
    /// Each subclass constructor assigns this from the manager's factory; until then IsShow returns
    /// false and Show and SetLocalPos have no effect.
    /// </summary>
    protected GameObject mDlgObj;

    public UEHeadDlgBase(UEHeadDlgMan headDlgMan)
    {
        HeadDlgMan = headDlgMan;
    }

    /// <summary>
    /// 是否已经显示
    /// </summary>
    /// <returns></returns>
    public virtual bool IsShow()
    {
        if (mDlgObj != null)
        {
            return mDlgObj.activeSelf;
        }
        return false;
    }
    /// <summary>
    /// 设置位置
    /// </summary>
    public virtual void SetLocalPos(Vector3 localPos)
    {
        if(mDlgObj != null)
        {
            mDlgObj.transform.localPosition = localPos;
        }
    }
    /// <summary>
    /// 设置颜色
    /// </summary>
    /// <param name="color"></param>
    public virtual void SetColor(Color color)
    {
        
    }

    public virtual void SetAlpha(float alpha)
    {

    }
    /// <summary>
    /// 显示隐藏
    /// </summary>
    /// <param name="isShow"></param>
    public virtual void Show(bool isShow)
    {
        // The state is compared first, so SetActive is called only when visibility actually
        // changes.
        if (mDlgObj != null && mDlgObj.activeSelf != isShow)
        {
            mDlgObj.SetActive(isShow);
        }
    }
    /// <summary>
    /// 获得高度
    /// </summary>
    /// <returns></returns>
    public virtual float GetHeight()
    {
        // Zero means the element takes no vertical space unless a subclass overrides this.
        return 0;
    }
    /// <summary>
    /// 刷新
    /// </summary>
    public virtual void Tick()
    {

    }

    public virtual void clear()
    {

    }
}
