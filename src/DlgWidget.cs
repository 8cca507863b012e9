/*
 * A dialog whose Init runs the DlgBase setup and then the OnInit hook.
 */
using UnityEngine;

/// <summary>
/// 功能窗口，不常用
/// </summary>
public class DlgWidget : DlgBase
{
    public override void Init()
    {
        base.Init();
        OnInit();
    }

    public virtual void OnInit() { }
}
