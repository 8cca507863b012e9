/*
 * Stores the target, sacrifice, token and altar of a help request through SetHelpInfo and names
 * the target and altar. Until SetHelpInfo runs, the help button does nothing; after it, the button
 * sends the stored target and token and closes the dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A league member asks for help at their sacrifice (HelpSacrifice_Re with the help details):
/// the altar and sacrifice shown, and the button that helps (HelpSacrifice with their token).
/// </summary>
public class DlgLeagueSacrificeAssist : DlgPanel
{
    public UILabel _targetLabel;
    public UILabel _altarLabel;
    public DlgButton _helpBtn;

    private long mTargetId;
    private int mSacrificeTid;
    private int mToken;
    private int mAltarId;

    public long TargetId
    {
        get { return mTargetId; }
    }

    public override void OnInit()
    {
        base.OnInit();
        if (_helpBtn != null)
        {
            _helpBtn.SetOnClickCallback(OnHelpClick);
        }
    }

    /// <summary>
    /// The values arrive untyped and are converted. A null becomes 0, so a missing target leaves
    /// mTargetId at 0 and the help click returns early.
    /// </summary>
    public void SetHelpInfo(object target_rid, object sacrifice_tid, object token, object altar_id)
    {
        mTargetId = Convert.ToInt64(target_rid);
        mSacrificeTid = Convert.ToInt32(sacrifice_tid);
        mToken = Convert.ToInt32(token);
        mAltarId = Convert.ToInt32(altar_id);
        if (_targetLabel != null)
        {
            _targetLabel.text = UEGlobal.GetPlayerName(mTargetId);
        }
        if (_altarLabel != null)
        {
            UESacrificeMan man = UEGlobal.GetSacrificeMan();
            ALTAR_CONFIG altar = man != null ? man.GetAltarConfigByIndex(mAltarId) : null;
            // When no altar config exists for the index, the label shows the sacrifice template id
            // instead.
            _altarLabel.text = altar != null ? altar.name : mSacrificeTid.ToString();
        }
    }

    private void OnHelpClick()
    {
        if (mTargetId <= 0)
        {
            return;
        }
        // The token goes back unchanged with the target's id. The dialog closes only after a send.
        UEC2SDlv.HelpSacrifice(mTargetId, mToken);
        Close();
    }
}
