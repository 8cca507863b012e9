/*
 * Drives a panel that lists the maze floors the player can go to, draws the last few as locked,
 * and shows counts for the ticket item and the wipe-out item. OnInit wires the buttons, starts the
 * texture loads and blanks the panel. OnShow then fills the ticket info, the wipe-out info and the
 * floors, and Tick redraws only the two item counts once per refresh period. Floor data moves from
 * the maze manager into mChooseFloor and mLockLayerStartIndex, and the scroll view's cell
 * callbacks read those fields back by index. Textures loaded in OnInit are cleared and released in
 * OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgApocalypseFloorSelection : DlgPanel {

    public UILabel floorDescription_Label;
    public DlgScrollView floorSelections_View;
    public DlgButton wipeOut_Btn;
    public DlgButton wipeOutItem_Btn;
    public UISprite wipeOutItem_Sprite;
    public UILabel wipeOutInfo_Label;
    public UISprite ticketItem_Sprite;
    public UILabel ticketInfo_Label;
    public DlgButton ticketQuickBuy_Btn;
    public DlgButton ticketItem_Btn;

    /// <summary>
    /// Handed unchanged to every floor cell through SetFloorNumber, together with that cell's
    /// locked flag.
    /// </summary>
    public UnityEngine.Color[] ColorSelections;

    public string texturePath1;
    public string texturePath2;
    public string texturePath3;
    public UITexture targettexture1;
    public UITexture targettexture2;
    public UITexture targettexture3;

    /// <summary>
    /// How many floors at the end of the list are drawn locked. ShowFloorInfo also passes it to
    /// GetCanGoFloors; with 12 floors and the default 5, indices 7 to 11 are locked.
    /// </summary>
    public int LockLayerDisplayNum = 5;

    // 数据
    private UEHostApocalypseMaze _apocalypseMazeMan;
    // 玩家通关的层数
    private int mPlayerPassFloor = 0;
    // 可以选择的楼层
    private List<int> mChooseFloor = null;
    // 上锁开始下标
    private int mLockLayerStartIndex = 0;

    // 刷新间隔
    private uint mRefreshPeroid = 500;
    /// <summary>
    /// Collects the milliseconds passed in from Tick. Its period is set from mRefreshPeroid in
    /// OnInit, so the item counts are redrawn about every half second instead of every frame.
    /// </summary>
    private UECounter mRefreshCounter = new UECounter();

    /// <summary>
    /// Fetches the manager from UEGlobal on first use and caches it. A null result is not cached,
    /// so later reads try again. ShowFloorInfo, OnSelectFloorCell and PopUpCall skip this cache and
    /// ask UEGlobal each time.
    /// </summary>
    private UEHostApocalypseMaze mApocalypseMazeMan
    {
        get 
        {
            if (_apocalypseMazeMan == null)
            {
                _apocalypseMazeMan = UEGlobal.GetApocalypseMazeMan();
            }
            return _apocalypseMazeMan;
        }
    }

    public override void OnInit()
    {
        base.OnInit();
        // Clears the cached floor state so a reused panel starts without old floors.
        mPlayerPassFloor = 0;
        mChooseFloor = null;

        // The period is in milliseconds, to match the conversion done in Tick.
        mRefreshCounter.period = mRefreshPeroid;
        mRefreshCounter.Reset(false);

        if (ticketItem_Btn != null)
        {
            ticketItem_Btn.SetOnClickCallback(OnTicketItemBtnClick);
        }

        if (ticketQuickBuy_Btn != null)
        {
            ticketQuickBuy_Btn.SetOnClickCallback(OnTicketQuickBuyBtnClick);
        }

        if (wipeOut_Btn != null)
        {
            wipeOut_Btn.SetOnClickCallback(OnWipeOutBtnClick);
        }

        if (wipeOutItem_Btn != null)
        {
            wipeOutItem_Btn.SetOnClickCallback(OnWipeOutItemBtnClick);
        }

        LoadTargetTexture();

        // Textures arrive later through callbacks; the labels, sprites and list are blanked now so
        // nothing old shows until OnShow fills them.
        SetPanelEmpty();
    }
    public override void OnShow()
    {
        base.OnShow();
        RefreshTicketInfo();
        RefreshWipeOutInfo();
        // Floors are rebuilt only here and not in Tick, so a floor change while the panel is open
        // stays hidden until the next OnShow or a direct ShowFloorInfo call.
        ShowFloorInfo();
    }

    protected override void Tick()
    {
        base.Tick();
        // Time.deltaTime is in seconds. A 0.0167 s frame gives 16.7, which truncates to 16, so
        // fractions of a millisecond are dropped every frame.
        uint dt = (uint)(Time.deltaTime * 1000);
        if (mRefreshCounter.IncCounter(dt))
        {
            // Restarts the count after each refresh so the next one waits a full period again.
            mRefreshCounter.Reset(false);
            RefreshTicketInfo();
            RefreshWipeOutInfo();
        }
    }

    /// <summary>
    /// 空框，为没有楼层信息的时候调用
    /// </summary>
    void SetPanelEmpty()
    {
        if (floorDescription_Label != null)
        {
            floorDescription_Label.text = string.Empty;
        }
        if (floorSelections_View != null)
        {
            floorSelections_View.Init(0, null, null);
            floorSelections_View.UpdateView(-1);
        }
        if (ticketItem_Sprite != null)
        {
            ticketItem_Sprite.spriteName = string.Empty;
        }
        if (ticketInfo_Label != null)
        {
            ticketInfo_Label.text = string.Empty;
        }
        if (wipeOutInfo_Label != null)
        {
            wipeOutInfo_Label.text = string.Empty;
        }
        if (wipeOutItem_Sprite != null)
        {
            wipeOutItem_Sprite.spriteName = string.Empty;
        }
    }
    /// <summary>
    /// 根据已有数据显示信息
    /// </summary>
    public void ShowFloorInfo()
    {
        // A null manager, or a null or empty floor list, leaves the panel blank.
        UEHostApocalypseMaze manager = UEGlobal.GetApocalypseMazeMan();
        if (manager != null)
        {
            mPlayerPassFloor = manager.GetHostPassMaxFloor();
            // LockLayerDisplayNum goes to the manager here and again to ShowFloors for the lock
            // split.
            mChooseFloor = manager.GetCanGoFloors(LockLayerDisplayNum);
            if (mChooseFloor != null && mChooseFloor.Count > 0)
            {
                ShowFloors(mChooseFloor,mPlayerPassFloor, LockLayerDisplayNum);
            }
            else
            {
                SetPanelEmpty();
            }
        }
        else
        {
            SetPanelEmpty();
        }
    }
    /// <summary>
    /// 传入玩家全部能够到达的楼层，然后按照设定，让某些楼层锁起来
    /// </summary>
    /// <param name="floors">玩家全部能够到达的楼层</param>
    /// <param name="passFloor">玩家通过的楼层</param>
    /// <param name="lockLayerNum">要显示为锁定的层数，0表示不需要锁定，负数无效</param>
    public void ShowFloors(List<int> floors,int passFloor,int lockLayerNum=0)
    {
        // Empty input clears the list but keeps the previous mChooseFloor, mPlayerPassFloor and
        // description text, because the method returns before setting them.
        if (floors == null || floors.Count <= 0)
        {
            floorSelections_View.Init(0, null, null);
            floorSelections_View.UpdateView(-1);
            return;
        }

        int numFloors = floors.Count;
        // Fewer floors than locked slots shows nothing at all; for example, 3 floors with 5 locked
        // gives an empty list.
        if (numFloors < lockLayerNum)
        {
            floorSelections_View.Init(0, null, null);
            floorSelections_View.UpdateView(-1);
            return;
        }
        // Stored before the view is initialised because OnCreateFloorCell and OnSelectFloorCell
        // read these fields by index.
        mPlayerPassFloor = passFloor;
        mChooseFloor = floors;

        // int.MaxValue puts the lock start past every index, so no cell is locked.
        if (lockLayerNum <= 0)
        {
            mLockLayerStartIndex = int.MaxValue;
        }
        else
        {
            // The lock covers the tail of the list. With 12 floors and 5 locked, the start index
            // is 7, so indices 7 to 11 are locked and 0 to 6 can be chosen. When both counts are
            // equal, the start is 0 and every floor is locked.
            mLockLayerStartIndex = numFloors - lockLayerNum;
        }
        if (floorDescription_Label != null)
        {
            string sDisplayString = string.Empty;
            if (mApocalypseMazeMan != null)
            {
                sDisplayString = mApocalypseMazeMan.GetLayerName(mPlayerPassFloor, true);
            }
            // A negative pass floor shows no description, even though a name was already looked
            // up.
            if (mPlayerPassFloor >= 0)
            {
                floorDescription_Label.text = sDisplayString;
            }
            else
            {
                floorDescription_Label.text = string.Empty;
            }
        }
        if (floorSelections_View != null)
        {
            if (mChooseFloor != null && mChooseFloor.Count > 0)
            {
                floorSelections_View.Init(mChooseFloor.Count, OnCreateFloorCell, OnSelectFloorCell);
                floorSelections_View.UpdateView(-1);
            }
            else
            {
                floorSelections_View.Init(0, null, null);
                floorSelections_View.UpdateView(-1);
            }
        }
    }
    /// <summary>
    /// 根据cell和index初始化缓存部件
    /// </summary>
    /// <param name="cell">DlgGridView自动创建或者从缓存中获取的cell</param>
    /// <param name="index">每一个cell的索引</param>
    void OnCreateFloorCell(DlgGridCell cell,int index)
    {
        DlgApocalypseMazeFloorSelectionCell floorCell = cell as DlgApocalypseMazeFloorSelectionCell;
        // Cells of another type, and indices outside mChooseFloor, are left as they are.
        if (floorCell != null && mChooseFloor != null && mChooseFloor.Count > index && index>=0)
        {
            string sDisplayString = string.Empty;
            if (mApocalypseMazeMan != null )
            {
                // The cell text is the layer name of the floor value at this index, looked up with
                // false, while the description uses true.
                sDisplayString = mApocalypseMazeMan.GetLayerName(mChooseFloor[index],false);
            }
            // Uses the same test as OnSelectFloorCell, so a cell drawn locked also ignores clicks.
            if (index >= mLockLayerStartIndex)
            {
                floorCell.SetFloorNumber(sDisplayString, true,ColorSelections);
            }
            else
            {
                floorCell.SetFloorNumber(sDisplayString,false,ColorSelections );
            }

        }
    }
    /// <summary>
    /// 当cell被选中的时候调用
    /// </summary>
    /// <param name="cell">DlgGridView自动创建或者从缓存中获取的cell</param>
    /// <param name="index">每一个cell的索引</param>
    void OnSelectFloorCell(DlgGridCell cell, int index)
    {
        DlgApocalypseMazeFloorSelectionCell floorCell = cell as DlgApocalypseMazeFloorSelectionCell;
        if (floorCell != null && mChooseFloor != null && mChooseFloor.Count > index && index >= 0)
        {
            if (index >= mLockLayerStartIndex)
            {
                // 已经锁定暂时无响应
            }
            else
            {
                UEHostApocalypseMaze manager = UEGlobal.GetApocalypseMazeMan();
                if (manager != null)
                {
                    // Sends the floor value stored at the index, not the index itself.
                    manager.SelectMazeLayer(mChooseFloor[index], true);
                }
            }

        }

    }
    // 确认回调
    void PopUpCall(DlgMsgBox.MB_BUTTON whichBtn, object info1, object info2, object info3)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            // info1 must hold a boxed int; a null or another type makes this unboxing throw.
            int nLayer = (int)info1;
            // Only layers above zero reach the manager; zero or a negative value does nothing.
            if (nLayer > 0)
            {
                UEHostApocalypseMaze manager = UEGlobal.GetApocalypseMazeMan();
                if (manager != null)
                {
                    manager.SelectMazeLayer(nLayer, true);
                }
            }

        }
    }
    public void RefreshTicketInfo()
    {
        // With no manager, the sprite and label are blanked. With a manager but no config, nothing
        // is changed.
        if (mApocalypseMazeMan != null)
        {
            APOCALYPSE_MAZE_CONFIG config = UEDataUtil.GetApocalypseMazeConfig();
            if (config != null)
            {
                UEIvtrItem item = UEDataUtil.GetIvrtInfo(config.cost_item_id);

                int num = 0;
                UEHostPackSet pack = UEGlobal.GetHostPackSet();
                if (pack != null)
                {
                    // Counts the configured cost item in the host pack. The count stays 0 when
                    // there is no pack, which also shows the quick-buy button.
                    num = pack.GetItemNum(config.cost_item_id, true);
                }
                // Quick buy is shown only when the player holds no tickets.
                if (num <= 0)
                {
                    if (ticketQuickBuy_Btn != null)
                    {
                        ticketQuickBuy_Btn.Show(true);
                    }
                }
                else
                {
                    if (ticketQuickBuy_Btn != null)
                    {
                        ticketQuickBuy_Btn.Show(false);
                    }
                }

                // If the item lookup fails, the previous icon stays while the count still updates.
                if (ticketItem_Sprite!=null && item != null)
                {
                    UEUITools.SetSpriteName(ticketItem_Sprite, item.GetIconName(), UEUITools.SpriteSetType.None);
                }
                if (ticketInfo_Label != null)
                {
                    // The count fills the localised text looked up by key.
                    ticketInfo_Label.text = string.Format(UEGlobal.GetString("APOCAL_COST_ITEM_TEXT"), num);
                }
            }
        }
        else
        {
            if (ticketItem_Sprite != null)
            {
                ticketItem_Sprite.spriteName = string.Empty;
            }
            if (ticketInfo_Label != null)
            {
                ticketInfo_Label.text = string.Empty;
            }
        }
    }
    /// <summary>
    /// Follows the same flow as RefreshTicketInfo for the wipe-out item, without a quick-buy
    /// button.
    /// </summary>
    public void RefreshWipeOutInfo()
    {
        if (mApocalypseMazeMan != null)
        {
            APOCALYPSE_MAZE_CONFIG config = UEDataUtil.GetApocalypseMazeConfig();
            if (config != null)
            {
                UEIvtrItem item = UEDataUtil.GetIvrtInfo(config.wipe_out_item_id);
                int num = 0;
                UEHostPackSet pack = UEGlobal.GetHostPackSet();
                if (pack != null)
                {
                    num = pack.GetItemNum(config.wipe_out_item_id, true);
                }
                if (wipeOutItem_Sprite != null && item != null)
                {
                    UEUITools.SetSpriteName(wipeOutItem_Sprite, item.GetIconName(), UEUITools.SpriteSetType.None);
                }
                if (wipeOutInfo_Label != null)
                {
                    wipeOutInfo_Label.text = string.Format(UEGlobal.GetString("APOCAL_COST_WIPEOUTITEM_TEXT"), num);
                }
            }
        }
        else
        {
            if (wipeOutItem_Sprite != null)
            {
                wipeOutItem_Sprite.spriteName = string.Empty;
            }
            if (wipeOutInfo_Label != null)
            {
                wipeOutInfo_Label.text = string.Empty;
            }
        }
    }
    /// <summary>
    /// 点击马上购买按钮
    /// </summary>
    private void OnTicketQuickBuyBtnClick()
    {
        if (mApocalypseMazeMan != null)
        {
            // The ticket count and quick-buy button are redrawn by the next timed refresh in Tick.
            mApocalypseMazeMan.BuyTicket(true);
        }
    }
    /// <summary>
    /// 点击门票物品，弹出物品说明。
    /// </summary>
    private void OnTicketItemBtnClick()
    {
        if (mApocalypseMazeMan != null)
        {
            APOCALYPSE_MAZE_CONFIG config = UEDataUtil.GetApocalypseMazeConfig();
            if (config != null)
            {
                // Shows the hover for the configured ticket item id, whether or not the player
                // holds one.
                UIUtility.ShowIvtrItemHover(config.cost_item_id, DlgEquipHover.From.Other);
            }
        }
    }
    /// <summary>
    /// 点击回退物品，弹出物品详情
    /// </summary>
    private void OnWipeOutItemBtnClick()
    {
        if (mApocalypseMazeMan != null)
        {
            APOCALYPSE_MAZE_CONFIG config = UEDataUtil.GetApocalypseMazeConfig();
            if (config != null)
            {
                UIUtility.ShowIvtrItemHover(config.wipe_out_item_id, DlgEquipHover.From.Other);
            }
        }
    }
    /// <summary>
    /// 加载图片
    /// </summary>
    public void LoadTargetTexture()
    {
        // Each path is loaded only if it is set. An empty path leaves its texture untouched, and
        // OnDestroy skips its release the same way.
        if (!string.IsNullOrEmpty(texturePath1))
        {
            UEGlobal.GetUIAsset(texturePath1, OnTexture1Loaded, false);
        }
        if (!string.IsNullOrEmpty(texturePath2))
        {
            UEGlobal.GetUIAsset(texturePath2, OnTexture2Loaded, false);
        }
        if (!string.IsNullOrEmpty(texturePath3))
        {
            UEGlobal.GetUIAsset(texturePath3, OnTexture3Loaded, false);
        }
    }
    private void OnTexture1Loaded(string str, object obj)
    {
        Texture newTexture = obj as Texture;
        if (targettexture1 != null && newTexture != null)
        {
            targettexture1.mainTexture = newTexture;
            // Removing the widget from its panel and marking it changed makes NGUI rebuild its
            // draw call with the new texture.
            targettexture1.RemoveFromPanel();
            targettexture1.MarkAsChanged();
        }
    }
    /// <summary>
    /// Only assigns the texture. This is the callback handed to ReleaseAsset for texturePath1 in
    /// OnDestroy; the 2 and 3 variants do the same for the other paths.
    /// </summary>
    private void OnTexture1Loaded2(string str, object obj)
    {
        Texture newTexture = obj as Texture;
        if (targettexture1 != null && newTexture != null)
        {
            targettexture1.mainTexture = newTexture;
        }
    }
    private void OnTexture2Loaded(string str, object obj)
    {
        Texture newTexture = obj as Texture;
        if (targettexture2 != null && newTexture != null)
        {
            targettexture2.mainTexture = newTexture;
            targettexture2.RemoveFromPanel();
            targettexture2.MarkAsChanged();
        }
    }
    private void OnTexture2Loaded2(string str, object obj)
    {
        Texture newTexture = obj as Texture;
        if (targettexture2 != null && newTexture != null)
        {
            targettexture2.mainTexture = newTexture;
        }
    }
    private void OnTexture3Loaded(string str, object obj)
    {
        Texture newTexture = obj as Texture;
        if (targettexture3 != null && newTexture != null)
        {
            targettexture3.mainTexture = newTexture;
            targettexture3.RemoveFromPanel();
            targettexture3.MarkAsChanged();
        }
    }
    private void OnTexture3Loaded2(string str, object obj)
    {
        Texture newTexture = obj as Texture;
        if (targettexture3 != null && newTexture != null)
        {
            targettexture3.mainTexture = newTexture;
        }
    }
    // 销毁材质
    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (targettexture1 != null)
        {
            // Each widget drops its texture before the matching path is released.
            targettexture1.mainTexture = null;
        }
        if (!string.IsNullOrEmpty(texturePath1))
        {
            UEUITools.ReleaseAsset(texturePath1, OnTexture1Loaded2, true);
        }
        if (targettexture2 != null)
        {
            targettexture2.mainTexture = null;
        }
        if (!string.IsNullOrEmpty(texturePath2))
        {
            UEUITools.ReleaseAsset(texturePath2, OnTexture2Loaded2, true);
        }
        if (targettexture3 != null)
        {
            targettexture3.mainTexture = null;
        }
        if (!string.IsNullOrEmpty(texturePath3))
        {
            UEUITools.ReleaseAsset(texturePath3, OnTexture3Loaded2, true);
        }
    }

    /// <summary>
    /// 点击回退按钮，回退一层
    /// </summary>
    private void OnWipeOutBtnClick()
    {
        if (mApocalypseMazeMan != null)
        {
            // Sends the request straight to the manager; the panel shows no confirmation of its
            // own.
            mApocalypseMazeMan.WipeOutMazeTopFloor(true);
        }
    }
}
