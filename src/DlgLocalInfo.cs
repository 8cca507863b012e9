/*
 * Status strip showing local time, ping, battery and Wi-Fi from the game's UELocalInfo. OnInit
 * fills it once, and UpdateInfo refreshes it only while the info is marked Dirty. Setinfo clears
 * that flag, so repeated calls do nothing until the info changes again.
 */
using UnityEngine;

public class DlgLocalInfo : DlgChild
{
    /// <summary>
    /// 当前时间
    /// </summary>
    public UILabel Time;
    /// <summary>
    /// 电池电量信号量
    /// </summary>
    public UISlider PowerStrenth;
	/// <summary>
	/// ping信号量
	/// </summary>
	public UISlider PingStrenth;
    /// <summary>
    /// Wifi信息
    /// </summary>
    public UILabel Wifi;

    public override void OnInit()
    {
        base.OnInit();
        Setinfo(UEGlobal.GetGame().LocalInfo);
    }

    public void UpdateInfo()
    {
        if (UEGlobal.GetGame() == null)
        {
            return;
        }
        UELocalInfo linfo = UEGlobal.GetGame().LocalInfo;
        if (linfo == null ||!linfo.Dirty)
            return;
        Setinfo(linfo);
    }

    private void Setinfo(UELocalInfo info)
    {
        if (info == null)
            return;
        // Dirty is cleared before any label is written, even if some widgets are unassigned.
        info.Dirty = false;
        if (null != Time)
            Time.text = info.GetLocalTimeStr();
        if (null != PingStrenth)
        {
            float value = 0.0f;
            // The returned state is unused; only the fraction written into value moves the slider,
            // starting from 0 for ping and 1 for power.
            PING_STATE st = info.GetPingPercent(ref value);
            PingStrenth.value = value;
        }
        if (null != PowerStrenth)
        {
            float value = 1.0f;
            POWER_STATE st = info.GetPowerPercent(out value);
            PowerStrenth.value = value;
        }
        if (null != Wifi)
            Wifi.text = info.GetWIFIText();
    }
}
