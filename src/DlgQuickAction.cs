/*
 * Shows the dialog for the current quick action. Init hides every action panel, finds the one
 * whose type matches the action, sets the title and button text from string keys built from the
 * type name, and hands that panel to the action. The put-on button finishes the action
 * successfully, while the back button finishes it unsuccessfully. The manager's counter runs only
 * while the dialog is enabled.
 */
using System;
using UnityEngine;

public class DlgQuickAction : DlgPanel
{
    [Serializable]
    public class ActionObj
    {
        public UEQuickActionMan.ActionType type;
        public GameObject obj;
    }

    public DlgButton PutOnBtn;
    /// <summary>
    /// Slots are matched by type rather than position, so their order in the inspector does not
    /// matter.
    /// </summary>
    public ActionObj[] ActionObjs = new ActionObj[9];
    public UILabel TitleLabel;
    public UILabel BtnLabel;

    public override void OnInit()
    {
        base.OnInit();

        if(PutOnBtn != null)
        {
            PutOnBtn.SetOnClickCallback(PutOnBtnOnClick);
        }
    }

    public void Init(UEQuickActionBase curAction)
    {
        if(BackButton != null)
        {
            // The back button is visible only from host level 30 upward.
            BackButton.Show(UEGlobal.GetHostPlayerLevel() >= 30);
        }

        if(ActionObjs == null)
            return;

        for (int i = 0; i < ActionObjs.Length; ++i)
        {
            if(ActionObjs[i] != null && ActionObjs[i].obj != null)
            {
                ActionObjs[i].obj.SetActive(false);
            }
        }

        // The enum value is the fallback index when no slot matches. For example, a type with
        // value 3 and no matching slot uses slot 3, if one exists.
        int index = (int)curAction.type;
        for(int i = 0; i < ActionObjs.Length; ++i)
        {
            if(ActionObjs[i] != null && curAction.type == ActionObjs[i].type)
            {
                index = i;
                break;
            }
        }

        if(index >= 0 && index < ActionObjs.Length)
        {
            var actionObj = ActionObjs[index];
            if(actionObj != null)
            {
                if (TitleLabel != null)
                {
                    // Keys are built from the enum name, so each action type needs
                    // QUICK_ACTION_TITLE_ and QUICK_ACTION_BTN_ strings.
                    TitleLabel.text = UEGlobal.GetString("QUICK_ACTION_TITLE_" + curAction.type.ToString());
                }
                if (BtnLabel != null)
                {
                    BtnLabel.text = UEGlobal.GetString("QUICK_ACTION_BTN_" + curAction.type.ToString());
                }

                if (actionObj.obj != null)
                {
                    actionObj.obj.SetActive(true);
                    curAction.SetContent(actionObj.obj);
                }
            }
        }
    }

    private void PutOnBtnOnClick()
    {
        if(UEGlobal.GetQuickActionMan() != null)
        {
            UEGlobal.GetQuickActionMan().FinishCurAction(true);
        }
    }

    /// <summary>
    /// Both the back button and the put-on button finish the current action, passing false here and
    /// true there.
    /// </summary>
    protected override void BackButtonOnClick()
    {
        if (UEGlobal.GetQuickActionMan() != null)
        {
            UEGlobal.GetQuickActionMan().FinishCurAction(false);
        }
    }

    /// <summary>
    /// The manager's counter is resumed while the dialog is enabled and paused in OnDisable.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();

        if (UEGlobal.GetQuickActionMan() != null)
        {
            UEGlobal.GetQuickActionMan().PauseCounter(false);
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        if (UEGlobal.GetQuickActionMan() != null)
        {
            UEGlobal.GetQuickActionMan().PauseCounter(true);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Drops the slot references on destroy.
        ActionObjs = null;
    }
}
