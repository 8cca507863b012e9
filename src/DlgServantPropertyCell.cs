/*
 * Extends the base servant cell with labels for one servant's fight power, attack, defence and HP.
 * Init lets the base class set up the cell first. It then hides these labels and the level label
 * when the slot is empty (null item), and otherwise fills them from the item's display values.
 */
using UnityEngine;

public class DlgServantPropertyCell : DlgServantCell
{
    /// <summary>
    /// 战斗力
    /// </summary>
    public UILabel FightValue;

    /// <summary>
    /// 攻击力
    /// </summary>
    public UILabel Attack;

    /// <summary>
    /// 防御力
    /// </summary>
    public UILabel Defence;

    /// <summary>
    /// 生命值
    /// </summary>
    public UILabel Hp;

    public override void Init(UEHostServant.ServantItem item, bool isLocked)
    {
        base.Init(item, isLocked);

        FightValue.gameObject.SetActive(item != null);
        Attack.gameObject.SetActive(item != null);
        Defence.gameObject.SetActive(item != null);
        Hp.gameObject.SetActive(item != null);
        LvLabel.gameObject.SetActive(item != null);

        if (item != null)
        {
            FightValue.text = item.GetShowFightPower().ToString();
            Attack.text = item.GetShowAttack().ToString();
            Defence.text = item.GetShowDefence().ToString();
            Hp.text = item.GetShowHP().ToString();
        }
    }
}
