/*
 * Shows the player's marriage status on a child panel. RefreshUI switches nodes for the single,
 * engaged, engagement-removal, married and divorcing states, and sets the wedding type and the
 * level ring icon. Spouse icon and name may not be cached yet, so OnShow tries once and Tick keeps
 * retrying through two flags until each succeeds, asking for the spouse's brief info when it is
 * missing. A counter in Tick refreshes the couple-go cooldown label, and the couple-go button runs
 * a series of checks before a progress bar whose callback sends the travel command.
 */
using UnityEngine;

public class DlgHostMarryInfo : DlgChild
{
	public GameObject SingleNode = null;
	public GameObject UnSingleNode = null;
	public GameObject EngagedNode = null;
	public GameObject EngagedRemoveFlag = null;
	public GameObject EngagedNormalFlag = null;
	public GameObject MarriedNode = null;
	public GameObject MarriedRemoveFlag = null;

	public UILabel       SpouseNameLabel = null;
	public UISprite      SpouseIcon      = null;
	public UILabel       WedTypeLabel    = null;

	public DlgButton     MarryStateBtn   = null;
	public UISprite      MarryLvSp       = null;
	public DlgButton     CoupleGoBtn     = null;
	public UILabel       CoolDownLabel   = null;

	/// <summary>
	/// Each flag stays true until its spouse icon or name has been filled in; Tick retries while it
	/// is set.
	/// </summary>
	private bool mNoSpouseInfo = false;
	private bool mNoSpouseName = false;

	private UEHostPlayer mHostPlayer = null;
	private UEHostMarry mHostMarry = null;
	/// <summary>
	/// Limits CheckGoToCouple to once per 1000 units of RealTickTime instead of every frame.
	/// </summary>
	private UECounter mCounter;

	public override void OnInit()
	{
		base.OnInit();
		mHostPlayer = UEGlobal.GetHostPlayer();
		mHostMarry = UEGlobal.GetHostMerry();

		if (MarryStateBtn != null)
		{
			MarryStateBtn.SetOnClickCallback(OnMarryStateClick);
		}

		if (CoupleGoBtn != null)
		{
			CoupleGoBtn.SetOnClickCallback(OnCoupleGoClick);
		}

		mNoSpouseInfo = true;
		mNoSpouseName = true;

		mCounter = new UECounter();
		mCounter.period = 1000;
	}
	
	public override void OnShow()
	{
		base.OnShow();
		RefreshUI();
		TrySetSpouseIcon();
		TrySetSpouseName();
		CheckGoToCouple();
	}
	

	/// <summary>
	/// SINGLE shows SingleNode and any other state shows UnSingleNode. ENGAGEMENT and
	/// REMOVE_ENGAGED show EngagedNode with the normal or the remove flag. MARRIED and INDIVORCE
	/// show MarriedNode, with the remove flag only for INDIVORCE.
	/// </summary>
	public void RefreshUI()
	{
		if (mHostPlayer == null || mHostMarry == null)
		{
			return;
		}

		
		if (SingleNode != null)
		{
			SingleNode.SetActive(mHostPlayer.MarriageState == UEPlayerDef.MARRIAGE_STATE.SINGLE);
		}

		if (UnSingleNode != null)
		{
			UnSingleNode.SetActive(mHostPlayer.MarriageState != UEPlayerDef.MARRIAGE_STATE.SINGLE);
		}

		if (EngagedNode != null)
		{
			EngagedNode.SetActive(mHostPlayer.MarriageState == UEPlayerDef.MARRIAGE_STATE.ENGAGEMENT
			                      || mHostPlayer.MarriageState == UEPlayerDef.MARRIAGE_STATE.REMOVE_ENGAGED);
		}

		if (EngagedRemoveFlag != null)
		{
			EngagedRemoveFlag.SetActive(mHostPlayer.MarriageState == UEPlayerDef.MARRIAGE_STATE.REMOVE_ENGAGED);
		}

		if (EngagedNormalFlag != null)
		{
			EngagedNormalFlag.SetActive(mHostPlayer.MarriageState == UEPlayerDef.MARRIAGE_STATE.ENGAGEMENT);
		}

		if (MarriedRemoveFlag != null)
		{
			MarriedRemoveFlag.SetActive(mHostPlayer.MarriageState == UEPlayerDef.MARRIAGE_STATE.INDIVORCE);
		}

		if (MarriedNode != null)
		{
			MarriedNode.SetActive(mHostPlayer.MarriageState == UEPlayerDef.MARRIAGE_STATE.MARRIED
			              || mHostPlayer.MarriageState == UEPlayerDef.MARRIAGE_STATE.INDIVORCE);
		}

		if (WedTypeLabel != null)
		{
			WedTypeLabel.text = mHostMarry.GetHostWedTypeName();
		}

		MARRIED_CONFIG config = UEDataUtil.GetMarryConfig();
		int curLvl = mHostMarry.GetCurMarryLv();
		// The marry level is 1-based and stages is 0-based, so level 1 uses stages[0]; level 0 or
		// a level beyond the table leaves the sprite as it was.
		int curIndex = curLvl - 1;
		if (config != null && curIndex >= 0
		    && curIndex < config.stages.Length
		    && MarryLvSp != null)
		{
			UEUITools.SetSpriteName(MarryLvSp,
			                        UIUtility.GetIconName((uint)config.stages[curIndex].ring_id),
			                        UEUITools.SpriteSetType.None);
		}
	}

	void LvCellCreate(DlgGridCell cell, int index)
	{

	}

	/// <summary>
	/// A false CanDoMarryOp stops here, but a missing marry manager does not. The dialog opened
	/// matches the state, and any state not listed opens nothing.
	/// </summary>
	void OnMarryStateClick()
	{
		UEHostMarry hostMarr = UEGlobal.GetHostMerry();

		if (hostMarr != null)
		{
			if (!hostMarr.CanDoMarryOp())
			{
				return;
			}
		}

		UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
		if (hostPlayer != null)
		{
			if (hostPlayer.MarriageState == UEPlayerDef.MARRIAGE_STATE.SINGLE)
			{
				UEGlobal.GetUIMan().OpenDialog<DlgMarriageInfoSingle>();
			}
			else if (hostPlayer.MarriageState == UEPlayerDef.MARRIAGE_STATE.ENGAGEMENT
			         || hostPlayer.MarriageState == UEPlayerDef.MARRIAGE_STATE.REMOVE_ENGAGED)
			{
				UEGlobal.GetUIMan().OpenDialog<DlgMarriageInfoEngagedMain>();
			}
			else if (hostPlayer.MarriageState == UEPlayerDef.MARRIAGE_STATE.MARRIED
			         || hostPlayer.MarriageState == UEPlayerDef.MARRIAGE_STATE.INDIVORCE)
			{
				UEGlobal.GetUIMan().OpenDialog<DlgMarriageInfo>();
			}
		}
	}
	
	protected override void Tick()
	{
		base.Tick();

		// Retries every frame until the lookup succeeds.
		if (mNoSpouseInfo)
		{
			TrySetSpouseIcon();
		}

		if (mNoSpouseName)
		{
			TrySetSpouseName();
		}

		if (mCounter != null
		    && mCounter.IncCounter(UEGlobal.GetGame().RealTickTime))
		{
			mCounter.Reset(false);

			CheckGoToCouple();
		}
	}

	/// <summary>
	/// While CurTime is above 0, shows CurTime divided by 1000 as formatted by TimeToString.
	/// Otherwise the label is hidden, including when no cooldown entry exists.
	/// </summary>
	void CheckGoToCouple()
	{
		UEHostCoolTime ctMan = UEGlobal.GetCoolTimeMan();
		if (ctMan == null)
		{
			return;
		}
		
		UEHostCoolTime.CoolTime coupleGoTime = ctMan.GetCoolTime(UEPlayerDef.COOLDOWN_TYPE.COUPLE_GO);
		if (coupleGoTime != null && coupleGoTime.CurTime > 0)
		{
			if (CoolDownLabel != null)
			{
				int minutesLeft = coupleGoTime.CurTime / 1000;
				CoolDownLabel.gameObject.SetActive(true);
				CoolDownLabel.text = UIUtility.TimeToString(minutesLeft);
			}
		}
		else if (CoolDownLabel != null)
		{
			CoolDownLabel.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// A cache miss requests brief info and returns with the flag still set, so the next Tick tries
	/// again. The flag clears once info is found, even when SpouseIcon is absent, and a single
	/// player leaves it set.
	/// </summary>
	void TrySetSpouseIcon()
	{
		if (mHostPlayer == null)
		{
			return;
		}

		if (mHostPlayer.MarriageState != UEPlayerDef.MARRIAGE_STATE.SINGLE)
		{
			UEPlayerInfoCache cache = UEGlobal.GetPlayerInfoCache();
			if (cache != null)
			{
				UEPlayerInfo info = cache.GetPlayerInfo(mHostPlayer.SpouseId);
				if (info == null ) 
				{
					if (UEGlobal.GetSession() != null ) 
					{
						UEGlobal.GetSession().RequestPlayerBriefInfo(mHostPlayer.SpouseId);
					}
					return;
				}

				if (SpouseIcon != null)
				{
					UEUITools.SetSpriteName(SpouseIcon,
					                        UEPlayerUtil.GetHeadIcon(info.prof, info.gender),
					                        UEUITools.SpriteSetType.None);
				}

				mNoSpouseInfo = false;
			}
		}
	}


	void TrySetSpouseName()
	{
		// Unlike the icon path, this fetches the host player again when the cached one is null.
		if (mHostPlayer == null)
		{
			mHostPlayer = UEGlobal.GetHostPlayer();
		}

		if (mHostPlayer == null)
		{
			return;
		}

		if (mHostPlayer.MarriageState != UEPlayerDef.MARRIAGE_STATE.SINGLE)
		{
			string spouseName = UEGlobal.GetPlayerName(mHostPlayer.SpouseId, true);
			// The flag clears only when a non-empty name comes back; an empty result means the
			// next Tick asks again.
			if (!string.IsNullOrEmpty(spouseName))
			{
				if (SpouseNameLabel != null)
				{
					SpouseNameLabel.text = spouseName;
				}
				mNoSpouseName = false;
			}
		}
	}

	/// <summary>
	/// Checks run in order, and the first one to fail shows its notice and stops: central server,
	/// chaos maze map, missing or running cooldown, hug binding, parade, path moving. A missing
	/// cooldown entry is treated as still cooling down.
	/// </summary>
	void OnCoupleGoClick()
	{
		if (UEGlobal.IsServerCentral())
		{
			UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
			return;
		}

		if (UEPlayerUtil.IsHostInChaosMazeMap())
		{
			UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
			return;
		}
		
		UEHostCoolTime ctMan = UEGlobal.GetCoolTimeMan();
		if (ctMan == null)
		{
			return;
		}
		
		UEHostCoolTime.CoolTime coupleGoTime = ctMan.GetCoolTime(UEPlayerDef.COOLDOWN_TYPE.COUPLE_GO);
		if (coupleGoTime == null || coupleGoTime.CurTime > 0)
		{
			UEGlobal.ShowNotify(UEGlobal.GetString("MARRY_COUPLE_GOTO_COOLDOWN"), DlgTipMan.MessageType.ERROR);
			return;
		}
		
		if (mHostPlayer != null && 
		    mHostPlayer.BindMode == UEPlayerDef.BIND_MODE.BIND_HUG ||
		    mHostPlayer.BindMode == UEPlayerDef.BIND_MODE.BIND_HUGGED)
		{
			UEGlobal.ShowNotify(UEGlobal.GetString("HUG_CANNOT_COUPLE_TRANFER"), DlgTipMan.MessageType.ERROR);
			return;
		}
		
		if (mHostPlayer.IsInParade())
		{
			UEGlobal.ShowNotify(UEGlobal.GetString("MARRY_PARADE_FORBIT"), DlgTipMan.MessageType.ERROR);
			return;
		}
		
		if (mHostPlayer.IsPathMoving())
		{
			UEGlobal.ShowNotify(UEGlobal.GetString("COUPLE_GO_ERRO_PATHMOVE"), DlgTipMan.MessageType.ERROR);
			return;
		}

		UEHostMarry hostMarry = UEGlobal.GetHostMerry();
		// Closes the host main dialog before the progress bar starts. The bar runs from 0 to the
		// marry-level travel seconds, and GOTOCouple is sent from its callback.
		UEGlobal.GetUIMan().CloseDialog<DlgHostMain>();
		UEProgressMan pgsMan = UEGlobal.GetProgerssMan();
		if (pgsMan != null)
		{
			pgsMan.Show(UEProgressMan.DlgProgressType.CoupleTrans, 
			            0, 
			            hostMarry.GetCurMarryTransProgressSec(), 
			            true, true, 
			            delegate(){
								UEC2SCmd.GOTOCouple();
							}
			            );
		}
	}
}
