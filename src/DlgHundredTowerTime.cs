/*
 * Shows the end-of-run result panel for a tower dungeon. ShowVictory stores the server grade
 * command, the mode and the drops, loads the dungeon config, and then picks one of three layouts
 * (self record, server record or normal). The layouts toggle nodes, write the record time and,
 * depending on mode, fill the reward grid through InitAward. Grid cells are filled and clicked
 * through CreateOneStarPrize and SelectOnStarPrice, which read back from the list InitAward chose.
 * ShowVictory also sets startTime and isCountingDown, and Tick closes the panel once displayTime
 * seconds pass. A second class fills one DPS ranking row from the dungeon's battle info.
 */
using System;
using System.Collections.Generic;
using UE = UnityEngine;

public class DlgHundredTowerTime : DlgPanel {
    public UE.GameObject Bg_Node = null;
    public UE.GameObject RecordMySelf_Node = null;
    public UILabel RecordTimeMySelf_Label = null;
    public UE.GameObject RecordServer_Node = null;
    public UILabel RecordTimeServer_Label = null;
    public UE.GameObject RecordNormal_Node = null;
    public UE.GameObject award_Node = null;
    public UILabel awards_Label = null;
    public DlgGridView awards_Views = null;
    public DlgButton leave_Btn = null;
    
    public UE.Color[] award_Colors = null;
    public UE.Color[] award_ShadowColos = null;
    
    public UE.Vector3[] gridViewLocalPosition = null;
    
    public int TweenGroup = 0;
    
    /// <summary>
    /// Most grid cells shown for Challenge drops; with 14 drops and the default 10, only the first
    /// 10 appear.
    /// </summary>
    public int dropCount = 10;

    /// <summary>
    /// Seconds before the panel closes itself. ShowVictory overwrites this from the config before
    /// it starts the countdown, so a running countdown always uses the configured value.
    /// </summary>
    public int displayTime = 3;
    /// <summary>
    /// Used time taken from the server command, shown through UIUtility.TimeToString in the record
    /// layouts.
    /// </summary>
    private int recordTime = 0;
    /// <summary>
    /// Millisecond stamp from UETimeUtil.GetMilliSecond taken when the countdown starts; Tick
    /// measures elapsed time against it.
    /// </summary>
    private uint startTime = 0;
    
    private bool isCountingDown = false;
    
    /// <summary>
    /// Rebuilt from scratch on each InitAward call; besides real items it can hold pseudo-entries
    /// with reserved tids at the top of the uint range.
    /// </summary>
    private List<DYNAMIC_INSTANCE_CONFIG.RewardItem> AwardItems = new List<DYNAMIC_INSTANCE_CONFIG.RewardItem>();
    
    /// <summary>
    /// The panel's own list filled from the items passed to ShowVictory, so later changes to the
    /// caller's list don't change which entries the grid indexes.
    /// </summary>
    private List<UEIvtrItem> dropItems = new List<UEIvtrItem>();

    private UEGSS2CInstanceGrade serverInfo = null;
    
    private DYNAMIC_INSTANCE_CONFIG conf = null;
    
    private UEDungeon.DUNGEON_TOWER_MODE towerMode;

    /// <summary>
    /// Hides every result node and the leave button and registers the leave callback, so nothing
    /// shows until ShowVictory picks a layout.
    /// </summary>
    public override void OnInit() {
        base.OnInit();

        if (RecordMySelf_Node != null) {
            RecordMySelf_Node.SetActive(false);
        }
        
        if (RecordServer_Node != null) {
            RecordServer_Node.SetActive(false);
        }
        if (Bg_Node != null) {
            Bg_Node.SetActive(false);
        }
        if (RecordNormal_Node != null) {
            RecordNormal_Node.SetActive(false);
        }
        
        if (award_Node != null) {
            award_Node.gameObject.SetActive(false);
        }
        
        if (leave_Btn != null) {
            leave_Btn.SetOnClickCallback(LeaveBtnOnClick);
            leave_Btn.gameObject.SetActive(false);
        }
        
        isCountingDown = false;
    }
    
    /// <summary>
    /// cmd is read before any null check and items goes to AddRange, so both must be non-null. If
    /// no config exists for cmd.inst_id the method returns before any layout or countdown, leaving
    /// the panel hidden with no auto close. An unlisted result type shows no layout, but the
    /// countdown still starts.
    /// </summary>
    public void ShowVictory(UEDungeon.DUNGEON_TOWER_RESULT type, UEDungeon.DUNGEON_TOWER_MODE mode, List<UEIvtrItem> items, 
                            UEGSS2CInstanceGrade cmd) {
        serverInfo = cmd;
        recordTime = cmd.used_time;
        towerMode = mode;

        dropItems.Clear();
        dropItems.AddRange(items);
        
        conf = UEDataUtil.GetDungeonConfig(cmd.inst_id);
        if (conf == null) return;
     
        // The cast truncates any fraction in the configured countdown.
        displayTime = (int)conf.count_down_on_finish;
        
        switch (type) {
            case UEDungeon.DUNGEON_TOWER_RESULT.RefreshSelfRecord:
                ShowVictorySelf();
                break;
            case UEDungeon.DUNGEON_TOWER_RESULT.RefreshServerRecord:
                ShowVictoryServer();
                break;
            case UEDungeon.DUNGEON_TOWER_RESULT.Normal:
                ShowVictoryNormal();
                break;
            default:
                break;
        }

        // The timer starts after the layout is built, so setup time does not count toward
        // displayTime.
        startTime = UETimeUtil.GetMilliSecond();
        isCountingDown = true;
    }
    
    /// <summary>
    /// Record-self layout: shows the background and own-record node and uses colour index 0. In
    /// Hundred mode the award block appears only when is_first_3star is 1, and the leave button is
    /// hidden. In Challenge mode the leave button and award block always show, with an empty label
    /// over the drop grid.
    /// </summary>
    private void ShowVictorySelf() {
        if (RecordMySelf_Node != null) {
            RecordMySelf_Node.SetActive(true);
        }
        
        if (Bg_Node != null) {
            Bg_Node.SetActive(true);
        }
        if (RecordNormal_Node != null) {
            RecordNormal_Node.SetActive(false);
        }
        if (RecordServer_Node != null) {
            RecordServer_Node.SetActive(false);
        }
        
        if (RecordTimeMySelf_Label != null) {
            RecordTimeMySelf_Label.text = UIUtility.TimeToString(recordTime);
        }
        
        if (serverInfo != null) {
            if (towerMode == UEDungeon.DUNGEON_TOWER_MODE.Hundred) {
                if (serverInfo.is_first_3star == 1) {
                    if (leave_Btn != null) {
                        leave_Btn.gameObject.SetActive(false);
                    }
                    
                    if (award_Node != null) {
                        award_Node.gameObject.SetActive(true);
                    }
                    
                    // Both colour arrays must hold at least two entries even though only index 0
                    // is read here; the server layout reads index 1 under the same check.
                    if (award_Colors != null && award_ShadowColos != null && awards_Label != null 
                        && award_Colors.Length >= 2 && award_ShadowColos.Length >= 2) {
                        awards_Label.gradientBottom = award_Colors[0];
                        awards_Label.effectColor = award_ShadowColos[0];
                        awards_Label.text = UEGlobal.GetString("TOWER_FIRST_AWARD");
                    }
                    
                    InitAward();
                } else {
                    if (award_Node != null) {
                        award_Node.gameObject.SetActive(false);
                    }
                }
            } else if (towerMode == UEDungeon.DUNGEON_TOWER_MODE.Challenge) {
                if (leave_Btn != null) {
                    leave_Btn.gameObject.SetActive(true);
                }
                
                if (award_Node != null) {
                    award_Node.gameObject.SetActive(true);
                }
                
                if (award_Colors != null && award_ShadowColos != null && awards_Label != null
                    && award_Colors.Length >= 2 && award_ShadowColos.Length >= 2) {
                    awards_Label.gradientBottom = award_Colors[0];
                    awards_Label.effectColor = award_ShadowColos[0];
                    awards_Label.text = String.Empty;
                }
                
                InitAward();
            }
        } else {
            if (award_Node != null) {
                award_Node.gameObject.SetActive(false);
            }
        }
        
        UEUITools.PlayTween(this, TweenGroup);
    }
    
    /// <summary>
    /// Same flow as ShowVictorySelf, but it shows the server-record node, writes the time to the
    /// server label and uses colour index 1.
    /// </summary>
    private void ShowVictoryServer() {
        if (RecordMySelf_Node != null) {
            RecordMySelf_Node.SetActive(false);
        }
        
        if (Bg_Node != null) {
            Bg_Node.SetActive(true);
        }
        if (RecordNormal_Node != null) {
            RecordNormal_Node.SetActive(false);
        }
        if (RecordServer_Node != null) {
            RecordServer_Node.SetActive(true);
        }
        
        if (RecordTimeServer_Label != null) {
            RecordTimeServer_Label.text = UIUtility.TimeToString(recordTime);
        }
        
        if (serverInfo != null) {
            if (towerMode == UEDungeon.DUNGEON_TOWER_MODE.Hundred) {
                if (serverInfo.is_first_3star == 1) {
                    if (leave_Btn != null) {
                        leave_Btn.gameObject.SetActive(false);
                    }
                    
                    if (award_Node != null) {
                        award_Node.gameObject.SetActive(true);
                    }
                    
                    if (award_Colors != null && award_ShadowColos != null && awards_Label != null
                        && award_Colors.Length >= 2 && award_ShadowColos.Length >= 2) {
                        awards_Label.gradientBottom = award_Colors[1];
                        awards_Label.effectColor = award_ShadowColos[1];
                        awards_Label.text = UEGlobal.GetString("TOWER_FIRST_AWARD");   
                    }
                    
                    InitAward();
                } else {
                    if (award_Node != null) {
                        award_Node.gameObject.SetActive(false);
                    }
                }
            } else if (towerMode == UEDungeon.DUNGEON_TOWER_MODE.Challenge) {
                if (leave_Btn != null) {
                    leave_Btn.gameObject.SetActive(true);
                }
                
                if (award_Node != null) {
                    award_Node.gameObject.SetActive(true);
                }
                
                if (award_Colors != null && award_ShadowColos != null && awards_Label != null
                    && award_Colors.Length >= 2 && award_ShadowColos.Length >= 2) {
                    awards_Label.gradientBottom = award_Colors[1];
                    awards_Label.effectColor = award_ShadowColos[1];
                    awards_Label.text = String.Empty;
                }
                
                InitAward();
            }
        } else {
            if (award_Node != null) {
                award_Node.gameObject.SetActive(false);
            }
        }
        
        UEUITools.PlayTween(this, TweenGroup);
    }
    
    /// <summary>
    /// Normal layout: background hidden and normal node shown, with no record time written. Hundred
    /// mode hides the award block and leaves the leave button as OnInit left it. Challenge mode
    /// shows the drop grid and clears the label without changing its colours.
    /// </summary>
    private void ShowVictoryNormal() {
        if (RecordMySelf_Node != null) {
            RecordMySelf_Node.SetActive(false);
        }
        
        if (Bg_Node != null) {
            Bg_Node.SetActive(false);
        }
        if (RecordNormal_Node != null) {
            RecordNormal_Node.SetActive(true);
        }
        if (RecordServer_Node != null) {
            RecordServer_Node.SetActive(false);
        }
        
        if (serverInfo != null) {
            if (towerMode == UEDungeon.DUNGEON_TOWER_MODE.Hundred) {
                if (award_Node != null) {
                    award_Node.gameObject.SetActive(false);
                }
            } else if (towerMode == UEDungeon.DUNGEON_TOWER_MODE.Challenge) {
                if (leave_Btn != null) {
                    leave_Btn.gameObject.SetActive(true);
                }
                
                if (award_Node != null) {
                    award_Node.gameObject.SetActive(true);
                }
                
                if (award_Colors != null && award_ShadowColos != null && awards_Label != null) {
                    awards_Label.text = String.Empty;
                }
                
                InitAward();    
            }
        } else {
            if (award_Node != null) {
                award_Node.gameObject.SetActive(false);
            }
        }
        
         UEUITools.PlayTween(this, TweenGroup);   
    }
    
    /// <summary>
    /// Builds AwardItems from the config's first_3star reward fields. It then positions the grid
    /// and sizes it for the mode: Hundred mode shows AwardItems, and Challenge mode shows dropItems
    /// capped at dropCount.
    /// </summary>
    private void InitAward() {
        if (conf == null) {
            return;
        }
        
        DYNAMIC_INSTANCE_CONFIG guideConfig = conf;
        if (guideConfig != null) {
            AwardItems.Clear();

            if (guideConfig.first_3star_reward_item != null) {
                for (int i = 0; i < guideConfig.first_3star_reward_item.Length; i++) {
                    // Entries with a zero count or zero tid are skipped, so empty config slots
                    // never become cells.
                    if (guideConfig.first_3star_reward_item[i].count != 0 && guideConfig.first_3star_reward_item[i].tid != 0) {
                        AwardItems.Add(guideConfig.first_3star_reward_item[i]);
                    }
                }
            }
        }

        // Each currency-like reward becomes a pseudo-item with its own reserved tid: bind cash
        // gets UInt32.MaxValue (4294967295), bind money MaxValue - 1 and exp MaxValue - 2. Each is
        // added only when its amount is above zero.
        if (guideConfig.first_3star_reward_bind_cash > 0) {
            DYNAMIC_INSTANCE_CONFIG.RewardItem SpecialCash = new DYNAMIC_INSTANCE_CONFIG.RewardItem();
            SpecialCash.tid = UInt32.MaxValue;
            SpecialCash.count = guideConfig.first_3star_reward_bind_cash;
            AwardItems.Add(SpecialCash);
        }
        
        if (guideConfig.first_3star_reward_bind_money > 0) {
            DYNAMIC_INSTANCE_CONFIG.RewardItem SpecialCash = new DYNAMIC_INSTANCE_CONFIG.RewardItem();
            SpecialCash.tid = UInt32.MaxValue - 1;
            SpecialCash.count = guideConfig.first_3star_reward_bind_money;
            AwardItems.Add(SpecialCash);
        }
        
        if (guideConfig.first_3star_reward_exp > 0) {
            DYNAMIC_INSTANCE_CONFIG.RewardItem SpecialCash = new DYNAMIC_INSTANCE_CONFIG.RewardItem();
            SpecialCash.tid = UInt32.MaxValue - 2;
            SpecialCash.count = guideConfig.first_3star_reward_exp;
            AwardItems.Add(SpecialCash);
        }

        // A reputation reward is added only when its tid, amount and display item id are all above
        // zero; the display item id is what the cell receives as the tid.
        if (guideConfig.first_3star_reward_repu_tid > 0 && guideConfig.first_3star_reward_repu_amount > 0 && guideConfig.first_3star_reward_repu_display_item_id > 0) {
            DYNAMIC_INSTANCE_CONFIG.RewardItem reputationAward = new DYNAMIC_INSTANCE_CONFIG.RewardItem();
            reputationAward.tid = (uint)guideConfig.first_3star_reward_repu_display_item_id;
            reputationAward.count = guideConfig.first_3star_reward_repu_amount;

            AwardItems.Add(reputationAward);
        }

        // Alignment and position are set before Init fills the grid.
        UpdateGridViewLocalPosition();
        
        if (towerMode == UEDungeon.DUNGEON_TOWER_MODE.Hundred) {
            if (awards_Views != null) {
                if (AwardItems != null && AwardItems.Count > 0) {
                    awards_Views.gameObject.SetActive(true);
                    
                    awards_Views.Clear();
                    // Hundred mode passes no selection callback, so clicking these cells does
                    // nothing here.
                    awards_Views.Init(AwardItems.Count, CreateOneStarPrize, null);
                    
                    awards_Views.UpdateView(-1);
                } else {
                    awards_Views.gameObject.SetActive(false);
                }
            }
        } else if (towerMode == UEDungeon.DUNGEON_TOWER_MODE.Challenge) {
            if (dropItems != null && dropItems.Count > 0) {
                int count = 0;
                // Caps the cell count. For example, 4 drops give 4 cells, and 25 drops with
                // dropCount 10 give 10.
                if (dropItems.Count > dropCount) {
                    count = dropCount;
                } else {
                    count = dropItems.Count;
                }
                
                if (awards_Views != null) {
                    awards_Views.gameObject.SetActive(true);
                    awards_Views.Clear();
                    // SelectOnStarPrice is passed as the selection callback, so clicking a
                    // Challenge cell opens the item hover.
                    awards_Views.Init(count, CreateOneStarPrize, SelectOnStarPrice);
                    awards_Views.UpdateView(-1);
                }
            } else {
                if (awards_Views != null) {
                    awards_Views.gameObject.SetActive(false);
                }
            }
        }
    }
    
    /// <summary>
    /// Fills one grid cell by index. In Hundred mode the index goes into AwardItems unchecked,
    /// relying on Init having been given AwardItems.Count. Challenge mode range-checks the index
    /// against dropItems. Cells that are not DlgTowerAwardCell are left untouched.
    /// </summary>
    private void CreateOneStarPrize(DlgGridCell cell, int index) {
        DlgTowerAwardCell awardCell = cell as DlgTowerAwardCell;
        if (awardCell != null) {
            if (towerMode == UEDungeon.DUNGEON_TOWER_MODE.Hundred) {
                awardCell.SetData(AwardItems[index].tid, AwardItems[index].count, false);
            } else if (towerMode == UEDungeon.DUNGEON_TOWER_MODE.Challenge) {
                if (dropItems != null && dropItems.Count > index && index >= 0) {
                    awardCell.SetData(dropItems[index].Tid, dropItems[index].Count, false);
                }
            }
        }
    }
    
    /// <summary>
    /// Opens the item hover for a clicked Challenge drop. Other modes and out-of-range indexes are
    /// ignored.
    /// </summary>
    private void SelectOnStarPrice(DlgGridCell cell, int index) {
        DlgTowerAwardCell awardCell = cell as DlgTowerAwardCell;
        if (awardCell != null) {
            if (towerMode == UEDungeon.DUNGEON_TOWER_MODE.Challenge) {
                if (dropItems != null && dropItems.Count > index && index >= 0) {
                    UIUtility.ShowIvtrItemHover(dropItems[index], DlgEquipHover.From.Other, EQUIPMENT_SLOT.INVALID, -1);
                }
            }
        }
    }

    /// <summary>
    /// Closes the panel once the countdown set by ShowVictory runs out.
    /// </summary>
    protected override void Tick() {
        base.Tick();
        
        if (isCountingDown) {
            // The subtraction and the division by 1000 are both unsigned integer maths, so elapsed
            // time is whole seconds rounded down before the float conversion. For example, 2999 ms
            // gives 2.
            float timePass = (UETimeUtil.GetMilliSecond() - startTime) / 1000;
            
            // With displayTime 3, the close happens on the first tick at or after 3000 ms.
            if (timePass >= displayTime) {
                FinishAction();
            }
        }
    }
    
    /// <summary>
    /// The flag is cleared before Close so that later ticks don't call Close again.
    /// </summary>
    private void FinishAction() {
        isCountingDown = false;
        startTime = 0;
        Close();
    }
    
    /// <summary>
    /// Hundred mode left-aligns the grid at gridViewLocalPosition[0], and Challenge mode centres it
    /// at gridViewLocalPosition[1]. If the array is missing or too short for that index, the
    /// position is Vector3.zero.
    /// </summary>
    private void UpdateGridViewLocalPosition() {
        if (awards_Views == null) {
            return;
        }
        
        if (towerMode == UEDungeon.DUNGEON_TOWER_MODE.Hundred) {
            awards_Views._isCenterAlign = false;
            
            if (gridViewLocalPosition != null && gridViewLocalPosition.Length > 0) {
                awards_Views.transform.localPosition = gridViewLocalPosition[0];
            } else {
                awards_Views.transform.localPosition = UE.Vector3.zero;
            }
        } else if (towerMode == UEDungeon.DUNGEON_TOWER_MODE.Challenge) {
            awards_Views._isCenterAlign = true;
            
            if (gridViewLocalPosition != null && gridViewLocalPosition.Length > 1) {
                awards_Views.transform.localPosition = gridViewLocalPosition[1];
            } else {
                awards_Views.transform.localPosition = UE.Vector3.zero;
            }
        }
    }
    
    /// <summary>
    /// Static, so it uses no panel state. It clears the host player's target, sends the
    /// leave-instance command and then ends the local dungeon, skipping any step whose object is
    /// null.
    /// </summary>
    public static void LeaveBtnOnClick() {
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player != null) {
            player.UNSelectTarget();
        }
        
        UEC2SCmd.CmdLeaveInstance();
        
        UEDungeon dungeon = UEGlobal.GetDungeon();
        if (dungeon != null) {
            dungeon.EndDungeon();
        }
    }
}

/// <summary>
/// Ranking row for one player's damage in the dungeon's battle results.
/// </summary>
internal class DlgInstanceDPSRankCell : DlgScrollCell {
    public UILabel rankLabel;
    public UISprite prop;
    public UILabel playerName;
    public UISlider harmProgress;
    public UE.GameObject TeamDPS;
    public UE.GameObject PlayerDPS;
    public UILabel SingleDPSLabel;
    public UILabel TeamDPSLabel;
    public UILabel TeamDPSPercentLabel;

    /// <summary>
    /// index is the zero-based rank, shown plus one, and count is the number of ranked entries.
    /// With a count of 0 nothing is written. A count of 1 shows damage per second, and higher
    /// counts show total damage and its share of allDamage. The progress bar compares this entry
    /// with battleInfos[0].
    /// </summary>
    public void Init(UEDungeon.BattleInfo info, int index, int count) {
        if (TeamDPS == null || PlayerDPS == null || UEGlobal.GetDungeon() == null) {
            return;
        }

        // battleInfos[0] is read before count is checked, so the dungeon's list must hold at least
        // one entry.
        long maxDamag = UEGlobal.GetDungeon().battleInfos[0].damage;
        long allDamage = UEGlobal.GetDungeon().allDamage;
        
        if (count == 0) {
            return;
        } else if (count == 1) {
            TeamDPS.SetActive(false);
            PlayerDPS.SetActive(true);
            
            int totalTime = UEGlobal.GetDungeon().used_time_Battle;
            if (totalTime > 0 && SingleDPSLabel != null) {
                // long divided by int is integer division. For example, 1250 damage over 60
                // seconds shows 20. No text is written when the battle time is zero or less.
                SingleDPSLabel.text = string.Format(UEGlobal.GetString("SPEED_UNIT"), info.damage/totalTime);
            }
        } else {
            TeamDPS.SetActive(true);
            PlayerDPS.SetActive(false);    
            
            if (TeamDPSLabel != null) {
                TeamDPSLabel.text = info.damage.ToString();
            }
            if (TeamDPSPercentLabel != null) {
                // Float division, so a zero allDamage yields no exception. For example, 300 of
                // 1200 shows "(25.0%)".
                TeamDPSPercentLabel.text = "(" + (info.damage*100f/allDamage).ToString("0.0") + "%)";
            }
        }

        string name = UEGlobal.GetPlayerName(info.roleid, false);
        int profID = (int)info.prof;
        int gender = info.gender;

        if (playerName != null)
            playerName.text = name;

        if (rankLabel != null)
            rankLabel.text = (index + 1).ToString();

        // The head icon is chosen from the player's profession and gender.
        if (prop != null)
            UEUITools.SetSpriteName(prop, UEPlayerUtil.GetHeadIcon(profID, gender), UEUITools.SpriteSetType.None);

        // Ratio against the first entry's damage. For example, 300 against 1200 gives 0.25, and
        // the first entry itself gets 1.
        if (harmProgress != null)
            harmProgress.value = (float)info.damage / (float)maxDamag;
    }
 }
