/*
 * A lazily created singleton that owns six pools of up to ten decals each and sends each BubbleArg
 * to exactly one of them according to its flags. ShowBubbleDecal tests flags in a fixed order, and
 * the first match wins. Release clears every pool and drops the singleton, so the next GetInstance
 * builds fresh, empty pools. The shared UEBubbleDecal.DecalRoot is left in place.
 */
using UnityEngine;

public class UEBubbleDecalMan
{
	private static UEBubbleDecalMan instance;

	public UEBubbleDecalList NumDecalList;

	public UEBubbleDecalList SelfNumDecalList;

	public UEBubbleDecalList CritDecalList;

	public UEBubbleDecalList OtherDecalList;

	public UEBubbleDecalList MoneyDecalList;

	public UEBubbleDecalList BuffDecalList;

	private UEBubbleDecalMan()
	{
		this.NumDecalList = new UEBubbleDecalList(10, UEBubbleDecal.DecalType.num);
		this.SelfNumDecalList = new UEBubbleDecalList(10, UEBubbleDecal.DecalType.num);
		this.CritDecalList = new UEBubbleDecalList(10, UEBubbleDecal.DecalType.Crit);
		this.OtherDecalList = new UEBubbleDecalList(10, UEBubbleDecal.DecalType.other);
		this.MoneyDecalList = new UEBubbleDecalList(10, UEBubbleDecal.DecalType.money);
		this.BuffDecalList = new UEBubbleDecalList(10, UEBubbleDecal.DecalType.buff);
	}

	/// <summary>
	/// Creates the manager on first call, and again on the first call after Release.
	/// </summary>
	public static UEBubbleDecalMan GetInstance()
	{
		if (UEBubbleDecalMan.instance == null)
		{
			UEBubbleDecalMan.instance = new UEBubbleDecalMan();
		}
		return UEBubbleDecalMan.instance;
	}

	public void ShowBubbleDecal(UEBubbleDecalList.BubbleArg arg)
	{
		// Damage and miss are checked first, so SKILL_DAMAGE|CRITICAL_STRIKE goes to a numeric
		// list, not CritDecalList. Within this branch, bubbles whose _idFrom equals the host
		// player id use NumDecalList and all others use SelfNumDecalList.
		if ((arg._type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_SKILL_DAMAGE) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN || (arg._type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_HITMISSED) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN)
		{
			if (arg._idFrom == UEGlobal.GetHostPlayerID())
			{
				this.NumDecalList.BubbleText(arg);
			}
			else
			{
				this.SelfNumDecalList.BubbleText(arg);
			}
		}
		else if ((arg._type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_BLOCK) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN)
		{
			this.OtherDecalList.BubbleText(arg);
		}
		else if ((arg._type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_PIERCE) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN || (arg._type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_CRITICAL_STRIKE) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN)
		{
			this.CritDecalList.BubbleText(arg);
		}
		else if ((arg._type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_GAIN_MONEY) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN)
		{
			this.MoneyDecalList.BubbleText(arg);
		}
		else if ((arg._type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_BUFF) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN || (arg._type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_HEAL) != UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN)
		{
			this.BuffDecalList.BubbleText(arg);
		}
		else
		{
			// EXP, warnings, MP gain, direct hit and any other flags without a dedicated pool end
			// up here.
			this.OtherDecalList.BubbleText(arg);
		}
	}

	/// <summary>
	/// Each field is nulled after its Clear, so calling Release a second time on the same instance
	/// throws. Call it once, then use GetInstance for a new manager.
	/// </summary>
	public void Release()
	{
		this.NumDecalList.Clear();
		this.NumDecalList = null;
		this.SelfNumDecalList.Clear();
		this.SelfNumDecalList = null;
		this.CritDecalList.Clear();
		this.CritDecalList = null;
		this.OtherDecalList.Clear();
		this.OtherDecalList = null;
		this.MoneyDecalList.Clear();
		this.MoneyDecalList = null;
		this.BuffDecalList.Clear();
		this.BuffDecalList = null;
		UEBubbleDecalMan.instance = null;
	}
}
