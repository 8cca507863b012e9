/*
 * Shows one addon property of an equipment piece as a row with a text label and three visual
 * states: normal, selected and unselectable. A non-negative HavePolishedIndex pins the state to
 * one property; otherwise the owning tab view's selected cell decides it.
 */
using UnityEngine;

//洗练或者涂抹常规属性的选择cell
public class DlgEquipPolishCell : DlgTabCell
{
    public UILabel label;
    //未选正常
    public GameObject normalRoot;
    //选中
    public GameObject selectRoot;
    //未选的不可选
    public GameObject unselectRoot;

    public int AniGroupId = 3;

    private  DlgSimpleTabView parent;

    /// <summary>
    /// Resets the tween group before playing it, so each call restarts the animation from its
    /// beginning.
    /// </summary>
    public void PlayAni()
    {
        UEUITools.ResetTween(this, AniGroupId);
        UEUITools.PlayTween(this, AniGroupId);
    }

    public void Init(DlgEquipPolish.PolishAddonProps addprops, DlgSimpleTabView parent, int HavePolishedIndex)
    {
        // A null property hides the row and leaves its state visuals untouched.
        if (addprops == null)
        {
            Hide();
            return;
        }
        Show();
        if (label != null)
        {
            label.text = addprops.addprop.GetDesc();
        }
        // Without the parent or any of the three state roots, only the label is updated. With
        // HavePolishedIndex 2, the row whose OriginalIndex is 2 shows as selected and every other
        // row shows as unselectable, whatever the parent has selected.
        if (parent != null && normalRoot != null && selectRoot != null && unselectRoot != null)
        {
            //HavePolishedIndex只有当进入界面且未涂抹时有效
            if (HavePolishedIndex >= 0)
            {
                //前两项可选
                if (addprops.OriginalIndex == HavePolishedIndex)
                {
                    normalRoot.active = false;
                    selectRoot.active = true;
                    unselectRoot.active = false;
                }
                else
                {
                    normalRoot.active = false;
                    selectRoot.active = false;
                    unselectRoot.active = true;
                }
            }
            else if (parent.GetSelectedCell() == this)
            {
                // Once no index is pinned, the parent's selected cell decides between the selected
                // and normal states.
                normalRoot.active = false;
                selectRoot.active = true;
                unselectRoot.active = false;
            }
            else
            {
                normalRoot.active = true;
                selectRoot.active = false;
                unselectRoot.active = false;
            }
        }
    }
}
