/*
 * Drives one attribute row of an equipment reinforce dialog. SetInfo picks one stat of the
 * equipment and fills three labels: the base value, the current reinforce bonus and the next
 * bonus. It also stores the stat type, the bonus format string and the current bonus as a count-up
 * target. After a reinforce, AddReinforceNum turns the old target into the starting value,
 * computes a new target for the given ratio and picks a step size. Tick then animates the
 * current-bonus label from the old value to the new one. SetNextAttribute refreshes only the
 * next-bonus label. Every method after SetInfo relies on the type and format string that SetInfo
 * stores.
 */
using UnityEngine;

public class DlgEquipReinforceAttribute {
    public GameObject _attributeCon;
    public UILabel _attriBaseLabel;
    public UILabel _attriAddCurrLabel;
    public UILabel _attriNextLabel;

    /// <summary>
    /// Local position that ResetAttriNextLabel writes back to the next-value label.
    /// </summary>
    public Vector3 nextLabelPos = new Vector3();

    /// <summary>
    /// While this stays COUNT, the switches in AddReinforceNum and SetNextAttribute fall to default
    /// and compute nothing.
    /// </summary>
    public IVTR_BASE_PROP _reinforceType = IVTR_BASE_PROP.COUNT;

    /// <summary>
    /// Tick clears this once the shown value reaches its target; no method here sets it to true.
    /// </summary>
    public bool _needTick;
    /// <summary>
    /// Amount added to the shown value on each counting Tick, computed in AddReinforceNum; it is
    /// never 0.
    /// </summary>
    public int _tickLength = 0;
    /// <summary>
    /// Seconds Tick waits before it starts counting. Tick adds Time.deltaTime to currentDelay until
    /// currentDelay reaches this value, and AddReinforceNum resets currentDelay to 0.
    /// </summary>
    private float tickDelay = 0.5f;
    private float currentDelay;

    /// <summary>
    /// The "old" pair is what the current-bonus label shows during the count-up, and the "curren"
    /// pair is the target. The second value of each pair is used only for weapon damage maximum.
    /// </summary>
    private int oldAttriNum1 = 0;
    private int oldAttriNum2 = 0;
    private int currenAttritNum1 = 0;
    private int currenAttritNum2 = 0;

    /// <summary>
    /// Format for the bonus labels. For weapon damage it gets two arguments (min and max);
    /// otherwise it gets one.
    /// </summary>
    private string addStr = string.Empty;

    //设置属性显示
    public void SetInfo(UEIvtrEquip equip, IVTR_BASE_PROP type, float ratio, float nextRatio) {
        if (equip == null) {
            return;
        }
        _attributeCon.SetActive(true);

        _reinforceType = type;

        // Only weapon damage shows a min and max pair, so only that case takes the two-value
        // format.
        if (type == IVTR_BASE_PROP.DMAGE && equip.IsWeapon()) {
            addStr = UEGlobal.GetString("EQUIP_REINFORCE_ADD1");
        }
        else {
            addStr = UEGlobal.GetString("EQUIP_REINFORCE_ADD");
        }

        // GetAddAttribute fills two outputs. The first is shown as the reinforce bonus. The second
        // is added to the raw stat in the base label.
        float fUpgradeRatio = equip.GetUpgradeRatio(equip.DynaData.upgrade_level); //获取强化比率
        int AddbaseAttri = 0;
        int AddUpgradeAttri = 0;

        switch (type) {
            case IVTR_BASE_PROP.DEFENCE:
                equip.GetAddAttribute(equip.EquipProp.defence, ratio, fUpgradeRatio, ref AddbaseAttri, ref AddUpgradeAttri);
                _attriBaseLabel.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_DEFINE"), equip.EquipProp.defence + AddUpgradeAttri);
                _attriAddCurrLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(AddbaseAttri));
                // Becomes the starting point for AddReinforceNum's count-up.
                currenAttritNum1 = BelraVex.UEMathUtil.Ceil(AddbaseAttri);

                // Reuses the same output variables with nextRatio. The current bonus was already
                // copied into the label and the target, so overwriting it here is harmless.
                equip.GetAddAttribute(equip.EquipProp.defence, nextRatio, fUpgradeRatio, ref AddbaseAttri, ref AddUpgradeAttri);
                _attriNextLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(AddbaseAttri));
                break;
            case IVTR_BASE_PROP.HP:
                equip.GetAddAttribute(equip.EquipProp.hpAdded, ratio, fUpgradeRatio, ref AddbaseAttri, ref AddUpgradeAttri);
                _attriBaseLabel.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_HP"), equip.EquipProp.hpAdded + AddUpgradeAttri);
                _attriAddCurrLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(AddbaseAttri));
                currenAttritNum1 = BelraVex.UEMathUtil.Ceil(AddbaseAttri);

                equip.GetAddAttribute(equip.EquipProp.hpAdded, nextRatio, fUpgradeRatio, ref AddbaseAttri, ref AddUpgradeAttri);
                _attriNextLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(AddbaseAttri));
                break;
            case IVTR_BASE_PROP.HIT:
                equip.GetAddAttribute(equip.EquipProp.hit, ratio, fUpgradeRatio, ref AddbaseAttri, ref AddUpgradeAttri);
                _attriBaseLabel.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_HIT"), equip.EquipProp.hit + AddUpgradeAttri);
                _attriAddCurrLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(AddbaseAttri));
                currenAttritNum1 = BelraVex.UEMathUtil.Ceil(AddbaseAttri);

                equip.GetAddAttribute(equip.EquipProp.hit, nextRatio, fUpgradeRatio, ref AddbaseAttri, ref AddUpgradeAttri);
                _attriNextLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(AddbaseAttri));
                break;
            case IVTR_BASE_PROP.DODGE:
                equip.GetAddAttribute(equip.EquipProp.dodge, ratio, fUpgradeRatio, ref AddbaseAttri, ref AddUpgradeAttri);
                _attriBaseLabel.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_DODGE"), equip.EquipProp.dodge + AddUpgradeAttri);
                _attriAddCurrLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(AddbaseAttri));
                currenAttritNum1 = BelraVex.UEMathUtil.Ceil(AddbaseAttri);

                equip.GetAddAttribute(equip.EquipProp.dodge, nextRatio, fUpgradeRatio, ref AddbaseAttri, ref AddUpgradeAttri);
                _attriNextLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(AddbaseAttri));
                break;
            case IVTR_BASE_PROP.DMAGE:
                // Weapons compute min and max damage separately. Other equipment uses average
                // damage as a single value.
                if (equip.IsWeapon()) {
                    int AddMinbaseAttri = 0;
                    int AddMaxBaseAttri = 0;
                    int AddMinGradeAttri = 0;
                    int AddMaxGradeAttri = 0;

                    equip.GetAddAttribute(equip.EquipProp.damageMin, ratio, fUpgradeRatio, ref AddMinbaseAttri, ref AddMinGradeAttri);
                    equip.GetAddAttribute(equip.EquipProp.damageMax, ratio, fUpgradeRatio, ref AddMaxBaseAttri, ref AddMaxGradeAttri);
                    _attriBaseLabel.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_ATTACK"),
                        equip.EquipProp.damageMin + AddMinGradeAttri, equip.EquipProp.damageMax + AddMaxGradeAttri);
                    _attriAddCurrLabel.text = string.Format(addStr,
                        AddMinbaseAttri, AddMaxBaseAttri);
                    // Both targets are set only on this path. The non-weapon damage path leaves
                    // currenAttritNum2 as it was.
                    currenAttritNum1 = AddMinbaseAttri;
                    currenAttritNum2 = AddMaxBaseAttri;

                    equip.GetAddAttribute(equip.EquipProp.damageMin, nextRatio, fUpgradeRatio, ref AddMinbaseAttri, ref AddMinGradeAttri);
                    equip.GetAddAttribute(equip.EquipProp.damageMax, nextRatio, fUpgradeRatio, ref AddMaxBaseAttri, ref AddMaxGradeAttri);
                    _attriNextLabel.text = string.Format(addStr, AddMinbaseAttri, AddMaxBaseAttri);
                }
                else {
                    int AddbaseAttri1 = 0;
                    int AddUpgradeAttri1 = 0;
                    equip.GetAddAttribute(equip.EquipProp.damageAvg, ratio, fUpgradeRatio, ref AddbaseAttri1, ref AddUpgradeAttri1);
                    _attriBaseLabel.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_ATTACK1"), equip.EquipProp.damageAvg + AddUpgradeAttri1);
                    _attriAddCurrLabel.text = string.Format(addStr, AddbaseAttri1);
                    currenAttritNum1 = AddbaseAttri1;

                    equip.GetAddAttribute(equip.EquipProp.damageAvg, nextRatio, fUpgradeRatio, ref AddbaseAttri1, ref AddUpgradeAttri1);
                    _attriNextLabel.text = string.Format(addStr, AddbaseAttri1);
                }
                break;
            default:
                break;
        }

        // A nextRatio of 0 means there is no next level, so the next label gets "--" in place of
        // the values computed above. Damage passes two placeholders so a two-value format is
        // filled.
        if (nextRatio == 0) {
            if (type == IVTR_BASE_PROP.DMAGE) {
                _attriNextLabel.text = string.Format(addStr, "--", "--");
            }
            else {
                _attriNextLabel.text = string.Format(addStr, "--");
            }
        }
    }

    //增加强化数值 传下个增幅比例
    public void AddReinforceNum(UEIvtrEquip equip ,float ratio) {

        // The targets shown until now become the starting values of the count-up that Tick runs.
        oldAttriNum1 = currenAttritNum1;
        oldAttriNum2 = currenAttritNum2;

        float fUpgradeRatio = equip.GetUpgradeRatio(equip.DynaData.upgrade_level); //获取强化比率
        int AddbaseAttri = 0;
        int AddUpgradeAttri = 0;

        switch (_reinforceType) {
            case IVTR_BASE_PROP.DEFENCE:
                // Writes the new bonus straight into the target; the second output goes to a
                // scratch variable.
                equip.GetAddAttribute(equip.EquipProp.defence, ratio, fUpgradeRatio, ref currenAttritNum1, ref AddbaseAttri);
                break;
            case IVTR_BASE_PROP.HP:
                equip.GetAddAttribute(equip.EquipProp.hpAdded, ratio, fUpgradeRatio, ref currenAttritNum1, ref AddbaseAttri);
                break;
            case IVTR_BASE_PROP.HIT:
                equip.GetAddAttribute(equip.EquipProp.hit, ratio, fUpgradeRatio, ref currenAttritNum1, ref AddbaseAttri);
                break;
            case IVTR_BASE_PROP.DODGE:
                equip.GetAddAttribute(equip.EquipProp.dodge, ratio, fUpgradeRatio, ref currenAttritNum1, ref AddbaseAttri);
                break;
            case IVTR_BASE_PROP.DMAGE:
                if (equip.IsWeapon()) {
                    equip.GetAddAttribute(equip.EquipProp.damageMin, ratio, fUpgradeRatio, ref currenAttritNum1, ref AddbaseAttri);
                    equip.GetAddAttribute(equip.EquipProp.damageMax, ratio, fUpgradeRatio, ref currenAttritNum2, ref AddUpgradeAttri);
                }
                else {
                    equip.GetAddAttribute(equip.EquipProp.damageAvg, ratio, fUpgradeRatio, ref currenAttritNum1, ref AddbaseAttri);
                }
                break;
            default:
                break;
        }

        // The step size comes from the first value only. Example: going from 40 to 100 gives
        // (100-40)/20 = 3, so 20 ticks. Going from 40 to 45 gives 0, which is forced up to 1.
        // Going from 100 to 80 gives -1, which stays; Tick then clamps to 80 on its first counting
        // call. For weapon damage the max value moves by the same step and is clamped when it
        // overshoots.
        _tickLength = (currenAttritNum1 - oldAttriNum1) / 20;
        if (_tickLength == 0) {
            _tickLength = 1;
        }

        // Restarts the wait so counting begins tickDelay seconds after this call.
        currentDelay = 0;
    }

    /// <summary>
    /// Recomputes only the next-bonus label for a new ratio, using the type and format stored by
    /// SetInfo. The count-up targets are not touched.
    /// </summary>
    public void SetNextAttribute(UEIvtrEquip equip,  float nextRatio) {
        if (nextRatio == 0) {
            if (_reinforceType == IVTR_BASE_PROP.DMAGE) {
                _attriNextLabel.text = string.Format(addStr, "--", "--");
            }
            else {
                _attriNextLabel.text = string.Format(addStr, "--");
            }
            return;
        }

        float fUpgradeRatio = equip.GetUpgradeRatio(equip.DynaData.upgrade_level); //获取强化比率
        int nextAdd = 0;
        // nextMaxAdd is filled only in the weapon damage branch. The single-value formats ignore it.
        int nextMaxAdd = 1;
        int AddbaseAttri = 0;
        int AddUpgradeAttri = 0;

        switch (_reinforceType) {
            case IVTR_BASE_PROP.DEFENCE:
                equip.GetAddAttribute(equip.EquipProp.defence, nextRatio, fUpgradeRatio, ref nextAdd, ref AddbaseAttri);
                _attriNextLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(nextAdd));
                break;
            case IVTR_BASE_PROP.HP:
                equip.GetAddAttribute(equip.EquipProp.hpAdded, nextRatio, fUpgradeRatio, ref nextAdd, ref AddbaseAttri);
                _attriNextLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(nextAdd));
                break;
            case IVTR_BASE_PROP.HIT:
                equip.GetAddAttribute(equip.EquipProp.hit, nextRatio, fUpgradeRatio, ref nextAdd, ref AddbaseAttri);
                _attriNextLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(nextAdd));
                break;
            case IVTR_BASE_PROP.DODGE:
                equip.GetAddAttribute(equip.EquipProp.dodge, nextRatio, fUpgradeRatio, ref nextAdd, ref AddbaseAttri);
                _attriNextLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(nextAdd));
                break;
            case IVTR_BASE_PROP.DMAGE:
                if (equip.IsWeapon()) {
                    equip.GetAddAttribute(equip.EquipProp.damageMin, nextRatio, fUpgradeRatio, ref nextAdd, ref AddbaseAttri);
                    equip.GetAddAttribute(equip.EquipProp.damageMax, nextRatio, fUpgradeRatio, ref nextMaxAdd, ref AddUpgradeAttri);
                    _attriNextLabel.text = string.Format(addStr, nextAdd, nextMaxAdd);
                }
                else {
                    equip.GetAddAttribute(equip.EquipProp.damageAvg, nextRatio, fUpgradeRatio, ref nextAdd, ref AddbaseAttri);
                    _attriNextLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(nextAdd));
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The calls before tickDelay has elapsed only accumulate time. After that, each call moves the
    /// shown value one step toward the target. Example: from 40 to 100 with step 7, the label shows
    /// 47, 54 … 96, then 103 is clamped to 100. The next call sees the match and clears _needTick.
    /// </summary>
    public void Tick() {
        if (currentDelay < tickDelay) {
            currentDelay += Time.deltaTime;
            return;
        }

        if (_reinforceType == IVTR_BASE_PROP.DMAGE) {
            // For damage, counting ends only when both the min and the max value have reached
            // their targets.
            if (oldAttriNum1 == currenAttritNum1 && oldAttriNum2 == currenAttritNum2) {
                _needTick = false;
                return;
            }

            if (oldAttriNum1 < currenAttritNum1) {
                oldAttriNum1 += _tickLength;
            }
            if (oldAttriNum2 < currenAttritNum2) {
                oldAttriNum2 += _tickLength;
            }
            // Clamps an overshoot from the last step. It also snaps a decreasing value straight to
            // its target, because the increment branch above runs only while the value is below
            // the target.
            if(oldAttriNum1 > currenAttritNum1) {
                oldAttriNum1 = currenAttritNum1;
            }

            if (oldAttriNum2 > currenAttritNum2) {
                oldAttriNum2 = currenAttritNum2;
            }

            _attriAddCurrLabel.text = string.Format(addStr, oldAttriNum1, oldAttriNum2);
        }
        else {
            if (oldAttriNum1 == currenAttritNum1) {
                _needTick = false;
                return;
            }

            if (oldAttriNum1 < currenAttritNum1) {
                oldAttriNum1 += _tickLength;
            }

            if (oldAttriNum1 > currenAttritNum1) {
                oldAttriNum1 = currenAttritNum1;
            }

            _attriAddCurrLabel.text = string.Format(addStr, oldAttriNum1);
        }
    }

    /// <summary>
    /// Puts the next-value label back at nextLabelPos and makes it fully opaque again.
    /// </summary>
    public void ResetAttriNextLabel() {
        _attriNextLabel.transform.localPosition = nextLabelPos;
        _attriNextLabel.alpha = 1;
    }
}
