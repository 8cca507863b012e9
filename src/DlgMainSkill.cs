using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skill buttons of the main screen: button i casts the skill on shortcut i of the normal bar
/// (0 the normal attack). They fold away out of fight and unfold when asked.
/// </summary>
public class DlgMainSkill : DlgChild
{
    public GameObject _skillRoot;       // the skill buttons, shown while unfolded
    public DlgButton[] _skillBtns;      // by shortcut index

    private bool mUnfold;

    public override void OnInit()
    {
        base.OnInit();
        if (_skillBtns == null)
        {
            return;
        }
        for (int i = 0; i < _skillBtns.Length; i++)
        {
            int index = i;
            if (_skillBtns[i] != null)
            {
                _skillBtns[i].SetOnClickCallback(() => OnSkillBtnClick(index));
            }
        }
    }

    // casts the skill on shortcut index of the normal bar
    void OnSkillBtnClick(int index)
    {
        UEShortcutSkill shortcut = UEShortcutMan.Get().GetNormalSCSet().GetShortcut(index) as UEShortcutSkill;
        if (shortcut != null)
        {
            shortcut.Execute(true, true);
        }
    }

    public bool IsUnfold()
    {
        return mUnfold;
    }

    public void Unfold(bool unfold)
    {
        mUnfold = unfold;
        if (_skillRoot != null)
        {
            _skillRoot.SetActive(unfold);
        }
        if (unfold)
        {
            UpdateSkillBtnState(true);
        }
    }

    /// <summary>
    /// A button is enabled while its shortcut holds a learned skill; with showEmpty false the
    /// empty buttons are hidden instead of greyed.
    /// </summary>
    public void UpdateSkillBtnState(bool showEmpty)
    {
        if (_skillBtns == null)
        {
            return;
        }
        UEShortcutSet set = UEShortcutMan.Get().GetNormalSCSet();
        for (int i = 0; i < _skillBtns.Length; i++)
        {
            if (_skillBtns[i] == null)
            {
                continue;
            }
            UEShortcutSkill shortcut = set.GetShortcut(i) as UEShortcutSkill;
            bool learned = shortcut != null && shortcut.GetSkill() != null;
            _skillBtns[i].Show(learned || showEmpty);
            _skillBtns[i].SetEnable(learned, true);
        }
    }
}
