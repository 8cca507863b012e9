using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gem compose page: one view a gem type of the compose config (UEGemComposeConf), each
/// listing the gems the host's level allows; the compose button asks the server to make the gem
/// chosen once the bag holds enough of its material gem.
/// </summary>
public class DlgGemCompose : DlgPanel
{
    public DlgGemComposeType[] _typeViews;  // by gem type of the config
    public DlgButton _composeBtn;

    // the gem chosen; its id is 0 when none is
    private UEGemComposeConf.GemComposeInfo mSelGem;

    public override void OnInit()
    {
        base.OnInit();
        if (_composeBtn != null)
        {
            _composeBtn.SetOnClickCallback(OnComposeClick);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        mSelGem = new UEGemComposeConf.GemComposeInfo();
        UEGemComposeConf conf = UEXmlConfigMan.GetInstance().GetConfig<UEGemComposeConf>(UEXmlConfigMan.ConfigType.GemCompose);
        for (int i = 0; conf != null && _typeViews != null && i < _typeViews.Length && i < conf.typeList.Count; i++)
        {
            _typeViews[i].SetInfo(conf.typeList[i], OnSelectGem, UEGlobal.GetHostPlayerLevel());
        }
        if (_typeViews != null && _typeViews.Length > 0 && conf != null && conf.typeList.Count > 0)
        {
            _typeViews[0].SelectDefault();
        }
    }

    private void OnSelectGem(UEGemComposeConf.GemComposeInfo gem)
    {
        mSelGem = gem;
    }

    /// <summary>
    /// Refused with the no-gem notice while no gem is chosen or the bag holds fewer material gems
    /// than one compose needs (the material's compose_need_essence).
    /// </summary>
    private void OnComposeClick()
    {
        DATA_TYPE dt;
        GEM_ESSENCE material = mSelGem.id != 0 ? UEGlobal.GetDataMan().GetData(mSelGem.matrrialGemId, ID_SPACE.ID_SPACE_ESSENCE, out dt) as GEM_ESSENCE : null;
        UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
        if (material == null || pack == null || pack.GetItemTotalNum(mSelGem.matrrialGemId) < Math.Max(1, material.compose_need_essence))
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GEM_CHANGE_NOGEM"), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEC2SCmd.GemCompose(mSelGem.id);
    }

    /// <summary>
    /// The server composed the gems (the bag's items come with their own commands): the player is
    /// told, and the counts of the views are read again.
    /// </summary>
    public void ComposeResult()
    {
        for (int i = 0; _typeViews != null && i < _typeViews.Length; i++)
        {
            _typeViews[i].RefreshInfo();
        }
        UEGlobal.ShowNotify(UEGlobal.GetString("GEM_COMPOSE_SUCCESS"), DlgTipMan.MessageType.SUCCES);
    }
}
