/*
 * Shows one reinforced attribute of an equipment item as a base value, the current added value and
 * the next-level added value, and counts the added value up after a reinforce. SetInfo fills all
 * three labels and records the current bonus. AddReinforceNum then sets a new target and a step
 * size. Tick accumulates Time.deltaTime, so it is meant to be called every frame while _needTick
 * holds; it waits half a second and then moves the shown number toward the target. Damage on a
 * weapon is a min-max pair and uses two counters, while every other attribute uses one.
 */
using UnityEngine;

public class DlgEquipUpgradeAttribute
{
	public GameObject AttributeCon;

	public UILabel AttriBaseLabel;

	public UILabel AttriAddCurrLabel;

	public UILabel AttriNextLabel;

	public Vector3 nextLabelPos;

	/// <summary>
	/// Cleared by Tick once the shown number reaches its target; nothing in this class sets it to
	/// true.
	/// </summary>
	public bool _needTick;

	/// <summary>
	/// Amount added to the shown bonus on each Tick step, and never 0 after AddReinforceNum.
	/// </summary>
	public int _tickLength;

	/// <summary>
	/// COUNT until SetInfo picks an attribute; with COUNT, the switch in AddReinforceNum matches no
	/// case.
	/// </summary>
	public IVTR_BASE_PROP _reinforceType = IVTR_BASE_PROP.COUNT;

	private float currentDelay;

	/// <summary>
	/// Seconds that Tick waits after AddReinforceNum before the count-up starts.
	/// </summary>
	private float tickDelay = 0.5f;

	private string addStr = string.Empty;

	private bool isWeaponEquip;

	/// <summary>
	/// The "old" numbers are the values shown during the count-up, and the "curren" numbers are
	/// their targets. The second number of each pair is used only for a weapon's maximum damage.
	/// </summary>
	private int oldAttriNum1;

	private int oldAttriNum2;

	private int currenAttritNum1;

	private int currenAttritNum2;

	public void SetInfo(UEIvtrEquip equip, IVTR_BASE_PROP type, float ratio, float nextRatio)
	{
		if (null == equip)
		{
			return;
		}
		AttributeCon.SetActive(true);
		_reinforceType = type;
		isWeaponEquip = equip.IsWeapon();
		// Weapon damage is shown as a min-max pair, so it needs the format string with two
		// placeholders.
		if (IVTR_BASE_PROP.DMAGE == type && equip.IsWeapon())
		{
			addStr = UEGlobal.GetString("EQUIP_UPGRADE_ADD1");
		}
		else
		{
			addStr = UEGlobal.GetString("EQUIP_UPGRADE_ADD");
		}
		// GetAddAttribute fills two outputs by ref. The first is added to the base stat for the
		// base label, and the second is shown as the added amount.
		float reinforceRatioChanged = equip.EquipProp.reinforceRatioChanged;
		int attri1 = 0;
		int attri2 = 0;
		switch (type)
		{
		case IVTR_BASE_PROP.DEFENCE:
			equip.GetAddAttribute(equip.EquipProp.defence, reinforceRatioChanged, ratio, ref attri1, ref attri2);
			AttriBaseLabel.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_DEFINE"), equip.EquipProp.defence + attri1);
			AttriAddCurrLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(attri2));
			// Stores the shown bonus as the starting point for the count-up in AddReinforceNum.
			currenAttritNum1 = BelraVex.UEMathUtil.Ceil(attri2);
			// The same outputs are reused with the next-level ratio, and only the second one feeds
			// the next label.
			equip.GetAddAttribute(equip.EquipProp.defence, reinforceRatioChanged, nextRatio, ref attri1, ref attri2);
			AttriNextLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(attri2));
			break;
		case IVTR_BASE_PROP.HP:
			equip.GetAddAttribute(equip.EquipProp.hpAdded, reinforceRatioChanged, ratio, ref attri1, ref attri2);
			AttriBaseLabel.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_HP"), equip.EquipProp.hpAdded + attri1);
			AttriAddCurrLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(attri2));
			currenAttritNum1 = BelraVex.UEMathUtil.Ceil(attri2);
			equip.GetAddAttribute(equip.EquipProp.hpAdded, reinforceRatioChanged, nextRatio, ref attri1, ref attri2);
			AttriNextLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(attri2));
			break;
		case IVTR_BASE_PROP.HIT:
			equip.GetAddAttribute(equip.EquipProp.hit, reinforceRatioChanged, ratio, ref attri1, ref attri2);
			AttriBaseLabel.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_HIT"), equip.EquipProp.hit + attri1);
			AttriAddCurrLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(attri2));
			currenAttritNum1 = BelraVex.UEMathUtil.Ceil(attri2);
			equip.GetAddAttribute(equip.EquipProp.hit, reinforceRatioChanged, nextRatio, ref attri1, ref attri2);
			AttriNextLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(attri2));
			break;
		case IVTR_BASE_PROP.DODGE:
			equip.GetAddAttribute(equip.EquipProp.dodge, reinforceRatioChanged, ratio, ref attri1, ref attri2);
			AttriBaseLabel.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_DODGE"), equip.EquipProp.dodge + attri1);
			AttriAddCurrLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(attri2));
			currenAttritNum1 = BelraVex.UEMathUtil.Ceil(attri2);
			equip.GetAddAttribute(equip.EquipProp.dodge, reinforceRatioChanged, nextRatio, ref attri1, ref attri2);
			AttriNextLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(attri2));
			break;
		case IVTR_BASE_PROP.DMAGE:
			if (equip.IsWeapon())
			{
				int attri3 = 0;
				int attri4 = 0;
				int attri5 = 0;
				int attri6 = 0;
				// Min and max are computed separately, each into its own pair of outputs: attri3
				// and attri4 feed the base label, and attri5 and attri6 feed the added labels.
				equip.GetAddAttribute(equip.EquipProp.damageMin, reinforceRatioChanged, ratio, ref attri3, ref attri5);
				equip.GetAddAttribute(equip.EquipProp.damageMax, reinforceRatioChanged, ratio, ref attri4, ref attri6);
				AttriBaseLabel.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_ATTACK"), equip.EquipProp.damageMin + attri3, equip.EquipProp.damageMax + attri4);
				AttriAddCurrLabel.text = string.Format(addStr, attri5, attri6);
				currenAttritNum1 = attri3;
				currenAttritNum2 = attri4;
				equip.GetAddAttribute(equip.EquipProp.damageMin, reinforceRatioChanged, nextRatio, ref attri3, ref attri5);
				equip.GetAddAttribute(equip.EquipProp.damageMax, reinforceRatioChanged, nextRatio, ref attri4, ref attri6);
				AttriNextLabel.text = string.Format(addStr, attri5, attri6);
			}
			else
			{
				int attri7 = 0;
				int attri8 = 0;
				equip.GetAddAttribute(equip.EquipProp.damageAvg, reinforceRatioChanged, ratio, ref attri7, ref attri8);
				AttriBaseLabel.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_ATTACK1"), equip.EquipProp.damageAvg + attri7);
				AttriAddCurrLabel.text = string.Format(addStr, attri8);
				currenAttritNum1 = attri7;
				equip.GetAddAttribute(equip.EquipProp.damageAvg, reinforceRatioChanged, nextRatio, ref attri7, ref attri8);
				AttriNextLabel.text = string.Format(addStr, attri8);
			}
			break;
		}
		// A next ratio of zero replaces whatever the switch wrote with dashes. For non-weapon
		// damage the format has one placeholder, and string.Format ignores the extra argument.
		if (nextRatio == 0f)
		{
			if (IVTR_BASE_PROP.DMAGE == type)
			{
				AttriNextLabel.text = string.Format(addStr, "--", "--");
			}
			else
			{
				AttriNextLabel.text = string.Format(addStr, "--");
			}
		}
	}

	/// <summary>
	/// Replaces the next-level text with the EQUIP_UPGRADE_MAX string, formatted with nextLv.
	/// </summary>
	public void SpecialSetNextAttri(int nextLv)
	{
		if (AttriNextLabel != null)
		{
			AttriNextLabel.text = string.Format(UEGlobal.GetString("EQUIP_UPGRADE_MAX"), nextLv.ToString());
		}
	}

	public void AddReinforceNum(UEIvtrEquip.ENHANCE_PROPERTY equipProp, float ratio)
	{
		// The current bonus becomes the start of the count-up before it is replaced by the new
		// target below.
		oldAttriNum1 = currenAttritNum1;
		oldAttriNum2 = currenAttritNum2;
		switch (_reinforceType)
		{
		case IVTR_BASE_PROP.DEFENCE:
			// The new target is the stat scaled by ratio and passed through UEMathUtil.Ceil.
			currenAttritNum1 = BelraVex.UEMathUtil.Ceil((float)equipProp.defence * ratio);
			break;
		case IVTR_BASE_PROP.HP:
			currenAttritNum1 = BelraVex.UEMathUtil.Ceil((float)equipProp.hpAdded * ratio);
			break;
		case IVTR_BASE_PROP.HIT:
			currenAttritNum1 = BelraVex.UEMathUtil.Ceil((float)equipProp.hit * ratio);
			break;
		case IVTR_BASE_PROP.DODGE:
			currenAttritNum1 = BelraVex.UEMathUtil.Ceil((float)equipProp.dodge * ratio);
			break;
		case IVTR_BASE_PROP.DMAGE:
			if (isWeaponEquip)
			{
				currenAttritNum1 = BelraVex.UEMathUtil.Ceil((float)equipProp.damageMin * ratio);
				currenAttritNum2 = BelraVex.UEMathUtil.Ceil((float)equipProp.damageMax * ratio);
			}
			else
			{
				currenAttritNum1 = BelraVex.UEMathUtil.Ceil((float)equipProp.damageAvg * ratio);
			}
			break;
		}
		// The step is one twentieth of the rise, using integer division. For example, going from
		// 40 to 100 gives 3 per step. Any change smaller than 20, up or down, gives 0, which is
		// raised to 1. The same step also drives the second counter.
		_tickLength = (currenAttritNum1 - oldAttriNum1) / 20;
		if (_tickLength == 0)
		{
			_tickLength = 1;
		}
		// Restarts the half-second wait in Tick.
		currentDelay = 0f;
	}

	public void Tick()
	{
		// Until tickDelay seconds have passed since AddReinforceNum, only the timer advances.
		if (currentDelay < tickDelay)
		{
			currentDelay += Time.deltaTime;
		}
		else if (IVTR_BASE_PROP.DMAGE == _reinforceType)
		{
			// Stops once both counters have reached their targets.
			if (oldAttriNum1 == currenAttritNum1 && oldAttriNum2 == currenAttritNum2)
			{
				_needTick = false;
				return;
			}
			if (oldAttriNum1 < currenAttritNum1)
			{
				oldAttriNum1 += _tickLength;
			}
			if (oldAttriNum2 < currenAttritNum2)
			{
				oldAttriNum2 += _tickLength;
			}
			// Clamps any overshoot from the last step, and reaches a target below the shown value
			// in a single step.
			if (oldAttriNum1 > currenAttritNum1)
			{
				oldAttriNum1 = currenAttritNum1;
			}
			if (oldAttriNum2 > currenAttritNum2)
			{
				oldAttriNum2 = currenAttritNum2;
			}
			AttriAddCurrLabel.text = string.Format(addStr, oldAttriNum1, oldAttriNum2);
		}
		else
		{
			// Single-counter form of the damage steps above, used for every other attribute.
			if (oldAttriNum1 == currenAttritNum1)
			{
				_needTick = false;
				return;
			}
			if (oldAttriNum1 < currenAttritNum1)
			{
				oldAttriNum1 += _tickLength;
			}
			if (oldAttriNum1 > currenAttritNum1)
			{
				oldAttriNum1 = currenAttritNum1;
			}
			AttriAddCurrLabel.text = string.Format(addStr, oldAttriNum1);
		}
	}

	/// <summary>
	/// Moves the next-level label back to nextLabelPos and restores full opacity.
	/// </summary>
	public void ResetAttriNextLabel()
	{
		AttriNextLabel.transform.localPosition = nextLabelPos;
		AttriNextLabel.alpha = 1f;
	}
}
