/*
 * Presents the skill stored as the help-hint manager's guide skill. OnShow builds the skill, fills
 * in its name, description, type, icon and position sprite, then plays a preview. OnHide sets the
 * guide skill to -1. Confirm closes this child and the DlgGuidNewSkillCtrl panel; the check button
 * closes it and opens the skill main dialog.
 */
using UnityEngine;

public class DlgGuidNewSkill : DlgChild
{

	public UISprite _skillSp;
    public UILabel _skillName;
    public UILabel _skillDesc;
	public GameObject _main;
    public UILabel _skillType;
    public UISprite _skillPosSp;
	public DlgButton _comfirmBtn;
    public DlgButton _checkBtn;
    public DlgSkillPreview _preview;

	public override void OnInit () 
    {
        base.OnInit();
        if (_comfirmBtn != null)
        {
            _comfirmBtn.SetOnClickCallback(ComfirmClickHandler);
        }

        if (_checkBtn != null)
        {
            _checkBtn.SetOnClickCallback(CheckClickHandler);
        }
	}  
    
	public override void OnShow ()
	{
        base.OnShow();
        if (UEGlobal.GetHelpHintMan() == null)
        {
            return;
        }
        UESkill skill = UESkill.CreateSkill(UEGlobal.GetHelpHintMan().GetGuideSkill());
        if (skill == null)
        {
            return;
        }

        // GetDesc returns all of these through out parameters; only name, outline, type name,
        // action and pos are used below.
        string skillOutline = string.Empty;
        string skillterminus = string.Empty;
        string skillName = string.Empty;
        string skillTypeName = string.Empty;
        string skillAction = string.Empty;
        string pos = string.Empty;
        string mastery = string.Empty;
        bool isPassive;
        skill.GetDesc(out skillOutline, out skillterminus, out skillName, out skillTypeName, out skillAction, out pos, out isPassive, out mastery);

        _skillName.text = skillName;
        _skillDesc.text = skillOutline;
        _skillType.text = skillTypeName;
        UEUITools.SetSpriteName(_skillSp, skill.GetIconName());

        // pos values "0" to "4" map to position sprites 1 to 5; any other value leaves the sprite
        // as it was.
        switch (pos)
        {
            case "0":
                {
                    _skillPosSp.spriteName = "skill_skillposition1_ico";
                    break;
                }
            case "1":
                {
                    _skillPosSp.spriteName = "skill_skillposition2_ico";
                    break;
                }
            case "2":
                {
                    _skillPosSp.spriteName = "skill_skillposition3_ico";
                    break;
                }
            case "3":
                {
                    _skillPosSp.spriteName = "skill_skillposition4_ico";
                    break;
                }
            case "4":
                {
                    _skillPosSp.spriteName = "skill_skillposition5_ico";
                    break;
                }
        }

        // A named action is played directly. Otherwise the preview is driven by the host branch
        // and pos, so pos must parse as an integer here or int.Parse throws.
        if (!string.IsNullOrEmpty(skillAction))
        {
            _preview.PlayActionName(skillAction);
        }
        else
        {
            UEHostPlayer player = UEGlobal.GetHostPlayer();
            if (player != null)
            {
                _preview.PlaySkillPreview(player.Branch, int.Parse(pos), 0);
            }
        }
    }

    public override void OnHide()
    {
        base.OnHide();
        if (UEGlobal.GetHelpHintMan() != null)
        {
            UEGlobal.GetHelpHintMan().SetGuideSkill(-1);
        }
    }

    void ComfirmClickHandler()
    { 
        Close();
        UEGlobal.GetUIMan().GetDialog<DlgGuidNewSkillCtrl>().Close();
    }

    void CheckClickHandler()
    {
        Close();
        UEGlobal.GetUIMan().OpenDialog<DlgSkillMain>(false);
    }
}
