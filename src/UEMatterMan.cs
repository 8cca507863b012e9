/*
 * Tracks world matters keyed by their mid, creating them from server info, ticking them and
 * removing them when flagged or when DistToHostH exceeds 500. Each tick first rebuilds visibility
 * and the near-range list from the host distance and config radii. It then ticks each matter or
 * queues it for removal, removes the queued ones through MatterLeave, and finally advances pick-up
 * flight effects. The dictionary owns the matters, while the near-range list only indexes them;
 * each entry's MapIndex must equal its slot, which the swap-remove in RemoveMatterFromMap
 * preserves. A pickup hands the matter's fly effect to a separate list that outlives the matter.
 */
using UnityEngine;
using System.Collections.Generic;


public class UEMatterMan : UEManager {

	#region MEMBERS AND PROPERTIES
    
	Dictionary<long, UEMatter> mDictMatter = new Dictionary<long,UEMatter>(); // physic data (Matter position/mid... etc)
	List<UEMatter>	mLstMapMatter = new List<UEMatter>(); // object list of Matters in certain range in map (Each Matter own its self index in the list)
	List<long>		mLstRemove = new List<long>();	// temporary list to store MIDs of matters which should be removed
    List<UEMatterPickFly> mLstPickFly = new List<UEMatterPickFly>(); // picked up Matters list (include flying effect)

    /// <summary>
    /// Registers as the matter manager type and creates a root object, kept across scene loads,
    /// under which every created matter is parented.
    /// </summary>
    public UEMatterMan(UEWorld world) : base(world)
	{
        idManger = MAN_TYPE.MAN_MATTER;
        ManObj = UEMonoTools.NewGameObject("Matters");
        Object.DontDestroyOnLoad(ManObj);
	}

	public Dictionary<long, UEMatter> GetMatterDict() { return mDictMatter; }
    #endregion

    /// <summary>
    /// Advances each flight; a finished one is released and its slot is filled by the last entry,
    /// which is then rechecked. With [A,B,C], if A finishes at i=0, C moves to slot 0, the last
    /// slot is removed and i steps back so slot 0 (now C) is ticked next. Order is not kept, and
    /// the loop stops at the first null entry.
    /// </summary>
    private void TickPickFlyInfo(uint deltime)
    {
        for (int i = 0; i < mLstPickFly.Count; i++)
        {
            if (mLstPickFly[i] == null)
            {
                return;
            }

            if (mLstPickFly[i].Tick(deltime))
            {
                mLstPickFly[i].Release();

                int lastIndex = mLstPickFly.Count - 1;
                if (mLstPickFly.Count > 1 && i != lastIndex)
                {
                    UEMatterPickFly lastInfo = mLstPickFly[lastIndex];
                    mLstPickFly[i] = lastInfo; //last one is for-sure not archive flag

                    //remove last
                    mLstPickFly.RemoveAt(lastIndex);
                    --i; // re-check this slot with last one
                }
                else
                {
                    //just remove last
                    mLstPickFly.RemoveAt(i);
                }

            }
        }
    }

	public override void Tick(uint deltime)
    {
		
        // Update some variables in UEMatter.Tick()
		UpdateMatterInRanges(deltime);

		// Removals are gathered first and applied after the loop, because MatterLeave removes from
		// the dictionary, which cannot change while it is being enumerated.
		mLstRemove.Clear();
        foreach (KeyValuePair<long, UEMatter> p in mDictMatter)
		{
            UEMatter oneMatter = p.Value;
            if (oneMatter == null)
            {
                continue;
            }
            
			if (oneMatter.ShouldRemove)
			{
				mLstRemove.Add(p.Key);
			}
			else
            {
                oneMatter.Tick(deltime);
            }

            // check too far 
            if (oneMatter.DistToHostH > 500f)
            {
                mLstRemove.Add(p.Key);
            }
        }

		for (int i=0; i<mLstRemove.Count; ++i)
            MatterLeave(mLstRemove[i]);

		mLstRemove.Clear();

        // pick-up flying effect
        TickPickFlyInfo(deltime);
	}

	private void UpdateMatterInRanges(uint deltime)
	{
		UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
		UEConfig config = UEGlobal.GetConfig();

		// Without a host whose entity model is ready, or without config, visibility and MapIndex
		// values keep whatever the last successful call set.
		if (hostPlayer == null || !hostPlayer.IsResReady(BelraVex.UEMODEL_TYPE.ENTITY) || config == null)
			return;
        
		// The near-range list is rebuilt from scratch on each call, so every MapIndex is
		// reassigned below.
		mLstMapMatter.Clear();

        foreach (KeyValuePair<long, UEMatter> p in mDictMatter)
		{
            UEMatter matter = p.Value;
            if (matter == null)
            {
                continue;
            }
            
            bool bVisible = matter.DistToHostH <= config.SysSet.MatterViewRadius;

			//check other visible condition for mine
			if (bVisible && matter.IsMine())
            {
				  UEMatterMine mine = matter as UEMatterMine;
				  if (mine != null && mine.MineConf != null)
				  {
					// A mine is also hidden when its config asks to hide it while uncollectable
					// and the gather check fails, or when it is a home-type mine while the camera
					// is under home control.
					if (mine.MineConf.hide_when_uncollectable > 0 && mine.GatherCheck(false) != (uint)GATHER_CHECK._GC_SUCCESS)
					{
						bVisible = false;
					}
					if (mine.MineConf.home_type == 1 && UEGlobal.GetCamCtrlMan() != null && UEGlobal.GetCamCtrlMan().GetCurCtrlAsHome() != null)
					{
						bVisible = false;
					}
				}
            }

            matter.Visible = bVisible;

			// Near-range membership uses a separate radius and also excludes hidden matters;
			// matters outside it get MapIndex -1, so RemoveMatterFromMap ignores them.
			if (matter.DistToHostH <= config.SysSet.SevNPCViewRadius && !matter.IsHide())
			{
				matter.MapIndex = mLstMapMatter.Count;
				mLstMapMatter.Add(matter);
			}
			else
			{
				matter.MapIndex = -1;
			}
		}
	}

	public override bool OnEnterWorld(UEWorld uEWorld) {
		return base.OnEnterWorld(uEWorld);
	}

	/// <summary>
	/// Teardown runs in order: the base destroys the root object, then every matter and flight is
	/// released, and the collections are set to null, so no other method may be called on this
	/// instance afterwards.
	/// </summary>
	public override bool OnLeaveWorld() {
		base.OnLeaveWorld();

        foreach (KeyValuePair<long, UEMatter> p in mDictMatter)
        {
            if (p.Value != null)
            {
                p.Value.Release();
            }
        }
        
        for (int i = 0; i < mLstPickFly.Count; i++)
        {
            mLstPickFly[i].Release();
            mLstPickFly[i] = null;
        }
               
		mDictMatter.Clear();
		mDictMatter = null;
		mLstMapMatter.Clear();
		mLstMapMatter = null;
		mLstRemove.Clear();
		mLstRemove = null;
        mLstPickFly.Clear();
        mLstPickFly = null;

		return true;
	}

	/// <summary>
	/// A nonzero bornStamp must equal the stored matter's BornStamp. Asking for stamp 7 when the
	/// matter holds 9 gives null, while 0 skips the check.
	/// </summary>
	public UEMatter GetMatter(long mid, uint bornStamp = 0) {
		UEMatter ret;
		mDictMatter.TryGetValue(mid, out ret);

		if (ret == null) 
		{
			return null; // return null if find nothing
		}
		if (bornStamp > 0)
		{
			if (bornStamp != ret.BornStamp) 
			{ 
				return null; // return null if BornStamps are not the same
			}
		}        
		return ret;
	}
	public string GetMatterName(long mid)
	{
		
		return "";
	}
	/// <summary>
	/// An existing mid is only Reset and counts as success. Otherwise a new matter is created and
	/// stored; a creation failure is logged and returns false.
	/// </summary>
	public bool MatterEnter(InfoMatter info, bool born) {
		
		UEMatter ret = GetMatter(info.mid);
		if (ret != null)
        {
            // when matter already exist, just reset matter
            // which only means refresh matter (change show or hide state) and sure model will be loaded.
            ret.Reset();
            return true;
        }

		ret = CreateMatter(info, born);
		if (ret == null) {
            BelraVex.UELogMan.LogError("UEMatterMan.MatterEnter failed to create Matter:" + info.mid, BelraVex.LoggerFile.LF_DEFAULT);
			return false; // when matter create failed
        }        
		mDictMatter.Add(info.mid, ret);
		return true;
	}
	/// <summary>
	/// The subclass is chosen from info.type, and an unknown code is logged and gives null. Parent,
	/// born stamp and in-sight flag are set before Init, and a failed Init also gives null. The
	/// result is not stored here; MatterEnter adds it to the dictionary.
	/// </summary>
	public UEMatter CreateMatter(InfoMatter info, bool born)
    {
		UEMatter matter = null;
		switch (info.type)
        {
            case 2:
				matter = new UEMatterItem(this);
				break;
            case 16:
				matter = new UEMatterMoney(this);
				break;
            case 0:
				matter = new UEMatterMine(this);
                break;
            case 1:
                matter = new UEMatterDynObj(this);
                break;
			default:
                BelraVex.UELogMan.LogError("Wrong mattet type: " + info.type, BelraVex.LoggerFile.LF_DEFAULT);
                break;
		}
		if (matter == null) {
			return null;
		}

        matter.SetParent(ManObj.transform);
        matter.BornStamp = masterWorld.GetBornStamp();
        matter.BornInSight = born;
		if (!matter.Init(info))
		{
            BelraVex.UELogMan.LogError("UEMatterMan::CreateMatter Error!", BelraVex.LoggerFile.LF_DEFAULT);
            return null;
        }
				
		return matter;
	}
	
	/// <summary>
	/// Mines whose config names an action play it and fade out instead of using the default
	/// disappearance. The matter stays in the dictionary either way.
	/// </summary>
	public void MatterDisappear(long mid)
    {
		UEMatter tarMatter = GetMatter(mid);
		if (tarMatter == null) {
			return;
		}

		// special process for mine disappearing
		UEMatterMine mineMatter = tarMatter as UEMatterMine;
		if (mineMatter != null) {
			MINE_CONFIG mineConfig = mineMatter.MineConf;
			if (mineConfig != null && mineConfig.mine_action != string.Empty && mineConfig.mine_action != null) {
				tarMatter.PlaySkillAction(mineConfig.mine_action);
				tarMatter.Disappear(UEMatter.DISAPPEAR_TYPE.FADEOUT);
				return; // we do not want immediate deletion to right away
			}
		}
		tarMatter.Disappear();
	}
	
	/// <summary>
	/// RemoveMatterFromMap must run before MapIndex is reset, because it finds the slot through
	/// that index. The matter is then released and dropped from the dictionary.
	/// </summary>
	public void MatterLeave(long mid)
	{
		UEMatter tarMatter = GetMatter(mid);
		if (tarMatter == null) {
			return;
		}
		
		if (tarMatter != null)
        {
			// remove self from m_pMatterMapList
            RemoveMatterFromMap(tarMatter);
			tarMatter.MapIndex = -1;
            
			tarMatter.Release();
		}
		mDictMatter.Remove(mid); // hide it forever.
	}

	/// <summary>
	/// Queues a flight record for cid carrying the matter's fly and hit effects, plus the money
	/// amount for money matters, then makes the matter disappear. The matter's PickFlyEffect is
	/// cleared, so only the flight record keeps that effect.
	/// </summary>
	public void MatterPickup(long mid, long cid)
    {
		UEMatter tarMatter = GetMatter(mid);
		if (tarMatter == null)
        {
			return;
		}

        // create one PFMC structure
        UEMatterPickFly pickFl = new UEMatterPickFly(cid, tarMatter.PickFlyEffect, tarMatter.PickHitEffectPath);

        if (tarMatter.IsMoney())
        {
            pickFl.MoneyAmount = tarMatter.MatterInfo.money;
        }
        mLstPickFly.Add(pickFl);

        tarMatter.PickFlyEffect = null;

        // somehow matter disappear.
        tarMatter.Disappear();
	}

	/// <summary>
	/// Swap-removes in constant time. With [A,B,C], removing A moves C to slot 0 and sets its
	/// MapIndex to 0, leaving [C,B]. A negative, out-of-range or mismatched index leaves the list
	/// untouched.
	/// </summary>
	private void RemoveMatterFromMap(UEMatter matter) {
		if (matter == null) {
			return;
		}
		
		int mapIndex = matter.MapIndex;

		if (mapIndex < 0 || mapIndex >= mLstMapMatter.Count)
			return;

		UEMatter mapMatter = mLstMapMatter[mapIndex];
		if (mapMatter != matter) // make sure the index matches
			return;

		int lastIndex = mLstMapMatter.Count-1;
		if (mLstMapMatter.Count > 1 && mapIndex != lastIndex) {
			mapMatter = mLstMapMatter[lastIndex];
			mLstMapMatter[mapIndex] = mapMatter; //last one is for-sure not pFree
			mapMatter.MapIndex = mapIndex;

			mLstMapMatter.RemoveAt(lastIndex);
		}
		else {
			mLstMapMatter.RemoveAt(mapIndex);
		}
	}

	/// <summary>
	/// Scans every matter for a mine that passes GatherCheck with the given keeping flag and mask,
	/// and keeps the one closest by DistToHost; on a tie the first one met stays. Returns null if
	/// none pass.
	/// </summary>
	public UEMatterMine FindNearestGatherableMine(bool keeping, uint checkmask = 0xFFFFFFFF)
    {
		UEMatterMine nearMine = null;

        foreach (KeyValuePair<long, UEMatter> p in mDictMatter)
        {
            UEMatter iMatter = p.Value;
            if (iMatter == null)
            {
                continue;
            }

			if (iMatter.IsMine() && iMatter.GatherCheck(keeping, checkmask) == (uint)GATHER_CHECK._GC_SUCCESS)
			{
				if(nearMine == null || iMatter.DistToHost < nearMine.DistToHost)
				{
					nearMine = iMatter as UEMatterMine;
				}
			}
		}

		return nearMine;
	}


	// find visible mine by tid
	public UEMatterMine FindNearestMine(uint tid, bool needcangather = false)
	{
		UEMatterMine nearMine = null;
		// Only mines closer than 999 by DistToHost can be returned, so visible mines of this tid
		// at 999 or beyond give null. When needcangather is set, each candidate must also pass
		// GatherCheck.
		float nearDist = 999;

        foreach (KeyValuePair<long, UEMatter> p in mDictMatter)
        {
            UEMatter iMatter = p.Value;
            if (iMatter == null)
            {
                continue;
            }
            
			if (iMatter.TID != tid || !iMatter.IsMine() || !iMatter.Visible)
				continue;

			UEMatterMine mine = iMatter as UEMatterMine;

            if (needcangather && mine.GatherCheck(false, 0xFFFFFFFE) != (uint)GATHER_CHECK._GC_SUCCESS)
				continue;

			if (mine.DistToHost < nearDist) {
				nearMine = mine;
				nearDist = mine.DistToHost;
			}
		}
		
		return nearMine;
	}

}
