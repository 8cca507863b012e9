/*
 * Drives the equipment reinforcement panel: a grid of the host's equipped items and a detail area
 * with stars, up to three boosted attributes, material and money costs, and the success chance.
 * Clicking a cell stores its index and rebuilds the detail area through UpdateDetailInfo, which
 * calls UpDateStar and UpdateNeed. The reinforce button checks the level cap and the materials,
 * then sends a request; results come back through ReinforceSucess or ReinforceFail, whose tweens
 * start the attribute animation run by Tick. OnInit must run first, because it fills the arrays
 * the other methods index.
 */
using UnityEngine;

public class DlgEquipReinforce : DlgPanel
{
    public DlgGridView _starView = null;
    public GameObject _centerInfo = null;
    public UILabel _nameLabel = null;
    public UILabel _currentReinforceLv = null;
    public UILabel _nextReinforceLv = null;
    public DlgGridView _attributeGrid = null;

    public UILabel _haveNumLabel = null;
    public UILabel _needNumLabel = null;
    public DlgButton _buyBtn = null;
    public UILabel _needMoneyLabel = null;

    public DlgButton _reinforceBtn = null;
    public UILabel _probability = null;
    public string _starSucessEffect;
    public string _nameSucessEffect;
    public Transform _nameEffectNode = null;
    
    public DlgButton _itemBtn = null;

    public UIPlayTween _playTween1 = null;
    public UIPlayTween _playTween2 = null;
    public UIPlayTween _playTween3 = null;
    public UIPlayTween _playTween4 = null;

    public DlgSimpleGridView _equipGridView = null;

    public DlgInventoryItem _dlgIvtrItem;
    public GameObject _noEquipTip;

    [HideInInspector]
    public GameObject NormalCon;
    [HideInInspector]
    public GameObject UpperlimitCon;

    /// <summary>
    /// Index of the selected equipment slot. It is also the grid cell index and the slot sent with
    /// the request; -1 means nothing is selected.
    /// </summary>
    private int _curSelectIndex = -1;

    /// <summary>
    /// The item shown in the detail area. It is set only by UpdateDetailInfo and read by the cost,
    /// star and result handlers.
    /// </summary>
    private UEIvtrEquip _curEquipItem = null;

    /// <summary>
    /// One wrapper per attribute row. CreateAttribute fills it during OnInit, and its size matches
    /// MAX_ATTRI_NUM.
    /// </summary>
    private DlgEquipReinforceAttribute[] ReinforceAttris = new DlgEquipReinforceAttribute[3];
    private const int MAX_ATTRI_NUM = 3;
    /// <summary>
    /// One star sprite per star cell, filled by CreateStar. StarEffectNode holds the matching
    /// effect anchors.
    /// </summary>
    private UISprite[] StarArray  = new UISprite[10];

    public const int MAX_STAR_NUM = 10;

    private Transform[] StarEffectNode = new Transform[10];

    private bool centerInfoVisible = false;

    private UEInventory bagPack = null;

    UECounter mCounter = null;

    /// <summary>
    /// Star sprite names, indexed by the reinforce level divided by MAX_STAR_NUM, so every ten
    /// levels move to the next entry. The twelve entries cover levels 0 to 119.
    /// </summary>
    private string[] StarSp = new string[12];

    /// <summary>
    /// Set when the success tween finishes, so that Tick animates the attribute rows. timeCount
    /// measures the time since then.
    /// </summary>
    bool needTcik = false;
    float timeCount = 0;

    /// <summary>
    /// Delay before Tick starts animating the rows. At zero, the animation begins on the first Tick
    /// after the success tween.
    /// </summary>
    private const float detailTime = 0.0f;//刚进界面时取消提示条

    public override void OnInit()
    {
        base.OnInit();

        // With a period of 500, fed in milliseconds from Tick, this counter paces the red point
        // check.
        mCounter = new UECounter();
        mCounter.period = 500;
        mCounter.pause = false;

        StarSp[0] = "Common_Star_Green";
        StarSp[1] = "Common_Star_Blue";
        StarSp[2] = "Common_Star_Purple";
        StarSp[3] = "Common_Star_Gold";
        StarSp[4] = "Common_Star_Green1";
        StarSp[5] = "Common_Star_Blue1";
        StarSp[6] = "Common_Star_Purple1";
        StarSp[7] = "Common_Star_Gold1";
        StarSp[8] = "Common_Star_Green2";
        StarSp[9] = "Common_Star_Blue2";
        StarSp[10] = "Common_Star_Purple2";
        StarSp[11] = "Common_Star_Gold2";

        // Materials are counted in this pack, while the equipment listed comes from
        // GetHostEquipment.
        bagPack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);
        _playTween2.resetOnPlay = true;
        _playTween3.resetOnPlay = true;
        // The grid Init callbacks fill ReinforceAttris, StarArray and StarEffectNode. Detail
        // updates index those arrays, so these calls must come first.
        _attributeGrid.Init(MAX_ATTRI_NUM, CreateAttribute);
        _attributeGrid.UpdateView();
        _starView.Init(MAX_STAR_NUM, CreateStar);
        _starView.UpdateView();
        _equipGridView.Init(OnCreateItemCell, OnClickItemCell);
        _reinforceBtn.SetOnClickCallback(ReinforceBtnClick);
        _itemBtn.SetOnClickCallback(ItemBtnClick);
        _buyBtn.SetOnClickCallback(BuyBtnClick);

        // The panel opens on listing type 0.
        _equipGridView.UpdateView(0);

        CheckRedPoint();
    }

    public override void OperateCall(string str)
    {
        base.OperateCall(str);
        // int.Parse throws on a non-numeric string, so callers must pass a plain integer.
        int index = int.Parse(str);
        ShowEquipByType(index);
    }

    public void ShowEquipByType(int type)
    {
        _equipGridView.UpdateView(type);
    }

    void CreateAttribute(DlgGridCell cell, int index)
    {
        // An existing wrapper is reused, so re-creating a cell only rebinds its three labels:
        // base, current bonus and next value.
        if(ReinforceAttris[index]==null)
        {
            ReinforceAttris[index] = new DlgEquipReinforceAttribute();
        }
        ReinforceAttris[index]._attributeCon = cell.gameObject;
        ReinforceAttris[index]._attriBaseLabel = cell.GetCellComponent<UILabel>(0);
        ReinforceAttris[index]._attriAddCurrLabel = cell.GetCellComponent<UILabel>(1);
        ReinforceAttris[index]._attriNextLabel = cell.GetCellComponent<UILabel>(2);
        // Captures the next label's local position when the cell is created, before any update
        // moves it.
        ReinforceAttris[index].nextLabelPos = ReinforceAttris[index]._attriNextLabel.transform.localPosition; 
    }

    void CreateStar(DlgGridCell cell, int index)
    {
        // The cell's own sprite is the star, and its first registered Transform is where the
        // success effect attaches.
        StarArray[index] = (UISprite)cell.GetComponent<UISprite>();
        StarEffectNode[index] = cell.GetCellComponent<Transform>(0);
    }

    void OnCreateItemCell(DlgGridCell cell, int index)
    {
        // The cell index maps directly to the equipment slot. Empty slots still get a cell in the
        // Empty state, so they can be clicked.
        UEIvtrItem equip = null;
        UEInventory inventory = UEGlobal.GetHostEquipment();
        if (inventory != null)
        {
            equip = inventory.GetItem(index);
            DlgInventoryItem item = cell.GetComponent<DlgInventoryItem>();
            if (item != null)
            {
                if (equip == null)
                {
                    item.SetItem(index, DlgInventoryItem.State.Empty, null);
                }
                else
                {
                    item.SetItem(index, DlgInventoryItem.State.Occupied, equip);
                }
            }
        }
    }

    void OnClickItemCell(DlgGridCell item, int index)
    {
        // Clicking the already selected cell does nothing, so the detail tween is not replayed.
        if(_curSelectIndex==index)
        {
            return;
        }
        DlgInventoryItem ivtrItem =item.GetComponent<DlgInventoryItem>();
        if(ivtrItem != null)
        {
            // An empty slot shows the no-equipment tip and still reaches UpdateDetailInfo, which
            // closes the detail area for a cell with no item.
            if (ivtrItem.IvtrSlotState == DlgInventoryItem.State.Empty)
            {
                _noEquipTip.SetActive(true);
            }
            else
            {
                _noEquipTip.SetActive(false);
            }


        }

        _curSelectIndex = index;
        UpdateDetailInfo();
    }


    public void UpdateDetailInfo()
    {

        // An index outside the grid closes the detail area, but only if it is visible. tween1 is
        // reset and played backwards, and HideCenterInfo runs when it finishes.
        if (_curSelectIndex >= _equipGridView.GetCellCount() || _curSelectIndex < 0)
        {
            if (_centerInfo.activeSelf)
            {
                SetPlayTweenFinish(_playTween1, HideCenterInfo);
                _playTween1.StopAll(false);
                _playTween1.ResetTween(false, false, false);
                _playTween1.Play(false);
            }
            return;
        }
        DlgGridCell cell =   _equipGridView.GetCell(_curSelectIndex);
        DlgInventoryItem curItem =(DlgInventoryItem) cell.GetComponent<DlgInventoryItem>();
        // A cell with no item takes the same closing path.
        if (curItem == null || curItem.IvtrItem == null)
        {
            if (_centerInfo.activeSelf)
            {
                SetPlayTweenFinish(_playTween1, HideCenterInfo);
                _playTween1.StopAll(false);
                _playTween1.ResetTween(false, false, false);
                _playTween1.Play(false);
            }
            return;
        }
        
        _curEquipItem = curItem.IvtrItem as UEIvtrEquip;
        _starView.UpdateView(-1);
        _nameLabel.color = UEUtility.GetQualityColor32(_curEquipItem.Quality);
        _nameLabel.text = _curEquipItem.Name;
        UpDateStar(_curEquipItem.EquipProp.reinforceLv);
        _currentReinforceLv.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_LV"),_curEquipItem.EquipProp.reinforceLv, _curEquipItem.EquipProp.reinforceMaxLv);
        // The next level is the current level plus one, capped at the maximum: level 5 of 20 shows
        // 6, and level 20 of 20 shows 20.
        int nextLv = _curEquipItem.EquipProp.reinforceLv + 1 < _curEquipItem.EquipProp.reinforceMaxLv ? _curEquipItem.EquipProp.reinforceLv + 1 : _curEquipItem.EquipProp.reinforceMaxLv;
        _nextReinforceLv.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_LV"), nextLv, _curEquipItem.EquipProp.reinforceMaxLv);

        // All rows are hidden first, so rows left unfilled below stay hidden for items with fewer
        // boosted stats.
        for (int i=0;i<MAX_ATTRI_NUM;i++)
        {
            ReinforceAttris[i]._attributeCon.SetActive(false);
        }
        int index = 0;
        float changed = _curEquipItem.EquipProp.reinforceRatioChanged;
        float nextChanged = _curEquipItem.EquipProp.nextRefinforceRatioChanged;
        UEIvtrEquip.ENHANCE_PROPERTY prop = _curEquipItem.EquipProp;
        // Rows are filled in the fixed order damage, defence, HP, hit, dodge, and filling stops at
        // three. An item with positive defence, HP, hit and dodge shows defence, HP and hit, and
        // leaves dodge out.
        if (prop.damageMax > 0 && index < MAX_ATTRI_NUM)
        {
            ReinforceAttris[index].SetInfo(_curEquipItem, IVTR_BASE_PROP.DMAGE, changed, nextChanged);
            index++;
        }
        if (prop.defence > 0 && index < MAX_ATTRI_NUM)
        {
            ReinforceAttris[index].SetInfo(_curEquipItem, IVTR_BASE_PROP.DEFENCE, changed, nextChanged);
            index++;
        }
        if (prop.hpAdded > 0 && index < MAX_ATTRI_NUM)
        {
            ReinforceAttris[index].SetInfo(_curEquipItem, IVTR_BASE_PROP.HP, changed, nextChanged);
            index++;
        }
        if (prop.hit > 0 && index < MAX_ATTRI_NUM)
        {
            ReinforceAttris[index].SetInfo(_curEquipItem, IVTR_BASE_PROP.HIT, changed, nextChanged);
            index++;
        }
        if (prop.dodge > 0 && index < MAX_ATTRI_NUM)
        {
            ReinforceAttris[index].SetInfo(_curEquipItem, IVTR_BASE_PROP.DODGE, changed, nextChanged);
            index++;
        }
        UpdateNeed();
        if(!_centerInfo.activeSelf)
        {
            _centerInfo.SetActive(true);
        }
   
        // Clearing the finish callbacks stops a pending HideCenterInfo from the closing path from
        // firing after this forward play.
        _playTween1.StopAll(false);
        _playTween1.onFinished.Clear();
        _playTween1.Play(true);

    }


    /// <summary>
    /// Lays out the ten stars for a level and returns the index of the star where the success
    /// effect should appear.
    /// </summary>
    private int UpDateStar(int level)
    {
        int effectStarIndex = 0;
        // The tier is level / 10 and the position is level % 10, so level 23 gives tier 2,
        // position 3.
        int ySpIndex = level / MAX_STAR_NUM;
        int xIndex  = level%MAX_STAR_NUM;
        // Position 0 means a row of ten was just completed, so the effect goes on the tenth star.
        // Level 23 puts it on star 2, and level 20 puts it on star 9.
        if (xIndex == 0)
        {
            effectStarIndex = 9;
        }
        else
        {
            effectStarIndex = xIndex - 1;
        }
        TweenAlpha ta;
        // At tier 12 or above, or with no next ratio, every star shows the last sprite without
        // pulsing, and the method returns 0.
        if (ySpIndex >= StarSp.Length || _curEquipItem.EquipProp.nextReinforceRatio == 0.0f)//一般来说 后者必为true
        {
            for (int i = 0; i < MAX_STAR_NUM; ++i)
            {
                StarArray[i].gameObject.SetActive(true);
                UEUITools.SetSpriteName(StarArray[i], StarSp[StarSp.Length - 1]);
                ta = StarArray[i].gameObject.GetComponent<TweenAlpha>();
                if (ta != null)
                {
                    ta.enabled = false;
                    StarArray[i].alpha = 1f;
                }
            }
            return 0;
        }

        // Each star first has its pulse stopped and its alpha restored to full, so no fade left
        // from an earlier level remains.
        for (int i = 0; i < MAX_STAR_NUM; i++)
        {
            ta = StarArray[i].gameObject.GetComponent<TweenAlpha>();
            if (ta != null)
            {
                ta.enabled = false;
                StarArray[i].alpha = 1f;
            }
            // Stars past the position show the previous tier's sprite, or are hidden in tier 0. At
            // level 23, stars 0 to 3 use tier 2 and stars 4 to 9 use tier 1; at level 3, stars 4
            // to 9 are hidden.
            if (i > xIndex)
            {
                if (ySpIndex == 0)
                {
                    StarArray[i].gameObject.SetActive(false);
                }
                else
                {
                    StarArray[i].gameObject.SetActive(true);
                    UEUITools.SetSpriteName(StarArray[i], StarSp[ySpIndex - 1]);
                }
            }
            else
            {
                StarArray[i].gameObject.SetActive(true);
                // Only the star at the position pulses. At level 20 that is star 0, drawn in tier
                // 2, while stars 1 to 9 show tier 1.
                if (ta != null && i == xIndex)
                {
                    ta.enabled = true;
                }
                UEUITools.SetSpriteName(StarArray[i], StarSp[ySpIndex]);
            }
        }
        return effectStarIndex;
    }

    /// <summary>
    /// Switches between the normal and upper-limit panels, then fills in the material, money and
    /// success chance for _curEquipItem, which must be set.
    /// </summary>
    void UpdateNeed()
    {
        //前提是NormalCon, UpperlimitCon脚本节点Init()调用之后才会被调用
        if (_curEquipItem.EquipProp.nextReinforceRatio == 0.0f)
        {
            // A next ratio of exactly zero is treated as the cap. The upper-limit panel replaces
            // the normal one, and the cost and chance labels keep their previous text.
            if (NormalCon != null)
            {
                NormalCon.SetActive(false);
            }

            if (UpperlimitCon != null)
            {
                UpperlimitCon.SetActive(true);
            }
            return;
        }
        else
        {
            if (NormalCon != null)
            {
                NormalCon.SetActive(true);
            }

            if (UpperlimitCon != null)
            {
                UpperlimitCon.SetActive(false);
            }
        }

        if (_dlgIvtrItem != null)
        {
            _dlgIvtrItem.SetItem(_curEquipItem.EquipProp.reinforceNeedTid);
        }
        // Materials are counted across the whole pack. When there are fewer than needed, the buy
        // button appears and the needed count turns red.
        int needsNumInPack = bagPack.GetItemTotalNum(_curEquipItem.EquipProp.reinforceNeedTid);
        int itemNum = (int)(_curEquipItem.EquipProp.reinforceNeedCount);
        int moneyNum = (int)(_curEquipItem.EquipProp.reinforceNeedMoney);
        if (needsNumInPack >= itemNum)
        {
            _buyBtn.gameObject.SetActive(false);
            _needNumLabel.color = Color.green;
        }
        else
        {
            _buyBtn.gameObject.SetActive(true);
            _needNumLabel.color = Color.red;
        }
        _needNumLabel.text = itemNum.ToString();
        _needMoneyLabel.text = moneyNum.ToString();
        _haveNumLabel.text = needsNumInPack.ToString();

        // The old text is kept so that tween4 plays only when the shown chance changes. A ratio of
        // 0.5 shows as 50%.
        string prb = _probability.text;
        _probability.text = _curEquipItem.EquipProp.reinforceSucRatio * 100 + "%";
        if(prb!=_probability.text)
        {
            _playTween4.resetOnPlay = true;
            _playTween4.Play(true, true, false);
        }

    }


    void ReinforceBtnClick()
    {
        // Clicks are ignored when there is no valid selection or no shown item.
        if (_curSelectIndex > _equipGridView.GetCellCount() - 1 || _curSelectIndex < 0 || _curEquipItem == null)
        {
            return;
        }

        int needsNumInPack = bagPack.GetItemTotalNum(_curEquipItem.EquipProp.reinforceNeedTid);
        int itemNum = (int)(_curEquipItem.EquipProp.reinforceNeedCount);
        string needsItemName = UEGlobal.GetDataMan().GetNameByID(ID_SPACE.ID_SPACE_ESSENCE, _curEquipItem.EquipProp.reinforceNeedTid);

        // At the cap, no request is sent, and the message shown depends on the enhance level
        // config.
        if (_curEquipItem.EquipProp.reinforceLv >= _curEquipItem.EquipProp.reinforceMaxLv)
        {
            ENHANCE_LEVEL_LIMIT_CONFIG enhanceLevelConfig = UEDataUtil.GetEnhanceLevelConfig();
            if (enhanceLevelConfig != null)
            {
               
                int heroLv = UEGlobal.GetHostPlayerLevel();
                int maxEnhanceLv = 0;
                // Takes the array index of the first level_limit entry above the item's cap as the
                // level to show. With entries 0, 10, 20, 30 and a cap of 20, the index is 3; if no
                // entry is above the cap, it stays 0.
                for (int i = 0; i < enhanceLevelConfig.level_limit.Length; i++)
                {
                    if (enhanceLevelConfig.level_limit[i] > _curEquipItem.EquipProp.reinforceMaxLv)
                    {
                        maxEnhanceLv = i;
                        break;
                    }
                }

                int maxHeroLv = UEGlobal.GetPlayerMaxLevelLimit();
                // The level message appears only when that index is positive and within the player
                // level limit; otherwise the plain maximum notice is shown. A null config shows no
                // message at all.
                if (maxEnhanceLv > 0 && maxEnhanceLv <= maxHeroLv)
                {
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EQUIP_PLAYER_MAXLEVEL"), maxEnhanceLv), DlgTipMan.MessageType.ERROR);
                }
                else
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_MAXLEVEL"), DlgTipMan.MessageType.ERROR);
                }
            }
            return;
        }

        // Missing materials are reported by item name, looked up in the essence ID space.
        if (itemNum > needsNumInPack)
        {
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EQUIP_NOENOUGH_ITEM"), needsItemName), DlgTipMan.MessageType.ERROR);
            return;
        }
        DlgGridCell cell = _equipGridView.GetCell(_curSelectIndex);
        DlgInventoryItem ivItem = cell.GetComponent<DlgInventoryItem>();
        // The request carries the slot index cast to ushort and the item's template ID. The panel
        // changes only when ReinforceSucess or ReinforceFail is later called with the result.
        if (ivItem != null && ivItem.IvtrItem != null)
        {
            //发送请求
            UEC2SCmd.UEGSC2SReinforce((ushort)(_curSelectIndex), (int)ivItem.IvtrItem.Tid);

        }
    }


    /// <summary>
    /// The notice and cost refresh run for a result on any slot, and the rest runs only for the
    /// shown slot. Every label and the stars are read from EquipProp, so they advance only if it
    /// already holds the new level.
    /// </summary>
    public void ReinforceSucess(ushort itemIndex)
    {
        UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_REINFORCE_SUCCESS"), DlgTipMan.MessageType.SUCCES);
        UpdateNeed();
        if (itemIndex != _curSelectIndex || _curEquipItem == null)
        {
            return;
        }

        _currentReinforceLv.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_LV"), _curEquipItem.EquipProp.reinforceLv, _curEquipItem.EquipProp.reinforceMaxLv);
        int nextLv = _curEquipItem.EquipProp.reinforceLv + 1 < _curEquipItem.EquipProp.reinforceMaxLv ? _curEquipItem.EquipProp.reinforceLv + 1 : _curEquipItem.EquipProp.reinforceMaxLv;
        _nextReinforceLv.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_LV"), nextLv, _curEquipItem.EquipProp.reinforceMaxLv);
        // Each row receives its current bonus and is flagged for Tick. The animation itself starts
        // only when tween2 finishes and SucessTween sets needTcik.
        for (int i = 0; i < MAX_ATTRI_NUM; i++)
        {
            ReinforceAttris[i].AddReinforceNum(_curEquipItem, _curEquipItem.EquipProp.reinforceRatioChanged);
            ReinforceAttris[i]._needTick = true;
        }
        SetPlayTweenFinish(_playTween2, SucessTween);
        _playTween2.Play(true);

        // The star effect is anchored on the star returned by UpDateStar; reaching level 23 marks
        // star 2.
        int effectStarIndex = UpDateStar(_curEquipItem.EquipProp.reinforceLv);
        UEGlobal.AddUIEffect(_starSucessEffect, StarEffectNode[effectStarIndex], null);

        DlgGridCell cell = _equipGridView.GetCell(_curSelectIndex);
        if (cell != null)
        {
            // The cell's first registered Transform anchors the name effect. The cell item is then
            // rebound to _curEquipItem, so it shows the updated item.
            Transform nameEffNode = cell.GetCellComponent<Transform>(0);
            if(nameEffNode != null)
            {
                UEGlobal.AddUIEffect(_nameSucessEffect, nameEffNode, null);
            }
           
            DlgInventoryItem item = cell.GetComponent<DlgInventoryItem>();
           
            item.SetItem(_curEquipItem);
        }


    }


    /// <summary>
    /// A failure notifies and refreshes costs for any slot. For the shown slot it then plays
    /// tween3, which resets the next labels when it finishes, and redraws the stars at the level
    /// EquipProp now holds.
    /// </summary>
    public void ReinforceFail(ushort itemIndex)
    {
        UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_REINFORCE_FAIL"), DlgTipMan.MessageType.ERROR);
        UpdateNeed();
        if (itemIndex != _curSelectIndex)
        {
            return;
        }

        SetPlayTweenFinish(_playTween3, FailTween);
        _playTween3.Play(true);
        int effectStarIndex = UpDateStar(_curEquipItem.EquipProp.reinforceLv);
    }

    protected override void  Tick()
    {
        base.Tick();

        // Each time the counter reports that its period has passed, the red points are recomputed
        // and the counter restarts, so the cells follow changes in pack and money.
        if (mCounter != null && mCounter.IncCounter((uint)(Time.deltaTime * 1000)))
        {
            CheckRedPoint();
            mCounter.Reset();
        }

        // After detailTime has passed, each row still flagged _needTick is ticked. needTcik stays
        // set while any row is flagged, so the loop stops only when no row remains flagged.
        if (needTcik)
        {
            timeCount += Time.deltaTime;
            if (timeCount < detailTime)
            {
                return;
            }
            needTcik = false;
            for (int i = 0; i < MAX_ATTRI_NUM; i++)
            {
                if (ReinforceAttris[i]._needTick)
                {
                    needTcik = true;
                    ReinforceAttris[i].Tick();
                }
            }
        }
    }

    /// <summary>
    /// Clearing before adding leaves each tween with a single finish callback, so a callback from
    /// an earlier play cannot fire after a later one.
    /// </summary>
    void SetPlayTweenFinish(UIPlayTween pt,EventDelegate.Callback callBack)
    {
        pt.onFinished.Clear();
        EventDelegate ed = new EventDelegate(callBack);
        pt.onFinished.Add(ed);
    }

    void ShowCenterInfo()
    {
        _centerInfo.SetActive(true);
    }

    void HideCenterInfo()
    {
        _centerInfo.SetActive(false);
    }

    /// <summary>
    /// Runs when tween2 finishes. It restarts the timing from zero and loads each row's next value
    /// from the new next ratio.
    /// </summary>
    private void SucessTween()
    {
        needTcik = true;
        timeCount = 0;
        for (int i = 0; i < MAX_ATTRI_NUM; i++)
        {
            ReinforceAttris[i].SetNextAttribute(_curEquipItem, _curEquipItem.EquipProp.nextRefinforceRatioChanged);
            ReinforceAttris[i].ResetAttriNextLabel();
        }
    }

    /// <summary>
    /// Runs when tween3 finishes. It only resets the next labels and changes no values.
    /// </summary>
    private void FailTween()
    {
        for (int i = 0; i < MAX_ATTRI_NUM; i++)
        {
            ReinforceAttris[i].ResetAttriNextLabel();
        }
    }

    private void ProChangeTween()
    {

    }

    /// <summary>
    /// Opens the material hover only for a positive material template ID.
    /// </summary>
    public void ItemBtnClick()
    {
        if(_curEquipItem != null && _curEquipItem.EquipProp.reinforceNeedTid>0)
            UIUtility.ShowIvtrItemHover(_curEquipItem.EquipProp.reinforceNeedTid, DlgEquipHover.From.Other);
    }

    public void BuyBtnClick()
    {

        // The buy dialog opens even without a material ID, but it is filled only for a positive
        // one.
        DlgGeneralItemBuy dgib = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);
        if (dgib != null)
        {
            if (_curEquipItem.EquipProp.reinforceNeedTid > 0)
                dgib.InitData(_curEquipItem.EquipProp.reinforceNeedTid);
        }
    }

    /// <summary>
    /// Performs the same cost refresh as UpdateNeed, without the cap check or the success chance.
    /// </summary>
    public void RefreshCostNum()
    {
        int needsNumInPack = bagPack.GetItemTotalNum(_curEquipItem.EquipProp.reinforceNeedTid);
        int itemNum = (int)(_curEquipItem.EquipProp.reinforceNeedCount);
        int moneyNum = (int)(_curEquipItem.EquipProp.reinforceNeedMoney);
        if (needsNumInPack >= itemNum)
        {
            _buyBtn.gameObject.SetActive(false);
            _needNumLabel.color = Color.green;
        }
        else
        {
            _buyBtn.gameObject.SetActive(true);
            _needNumLabel.color = Color.red;
        }
        _needNumLabel.text = itemNum.ToString();
        _needMoneyLabel.text = moneyNum.ToString();
        _haveNumLabel.text = needsNumInPack.ToString();
    }

    /// <summary>
    /// 显示可以强化的装备强化红点请求
    /// </summary>
    private void CheckRedPoint()
    {
        // Returns until both the grid and the material pack exist.
        if (_equipGridView == null || bagPack == null)
        {
            return;
        }

        UEInventory curInventory = UEGlobal.GetHostEquipment();
        int count = curInventory != null ? curInventory.GetSize() : 0;
        
        // Checks at most the first ten equipment slots. A cell with an empty slot keeps its
        // current red point state.
        for (int i = 0; i < count && i < 10; i++)
        {
            UEIvtrEquip equip = curInventory.GetItem(i) as UEIvtrEquip;
            DlgGridCell cell =  _equipGridView.GetCell(i);
            if ((cell != null) && (equip != null))
            {
                int needsNumInPack = bagPack.GetItemTotalNum(equip.EquipProp.reinforceNeedTid);
                int itemNum = (int)(equip.EquipProp.reinforceNeedCount);
                bool isEnough = false;
                // Without a treasure object, the money counts as insufficient, so the red point is
                // hidden.
                if (UEGlobal.GetHostTreasure() != null)
                {
                    isEnough = UEGlobal.GetHostTreasure().CheckMoney(equip.EquipProp.reinforceNeedMoney, false);
                }
                // The red point shows only when the level is below the cap, the pack holds enough
                // material and CheckMoney accepts the money cost.
                if (equip.EquipProp.reinforceLv < equip.EquipProp.reinforceMaxLv     //强化等级未达上限
                    && itemNum <= needsNumInPack                                   //强化道具足够
                    && isEnough                                                    //钱币足够
                    )
                {
                    cell.ShowRedPoint(true, DlgButton.RedPointType.Red);
                }
                else
                {
                    cell.ShowRedPoint(false, DlgButton.RedPointType.Red);
                }
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Releases the array references when the panel is destroyed.
        ReinforceAttris = null;
        StarArray = null;
        StarEffectNode = null;
        StarSp = null;
    }

}
