/*
 * Runs the dialog for sending a red packet. A tab picks the World or League type, and buttons step
 * the split count and the total amount between limits taken from the red packet config. Each Tick
 * writes those values back into the inputs and works out the cost from the selected type's
 * substitute prop. It also sets _CostCash, which _SendRedPacket reads to decide whether to ask for
 * confirmation before sending. _CalCashCost and the info block in Tick use the same prop
 * arithmetic, so a change to one should be made in the other.
 */
using UnityEngine;
using System;
using GNET;

class DlgRedPacketSend : DlgPanel
{    
    #region UI Attributes
    public UILabel CostLabel;
    public DlgSimpleTabView TabRedPacketType;//档位切换
    public DlgButton SendButton;
    public DlgCheckBox CheckUseRedPacketSubstitution;//是否使用道具，勾选
    public DlgButton AddCountBtn;
    public DlgButton ReduceCountBtn;
    public UIInput CountInput;
    public DlgButton AddAwardSumBtn;
    public DlgButton ReduceAwardSumBtn;
    public UIInput AwardSumInput;
    public UILabel SubstituteItemInfo;
    public UILabel UseSubstituteDesc;
    public UISprite SubPropSprite;
    public DlgButton SubPropButton;

    public UITexture Bg;
    public string BgPath = "Interface&Atlas&Textures&Texture_BG&Rename_Bg";
    #endregion
    #region Attributes
    /// <summary>
    /// Flipped by the checkbox. Read by Tick and _CalCashCost, and passed unchanged to the send
    /// command.
    /// </summary>
    bool _UseSubstitution = false;
    /// <summary>
    /// Written only in Tick's substitute-info block. _SendRedPacket reads it, so it reflects the
    /// last Tick and not the moment of the click.
    /// </summary>
    bool _CostCash = false; //替代道具不足时，费用由元宝购买
    /// <summary>
    /// These limits apply only when the config is missing. OnInit otherwise replaces all four with
    /// the config's split and amount bounds.
    /// </summary>
    int CountMin = 5;
    int CountMax = 20;
    int AwardMin = 100;
    int AwardMax = 1000;
    /// <summary>
    /// Both values start at their minimum in OnInit and change only through the step buttons. Tick
    /// writes them into the inputs every frame, so text typed into CountInput or AwardSumInput is
    /// overwritten on the next Tick.
    /// </summary>
    int _PacketCount = 0;
    int _PacketAwardSum = 0;
    RED_PACKET_CONFIG _RedPacketConfig; //红包相关数据
    #endregion
    RedPacketType _SelectedType = RedPacketType.World;

    #region Init
    public override void OnInit()
    {
        base.OnInit();
        _RedPacketConfig = UEDataUtil.GetRedPacketConfig();
        if (_RedPacketConfig != null)
        {
            //策划拟配分数量/金额两组不同数值
            CountMin = _RedPacketConfig.min_split_num;
            CountMax = _RedPacketConfig.max_split_num;
            AwardMin = _RedPacketConfig.min_total_amout;
            AwardMax = _RedPacketConfig.max_total_amout;
        }
        _PacketCount = CountMin;//默认为最少的那种红包，下同
        _PacketAwardSum = AwardMin;

        if (TabRedPacketType != null)
        {
            // The select callback sets _SelectedType. Selecting cell 0 right after Init makes
            // World the starting type.
            TabRedPacketType.Init(_RedPacketTypeSelect);
            TabRedPacketType.SelectCell(0, true);//默认选中世界红包
        }
        if (CheckUseRedPacketSubstitution != null)
        {
            CheckUseRedPacketSubstitution.SetOnClickCallback(_ToggleSubstitution);
        }
        if (AddCountBtn != null)
        {
            AddCountBtn.SetOnClickCallback(_AddCount);
            // The same handler is bound to the click and to the keep-press tick, so holding the
            // button keeps stepping until the limit check stops it.
            AddCountBtn.SetKeepPressTickCallback(_AddCount);
        }
        if (ReduceCountBtn != null)
        {
            ReduceCountBtn.SetOnClickCallback(_ReduceCount);
            ReduceCountBtn.SetKeepPressTickCallback(_ReduceCount);
        }
        if (AddAwardSumBtn != null)
        {
            AddAwardSumBtn.SetOnClickCallback(_AddAward);
            AddAwardSumBtn.SetKeepPressTickCallback(_AddAward);

        }
        if (ReduceAwardSumBtn != null)
        {
            ReduceAwardSumBtn.SetOnClickCallback(_ReduceAward);
            ReduceAwardSumBtn.SetKeepPressTickCallback(_ReduceAward);
        }
        if (SendButton != null)
        {
            SendButton.SetOnClickCallback(_SendRedPacket);
        }
        // The background is requested only when the texture has no main texture yet. OnDestroy
        // releases it with the same path and callback.
        if (null != Bg && null == Bg.mainTexture)
        {
            UEGlobal.GetUIAsset(BgPath, MapTextureLoaded);
        }
    }
    void MapTextureLoaded(string str, object obj)
    {
        // A null result leaves the current texture in place. A loaded object that is not a Texture
        // becomes null through the as cast.
        if (obj == null) return;
        Bg.mainTexture = obj as Texture;
    }
    protected override void Tick()
    {
        base.Tick();
        CountInput.value = _PacketCount.ToString();
        AwardSumInput.value = _PacketAwardSum.ToString();   
        // This is the first value only. The substitute-info block below may overwrite CostLabel in
        // the same Tick.
        CostLabel.text = _CalCashCost().ToString();
        if (UseSubstituteDesc != null)
        {
            if (_SelectedType == RedPacketType.World)
            {
                UseSubstituteDesc.text = UEGlobal.GetString("REDPACKET_USE_WORLD_PROP");
            }
            else if (_SelectedType == RedPacketType.League)
            {
                UseSubstituteDesc.text = UEGlobal.GetString("REDPACKET_USE_LEAGUE_PROP");
            }
        }
        if (SubstituteItemInfo != null)
        {

            int HaveNum = 0;
            int CanEnjoy = 0;
            int NeedNum = 0;
            if (_SelectedType == RedPacketType.World)
            {
                // With no pack set or no config, Tick returns here. The item info, CostLabel
                // override and _CostCash then keep the values from the last full Tick.
                if (UEGlobal.GetHostPackSet() == null || _RedPacketConfig == null)
                    return;
                HaveNum = UEGlobal.GetHostPackSet().GetItemNum((uint)_RedPacketConfig.world_packet_config.prop_id, true);//可用数量，包含集市中的数量
                // Integer division gives the number of props the amount needs: 500 with a
                // prop_value of 100 needs 5, and 550 would also need 5.
                NeedNum = _PacketAwardSum / _RedPacketConfig.world_packet_config.prop_value;//需要道具数量
                CanEnjoy = HaveNum * _RedPacketConfig.world_packet_config.prop_value;//目前拥有的道具相当抵多少元宝
                if (SubPropSprite != null && SubPropButton != null)
                {
                    UEIvtrItem ivtrItem = UEDataUtil.GetIvrtInfo((uint)_RedPacketConfig.world_packet_config.prop_id);
                    if (ivtrItem != null)
                    {
                        UEUITools.SetSpriteName(SubPropSprite, ivtrItem.GetIconName());
                    }

                    // The hover callback is registered again on every Tick, so it always shows the
                    // prop of the type selected now.
                    SubPropButton.SetOnClickCallback(   //道具可通过按钮查看hover
                    () =>
                    {
                        UIUtility.ShowIvtrItemHover((uint)_RedPacketConfig.world_packet_config.prop_id, DlgEquipHover.From.Other);
                    }
                    );   
                }
                
            }
            else if (_SelectedType == RedPacketType.League)
            {
                HaveNum = UEGlobal.GetHostPackSet().GetItemNum((uint)_RedPacketConfig.league_packet_config.prop_id, true);//可用数量，包含集市中的数量
                NeedNum = _PacketAwardSum / _RedPacketConfig.league_packet_config.prop_value;//需要道具数量
                CanEnjoy = HaveNum * _RedPacketConfig.league_packet_config.prop_value;//目前拥有的道具相当抵多少元宝
                if (SubPropSprite != null && SubPropButton != null)
                {
                    UEIvtrItem ivtrItem = UEDataUtil.GetIvrtInfo((uint)_RedPacketConfig.league_packet_config.prop_id);
                    if (ivtrItem != null)
                    {
                        UEUITools.SetSpriteName(SubPropSprite, ivtrItem.GetIconName());
                    }

                    SubPropButton.SetOnClickCallback(   //道具可通过按钮查看hover
                    () =>
                    {
                        UIUtility.ShowIvtrItemHover((uint)_RedPacketConfig.league_packet_config.prop_id, DlgEquipHover.From.Other);
                    }
                    );
                }
            }
            // For example, take an amount of 500, prop_value 100 and 3 props held. NeedNum is 5
            // and CanEnjoy is 300, so the label reads (3/3), the cost is 200 and cash is needed.
            // With 6 props held it reads (5/6) and the cost is 0.
            if (_UseSubstitution)
            {
                if (NeedNum <= HaveNum)
                {
                    SubstituteItemInfo.text = "(" + NeedNum.ToString() + "/" + HaveNum.ToString() + ")";
                    CostLabel.text = "0";
                    _CostCash = false;
                }
                else
                {
                    // When the props fall short, every prop held is used, so both sides of the
                    // label show HaveNum.
                    SubstituteItemInfo.text = "(" + HaveNum.ToString() + "/" + HaveNum.ToString() +")";
                    CostLabel.text = (_PacketAwardSum - CanEnjoy).ToString();
                    _CostCash = true;
                }
            }
            else if (!_UseSubstitution)
            {
                // Without substitution, the whole amount is paid in cash and no props are used,
                // hence 0 in front of the count held.
                CostLabel.text = _PacketAwardSum.ToString();
                SubstituteItemInfo.text = "(0/" + HaveNum.ToString() + ")";
                _CostCash = true;
            }
            
        }
    }
    void _ToggleSubstitution()
    {
        _UseSubstitution = !_UseSubstitution;
    }
    void _RedPacketTypeSelect(DlgGridCell cell, int index)
    {
        // Only index 0 maps to World; every other tab index is treated as League.
        if (index == 0)
        {
            _SelectedType = RedPacketType.World;
        }
        else
        {
            _SelectedType = RedPacketType.League;
        }
    }
    void _AddCount()
    {
        // The limit is checked before the step, so with the default 5 to 20 the count moves one at
        // a time and stops at 20.
        if (_PacketCount < CountMax)
        {
            _PacketCount++;
        }
    }
    void _ReduceCount()
    {
        if (_PacketCount > CountMin)
        {
            _PacketCount--;
        }
    }
    void _AddAward()
    {
        if (_PacketAwardSum < AwardMax)
        {
            // The check comes before the +100 step, so the sum stops at the first step that
            // reaches AwardMax or goes past it. With 100 and 1000 it runs 100, 200 and on up to
            // 1000.
            _PacketAwardSum+=100;
        }
    }
    void _ReduceAward()
    {
        if (_PacketAwardSum > AwardMin)
        {
            // Same rule downward: it stops at the first step that reaches AwardMin or goes below
            // it.
            _PacketAwardSum-=100;
        }
    }

    void _SendRedPacket()
    {
        if (_RedPacketConfig == null)
        {
            return;
        }
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null)
        {
            return;
        }
        string packetTypeHint = ""; 
        if (_SelectedType == RedPacketType.World)
        {
            packetTypeHint = UEGlobal.GetString("REDPACKET_WORLD_PACKET_SEND_HINT");
        }
        else
        {
            packetTypeHint = UEGlobal.GetString("REDPACKET_LEAGUE_PACKET_SEND_HINT");
        }
        // When cash is involved, an OK/Cancel box shows the cost from _CalCashCost and the type
        // hint, and the command goes out only on OK. Count, sum and type are read when the OK
        // callback runs, not when the box opens.
        if (_CostCash)
        {
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, string.Format(UEGlobal.GetString("REDPACKET_SEND_HINT"), _CalCashCost(), packetTypeHint), string.Empty,
              (btn, info1, info2, info3) =>
            {
                if (btn == DlgMsgBox.MB_BUTTON.OK)
                {
                    UEC2SCmd.SendRedPacket(_PacketCount, _PacketAwardSum, (byte)_SelectedType, _UseSubstitution);
                }
            }
        );
        }
        else
        {
            UEC2SCmd.SendRedPacket(_PacketCount, _PacketAwardSum, (byte)_SelectedType, _UseSubstitution);
        }
    }

    /// <summary>
    /// Returns the cash still to pay: 0 when the props held cover the amount, the amount minus the
    /// props' value when they do not, and the full amount without substitution. The World branch
    /// returns -1 when the pack set or the config is missing. NeedToBuy holds the prop count the
    /// amount needs, and NeedToPay holds the amount covered by the props held.
    /// </summary>
    int _CalCashCost()//计算需要花费的元宝
    {
        int HaveNum = 0;
        int NeedToPay = 0;
        int NeedToBuy = 0;
        if (_SelectedType == RedPacketType.World)
        {
            if (UEGlobal.GetHostPackSet() == null || _RedPacketConfig == null)
                return -1;//-1表示错误，0为不需要花费
            HaveNum = UEGlobal.GetHostPackSet().GetItemNum((uint)_RedPacketConfig.world_packet_config.prop_id, true);//目前拥有的道具
            NeedToBuy = _PacketAwardSum / _RedPacketConfig.world_packet_config.prop_value;//需要道具数量
            NeedToPay =  HaveNum * _RedPacketConfig.world_packet_config.prop_value;//目前拥有的道具相当抵多少元宝

        }
        else if (_SelectedType == RedPacketType.League)
        {
            HaveNum = UEGlobal.GetHostPackSet().GetItemNum((uint)_RedPacketConfig.league_packet_config.prop_id, true);//目前拥有的道具
            NeedToBuy = _PacketAwardSum / _RedPacketConfig.league_packet_config.prop_value;//需要道具数量
            NeedToPay = HaveNum * _RedPacketConfig.league_packet_config.prop_value;//目前拥有的道具相当抵多少元宝
        }
        if (_UseSubstitution)
        {
            if (NeedToBuy <= HaveNum)//有足够多道具时不需要花费
                return 0;
           
                // For example, an amount of 800, prop_value 100 and 2 props held give 800 - 200 =
                // 600.
                return _PacketAwardSum - NeedToPay;//道具全用完，还需要元宝购买剩余部分
           
        }
        else if (!_UseSubstitution)
        {
            return _PacketAwardSum;
        }
        return -1;
    }
    #endregion
    protected override void OnDestroy()
    {
        base.OnDestroy();
        UEUITools.ReleaseAsset(BgPath, MapTextureLoaded);
    }

    #region DlgPanel Interface
    public override void OperateCall(string str)
    {
        base.OperateCall(str);
        // Int32.Parse throws when the text is not a whole number in int range, so callers must
        // pass a plain tab index such as "0" or "1".
        int tabIndex = Int32.Parse(str);
        TabRedPacketType.SelectCell(tabIndex, true);
    }
    #endregion
}
