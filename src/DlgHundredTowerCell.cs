/*
 * Fills one row of the hundred-tower floor list. InitData takes the floor's general info, clears
 * the row and rebuilds the name, map texture, own pass time, recommended power, stars and reward
 * grid from the floor's dungeon config. SetDetailData can arrive separately and fills only the
 * top-record holder's name, time and head icon. The two info objects are kept in fields so that
 * the button handlers can act on the current floor and record holder. The map texture is requested
 * asynchronously, and it is released both when the row is reused and when it is destroyed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DlgHundredTowerCell : DlgFoldingScrollCell
{
    public DlgObject cellGray_Node;
    public UITexture dungeonMap_Texture;
    public UILabel dungeonName_Label;  
    public UILabel dungeonPassTimeSelf_Label;
    public UILabel dungeonNotPassSelf_Label;
    public UILabel dungeonPassTimeTop_Label;
    public UILabel dungeonPassTimeTopPlayerName_Label;
    public UISprite dungeonPassTimeTopPlayer_Icon;
    public UILabel recommandPowerPoint_Label;
    public GameObject[] stars_Nodes;
    public DlgGridView awards_Views;   
    public UIWidget selectedUI;
    public DlgButton addFriend_Btn;
    public DlgButton observe_Btn;
	public DlgButton goToRank_Btn;
	public DlgButton challengeModeSwap_Btn;	

    /// <summary>
    /// These tid values tag currency rewards that InitAward builds itself, so the award cells can
    /// tell them apart from item rewards in the same list.
    /// </summary>
    public const uint TYPEBINDCASH = 0xFFFFFFFF;
    public const uint TYPEMONEY = 0xFFFFFFFE;
    public const uint TYPEXP = 0xFFFFFFFD;
    public const uint TYPEREPU = 0xFFFFFFFC;

    /// <summary>
    /// Rewards shown in the grid, rebuilt on every InitAward; the grid callbacks index into it
    /// directly.
    /// </summary>
    private List<DYNAMIC_INSTANCE_CONFIG.RewardItem> AwardItems = new List<DYNAMIC_INSTANCE_CONFIG.RewardItem>();
    /// <summary>
    /// Upper limit on shown rewards; InitAward trims the list from the end to this count.
    /// </summary>
    public int AWARDNUM = 4;

    /// <summary>
    /// Top-record data from SetDetailData; it is not reset by InitData, so it stays until the next
    /// SetDetailData.
    /// </summary>
    private DlgHundredTower.TowerPageDetailInfo pageInfo = null;
    private DlgHundredTower.TowerPageGeneralInfo generalInfo = null;
    
    /// <summary>
    /// Each button is optional in the prefab, so a callback is bound only if that button is
    /// assigned.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();

        if(addFriend_Btn != null)
		{
            addFriend_Btn.SetOnClickCallback(OnAddFriendBtnClick);
		}

        if(observe_Btn != null)
		{
            observe_Btn.SetOnClickCallback(OnObserveBtnClick);
		}

        if (goToRank_Btn != null)
		{
            goToRank_Btn.SetOnClickCallback(OnGoToRankListBtnClick);
		}
		
		if(challengeModeSwap_Btn != null)
		{
			challengeModeSwap_Btn.SetOnClickCallback(OnChallengeModeSwapBtnClick);
		}
    }

    /// <summary>
    /// Resets the row before new general info is applied, so nothing from a previously shown floor
    /// remains. Both own-pass labels are turned on here, because InitCellWithConfig blanks the one
    /// that does not apply.
    /// </summary>
    private void InitEmpty()
    {
        // Clear
        if (dungeonName_Label != null)
        {
            dungeonName_Label.text = null;
        }

        if (dungeonPassTimeSelf_Label != null)
        {
            dungeonPassTimeSelf_Label.gameObject.SetActive(true);
        }

        if (dungeonNotPassSelf_Label != null)
        {
            dungeonNotPassSelf_Label.gameObject.SetActive(true);
        }
       
        if (dungeonPassTimeTopPlayerName_Label != null)
        {
            dungeonPassTimeTopPlayerName_Label.text = string.Empty;
        }

        if (dungeonPassTimeTop_Label != null)
        {
            dungeonPassTimeTop_Label.text = string.Empty;
        }

        if (dungeonPassTimeTopPlayer_Icon != null)
        {
            dungeonPassTimeTopPlayer_Icon.gameObject.SetActive(false);
        }
      
        if (recommandPowerPoint_Label != null)
        {
            recommandPowerPoint_Label.text = string.Empty;
        }

        if (stars_Nodes != null)
        {
            for (int i = 0; i < stars_Nodes.Length; ++i)
            {
                if (stars_Nodes[i] != null)
                    stars_Nodes[i].SetActive(false);
            }
        }

        if (awards_Views != null)
        {
            awards_Views.gameObject.SetActive(false);
        }
		
		if(challengeModeSwap_Btn != null)
		{
			challengeModeSwap_Btn.Show(false);
		}
    }

    /// <summary>
    /// Clears only the top-record fields, the same subset that InitEmpty also clears.
    /// </summary>
    private void InitEmptyDetailData()
    {
        if (dungeonPassTimeTopPlayerName_Label != null)
        {
            dungeonPassTimeTopPlayerName_Label.text = string.Empty;
        }

        if (dungeonPassTimeTop_Label != null)
        {
            dungeonPassTimeTop_Label.text = string.Empty;
        }

        if (dungeonPassTimeTopPlayer_Icon != null)
        {
            dungeonPassTimeTopPlayer_Icon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A null info returns at once and leaves the row showing its previous floor.
    /// </summary>
    public void InitData(DlgHundredTower.TowerPageGeneralInfo info)
    {
        if (info == null) return;        
        InitEmpty();
        // The release uses the old generalInfo's bgPath, so it must run before generalInfo is
        // replaced, or the new path would be released instead.
        if (dungeonMap_Texture != null && generalInfo != null)
        {
            dungeonMap_Texture.mainTexture = null;
            UEUITools.ReleaseAsset(generalInfo.bgPath, MapTextureLoaded, true);
        }
        generalInfo = info;
        InitCellWithConfig();      
    }

    /// <summary>
    /// Requires both generalInfo and its dungeonConf; otherwise the row stays in the state
    /// InitEmpty left.
    /// </summary>
    void InitCellWithConfig()
    {
        if (generalInfo == null) return;
        if (generalInfo.dungeonConf == null) return;
		// The mode-swap button appears only for a floor the player has passed while the tower is
		// in Challenge mode.
		if(challengeModeSwap_Btn != null)
		{
			if(generalInfo.isPass && generalInfo.towerMode == UEDungeon.DUNGEON_TOWER_MODE.Challenge)
			{
				challengeModeSwap_Btn.Show(true);
			}
			else
			{
				challengeModeSwap_Btn.Show(false);
			}
		}
        DYNAMIC_INSTANCE_CONFIG dungeonConf = generalInfo.dungeonConf;
       
        if (dungeonName_Label != null)
        {
            dungeonName_Label.text = dungeonConf.name;
        }

        if (null != dungeonMap_Texture)
        {
            UEGlobal.GetUIAsset(generalInfo.bgPath, MapTextureLoaded);
        }

        // Exactly one of the two labels gets text. For example, a passed floor shows the formatted
        // host pass time, and the not-passed label is blanked.
        if(dungeonPassTimeSelf_Label != null && dungeonNotPassSelf_Label != null)
        {
            if (generalInfo.isPass)
            {
                string passTimeStr = string.Format(UEGlobal.GetString("TOWER_HOST_PASS_TIME"), UIUtility.TimeToString(generalInfo.hostPassTime));
                dungeonPassTimeSelf_Label.text = passTimeStr;
                dungeonNotPassSelf_Label.text = string.Empty;
            }
            else
            {
                dungeonPassTimeSelf_Label.text = string.Empty;
                string strNotPass = UEGlobal.GetString("TOWER_NOT_PASS");
                dungeonNotPassSelf_Label.text = strNotPass;
            }
        }

        // Floors the player cannot enter are drawn grayed out.
        if (generalInfo.isCanEnter)
        {
            if (cellGray_Node != null)
                cellGray_Node.SetGray(false);
        }
        else
        {
            if (cellGray_Node != null)
                cellGray_Node.SetGray(true);
        }
        
        if (recommandPowerPoint_Label != null)
        {
            recommandPowerPoint_Label.text = dungeonConf.min_fight_value.ToString();
        }

        // All star nodes are hidden first, then the first starNum are shown; with 3 nodes and
        // starNum 2, nodes 0 and 1 are lit and node 2 stays hidden.
        if (stars_Nodes != null)
        {
            int starNum = UEGlobal.GetDungeon().GetStarByInstanceID((int)dungeonConf.id);
		
            for (int i = 0; i < stars_Nodes.Length; ++i)
            {
                if (stars_Nodes[i] != null)
                    stars_Nodes[i].SetActive(false);
            }

            for (int i = 0; i < starNum; ++i)
            {
                if (stars_Nodes[i] != null)
                    stars_Nodes[i].SetActive(true);
            }
        }

        InitAward();
    }


    /// <summary>
    /// Does nothing when pageInfo is null, so the top-record fields keep whatever they showed
    /// before.
    /// </summary>
    void InitCellWithDetailData()
    {       
        if(pageInfo != null)
        {
            if(dungeonPassTimeTopPlayerName_Label != null)
            {
                dungeonPassTimeTopPlayerName_Label.text = pageInfo.owner_name;
            }

            if(dungeonPassTimeTop_Label != null)
            {
                // A short_time of zero or less means no record time, and the label is left blank.
                if(pageInfo.short_time <= 0)
                {
                    dungeonPassTimeTop_Label.text = string.Empty;
                }
                else
                {
                    string strtime = UIUtility.TimeToString(pageInfo.short_time);
                    dungeonPassTimeTop_Label.text = strtime;
                }
            }
                    
        
            if(dungeonPassTimeTopPlayer_Icon != null)
            {
                string playerIcon = UEPlayerUtil.GetHeadIcon(pageInfo.owner_prof, pageInfo.owner_gender);
                // The icon is shown only when a head icon name is found for the owner's profession
                // and gender.
                if (!string.IsNullOrEmpty(playerIcon))
			    {
                    dungeonPassTimeTopPlayer_Icon.gameObject.SetActive(true);
				    UEUITools.SetSpriteName(dungeonPassTimeTopPlayer_Icon, playerIcon);
			    }
			    else
			    {
				    dungeonPassTimeTopPlayer_Icon.gameObject.SetActive(false);
			    }
               
            }
        }
    }

    /// <summary>
    /// Can be called before or after InitData; it touches only the top-record fields.
    /// </summary>
    public void SetDetailData(DlgHundredTower.TowerPageDetailInfo info)
    {        
        pageInfo = info;
        InitCellWithDetailData();
    }

    /// <summary>
    /// Requires valid detail data. Adding yourself shows an error notice, and a short_roleid of 0
    /// means there is no record holder, so nothing is sent.
    /// </summary>
    private void OnAddFriendBtnClick()
    {
        if (pageInfo != null && pageInfo.isValid)
        {
            if(pageInfo.short_roleid == UEGlobal.GetHostPlayerID())
            {
                string mess = UEGlobal.GetString("TOWER_CANNOT_ADDFRIEND");
                UEGlobal.ShowNotify(mess, DlgTipMan.MessageType.ERROR, false);
            }
            else if(pageInfo.short_roleid != 0)
            {
                UEC2SDlv.AddFriend(pageInfo.short_roleid);
            }
         }
    }

    /// <summary>
    /// Sets the observe manager's target name and id, then requests the record holder's equipment
    /// details.
    /// </summary>
    private void OnObserveBtnClick()
    {
        if(pageInfo != null && pageInfo.short_roleid != 0)
        {
            UEObserveMan.Get().Name = pageInfo.owner_name;
            UEObserveMan.Get().ObservePlayerId = pageInfo.short_roleid;
            UEC2SCmd.CmdPlayerEquipDetail(pageInfo.short_roleid);
        }
    }

	/// <summary>
	/// Opens the rank dialog, then selects the tower ranking at index 0 in the rank list dialog if
	/// that dialog exists.
	/// </summary>
	private void OnGoToRankListBtnClick()
	{		
        DlgRanksMain dlgRanksMain = UEGlobal.GetUIMan().OpenDialog<DlgRanksMain>(false);
        if(dlgRanksMain != null)
        {
            DlgRanksList dlgRanksList = UEGlobal.GetUIMan().GetDialog<DlgRanksList>();
            if(dlgRanksList != null)
            {
                dlgRanksList.SelectRank(DlgRanksList.RankType.TOWER_RANK, 0);
            }
        }
	}

    /// <summary>
    /// Builds the reward list in a fixed order: configured items with nonzero tid and count, then
    /// bind cash, bind money, exp and reputation.
    /// </summary>
    void InitAward()
    {
        if (generalInfo == null) return;
        if (generalInfo.dungeonConf == null) return;
        DYNAMIC_INSTANCE_CONFIG dungeonConf = generalInfo.dungeonConf;
        if (dungeonConf != null)
        {         
            AwardItems.Clear();

            if (dungeonConf.first_3star_reward_item != null)
            {
                for (int i = 0; i < dungeonConf.first_3star_reward_item.Length; i++)
                {
                    if (dungeonConf.first_3star_reward_item[i].count != 0 && dungeonConf.first_3star_reward_item[i].tid != 0)
                    {
                        AwardItems.Add(dungeonConf.first_3star_reward_item[i]);
                    }
                }                
            }
        }
        // Currency rewards have no item tid, so each is wrapped in a RewardItem whose tid is a tag
        // constant and whose count is the amount.
        if (dungeonConf.first_3star_reward_bind_cash > 0)
        {
            DYNAMIC_INSTANCE_CONFIG.RewardItem cash = new DYNAMIC_INSTANCE_CONFIG.RewardItem();
            cash.tid = (uint)TYPEBINDCASH;
            cash.count = dungeonConf.first_3star_reward_bind_cash;
            AwardItems.Add(cash);
        }
        if (dungeonConf.first_3star_reward_bind_money > 0)
        {
            DYNAMIC_INSTANCE_CONFIG.RewardItem cash = new DYNAMIC_INSTANCE_CONFIG.RewardItem();
            cash.tid = (uint)TYPEMONEY;
            cash.count = dungeonConf.first_3star_reward_bind_money;
            AwardItems.Add(cash);
        }
        if (dungeonConf.first_3star_reward_exp > 0)
        {
            DYNAMIC_INSTANCE_CONFIG.RewardItem cash = new DYNAMIC_INSTANCE_CONFIG.RewardItem();
            cash.tid = (uint)TYPEXP;
            cash.count = dungeonConf.first_3star_reward_exp;
            AwardItems.Add(cash);
        }
        // Reputation uses its display item id as the tid instead of a tag, and it is added only
        // when the reputation tid, amount and display id are all positive.
        if (dungeonConf.first_3star_reward_repu_tid > 0 && dungeonConf.first_3star_reward_repu_amount > 0 && dungeonConf.first_3star_reward_repu_display_item_id > 0)
        {
            DYNAMIC_INSTANCE_CONFIG.RewardItem cash = new DYNAMIC_INSTANCE_CONFIG.RewardItem();
            cash.tid = (UInt32)dungeonConf.first_3star_reward_repu_display_item_id;
            cash.count = dungeonConf.first_3star_reward_repu_amount;
            AwardItems.Add(cash);
        }
        // Trimming from the end drops currency rewards before items. With 3 items plus cash and
        // money, AWARDNUM 4 removes the money entry.
        while
        (AwardItems.Count > AWARDNUM)
        {
            AwardItems.RemoveAt(AwardItems.Count - 1);
        } 
        // When there are no rewards the grid is hidden; otherwise it is cleared and re-initialised
        // with one cell per entry.
        if (awards_Views != null)
        {
            if (AwardItems != null && AwardItems.Count > 0)
            {
                awards_Views.gameObject.SetActive(true);
                awards_Views.Clear();
                awards_Views.Init(AwardItems.Count, CreateOneStarPrize, SelectOneStarPrice);
                awards_Views.UpdateView();
            }
            else
            {
                awards_Views.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// The grid is built with AwardItems.Count cells, so index maps directly to AwardItems. The
    /// floor's pass flag is passed along with the reward.
    /// </summary>
    void CreateOneStarPrize(DlgGridCell cell, int index)
    {
        DlgTowerAwardCell awardCell = cell as DlgTowerAwardCell;
        if (awardCell != null)
        {

            if (generalInfo != null)
            {
                awardCell.SetData(AwardItems[index].tid, AwardItems[index].count, generalInfo.isPass);
            }
        }
    }
    /// <summary>
    /// Selecting a reward cell asks it to show its item.
    /// </summary>
    void SelectOneStarPrice(DlgGridCell cell, int index)
    {
        DlgTowerAwardCell awardCell = cell as DlgTowerAwardCell;
        if (awardCell != null)
        {
            awardCell.ShowItem();
        }

    }
	
	/// <summary>
	/// Passes this row's dungeon config to the tower dialog, which handles the mode swap.
	/// </summary>
	private void OnChallengeModeSwapBtnClick()
	{
		DlgHundredTower dlg = UEGlobal.GetUIMan().GetDialog<DlgHundredTower>();
		if(dlg != null)
		{
			if(generalInfo != null)
			{
				dlg.ChallengeModeSwap(generalInfo.dungeonConf);
			}
		}
	}
	
    /// <summary>
    /// Releases the map texture request for the current bgPath and drops the references held by the
    /// row.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (dungeonMap_Texture != null && generalInfo != null)
        {
            dungeonMap_Texture.mainTexture = null;
            UEUITools.ReleaseAsset(generalInfo.bgPath, MapTextureLoaded, true);
        }

        pageInfo = null;
        generalInfo = null;
        AwardItems = null;
    }

    /// <summary>
    /// Asset-load callback. A null result is ignored, which leaves the texture cleared by InitData.
    /// </summary>
    void MapTextureLoaded(string str, object obj)
    {
        if (obj == null) return;
        if (dungeonMap_Texture != null)
        {
           dungeonMap_Texture.mainTexture = obj as Texture;            
        }
    }

    /// <summary>
    /// Tints the selection widget; callers pass the colour that marks this row as selected or not.
    /// </summary>
    public void SetSelectedColor(Color tarCol)
    {
        if (null != selectedUI)
        {
            selectedUI.color = tarCol;
        }
    }  
}
