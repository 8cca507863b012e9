using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game-side UI helpers: item hovers, equipment slot lookups, time and progress texts.
/// </summary>
public static class UIUtility
{
    /// <summary>
    /// Kinds of "$&lt;...&gt;" tokens that ParseText replaces.
    /// </summary>
    public enum TextType
    {
        TITLE_COUPLES_NAME = 0,
    }

    /// <summary>
    /// When set, labels that show a template get its id appended (for testers).
    /// </summary>
    public static bool ShowDebugID = false;

    public static void AppendDebugID(UILabel label, long id)
    {
        if (ShowDebugID && label != null)
        {
            label.text = label.text + "(" + id + ")";
        }
    }

    #region Item hovers and equipment

    /// <summary>
    /// Shows the hover of an item template by id.
    /// </summary>
    public static void ShowIvtrItemHover(int tid, DlgEquipHover.From from = DlgEquipHover.From.Other)
    {
        ShowIvtrItemHover((uint)tid, from);
    }

    public static void ShowIvtrItemHover(uint tid, DlgEquipHover.From from = DlgEquipHover.From.Other)
    {
        ShowIvtrItemHover(UEIvtrItem.CreateItem(tid, 0u, 1, null), from, EQUIPMENT_SLOT.INVALID, -1);
    }

    /// <summary>
    /// Shows the hover for the item: the equipment hover for equipment, the item hover otherwise.
    /// </summary>
    public static void ShowIvtrItemHover(UEIvtrItem item, DlgEquipHover.From from = DlgEquipHover.From.Other, EQUIPMENT_SLOT slot = EQUIPMENT_SLOT.INVALID, int packIndex = -1)
    {
        if (item == null)
        {
            return;
        }
        UIManager uiMan = UIManager.Instance;
        bool fromPack = from == DlgEquipHover.From.EquipPack && packIndex >= 0;
        if (item is UEIvtrEquip)
        {
            DlgEquipHover dlg = uiMan.OpenDialog<DlgEquipHover>(false);
            if (dlg != null)
            {
                dlg.Init((UEIvtrEquip)item, from, slot, packIndex);
            }
        }
        else if (item is UEIvtrEquipSoul)
        {
            DlgEquipSoulHover dlg = uiMan.OpenDialog<DlgEquipSoulHover>(false);
            if (dlg != null)
            {
                dlg.Init((UEIvtrEquipSoul)item, fromPack ? DlgEquipSoulHover.From.ItemPack : DlgEquipSoulHover.From.Other, packIndex);
            }
        }
        else if (item is UEIvtrMedal)
        {
            DlgMedalHover dlg = uiMan.OpenDialog<DlgMedalHover>(false);
            if (dlg != null)
            {
                dlg.Init((UEIvtrMedal)item, fromPack ? DlgMedalHover.From.ItemPack : DlgMedalHover.From.Other, packIndex);
            }
        }
        else if (item is UEIvtrServantEquip)
        {
            DlgServantEquipHover dlg = uiMan.OpenDialog<DlgServantEquipHover>(false);
            if (dlg != null)
            {
                dlg.Init((UEIvtrServantEquip)item, fromPack ? DlgServantEquipHover.From.ItemPack : DlgServantEquipHover.From.Other, packIndex);
            }
        }
        else
        {
            DlgItemHover dlg = uiMan.OpenDialog<DlgItemHover>(false);
            if (dlg != null)
            {
                dlg.UpdateItem(item, fromPack ? packIndex : -1);
            }
        }
    }

    /// <summary>
    /// Refreshes the better-equipment marks of the open inventory.
    /// </summary>
    public static void CheckBetterEquip()
    {
        DlgInventory inventory = UIManager.Instance.GetDialog<DlgInventory>();
        if (inventory != null && inventory.IsShow())
        {
            inventory.UpdateShow();
        }
    }

    /// <summary>
    /// The worn equipment the given one would replace: the one in its slot, or for rings the
    /// weaker of the two (null when that slot is empty).
    /// </summary>
    public static UEIvtrEquip GetDestEquip(UEIvtrEquip equip)
    {
        UEInventory worn = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIPMENT);
        if (equip == null || worn == null)
        {
            return null;
        }
        if (equip.CanEquippedToSlot(EQUIPMENT_SLOT.RING1) || equip.CanEquippedToSlot(EQUIPMENT_SLOT.RING2))
        {
            UEIvtrEquip ring1 = worn.GetItem((int)EQUIPMENT_SLOT.RING1) as UEIvtrEquip;
            UEIvtrEquip ring2 = worn.GetItem((int)EQUIPMENT_SLOT.RING2) as UEIvtrEquip;
            if (ring1 == null || ring2 == null)
            {
                return null;
            }
            return ring1.GetFinalFightPower(false) <= ring2.GetFinalFightPower(false) ? ring1 : ring2;
        }
        return worn.GetItem((int)equip.GetEquipSlot()) as UEIvtrEquip;
    }

    /// <summary>
    /// Whether the host can wear the equipment and it has more fight power than what it replaces.
    /// </summary>
    public static bool IsEquipBetter(UEIvtrEquip equip)
    {
        if (equip == null || !equip.CanEquippedToHost())
        {
            return false;
        }
        UEIvtrEquip dest = GetDestEquip(equip);
        return dest == null || equip.GetFinalFightPower(true) > dest.GetFinalFightPower(false);
    }

    /// <summary>
    /// The equipment in the host's equipment pack that fits the slot, in pack order.
    /// </summary>
    public static List<UEIvtrEquip> GetEquipsBySlot(EQUIPMENT_SLOT slot)
    {
        List<UEIvtrEquip> list = new List<UEIvtrEquip>();
        List<int> packIndexes = GetPackIndexesBySlot(slot);
        UEInventory pack = UEGlobal.GetHostEquipPack();
        for (int i = 0; i < packIndexes.Count; i++)
        {
            list.Add((UEIvtrEquip)pack.GetItem(packIndexes[i]));
        }
        return list;
    }

    /// <summary>
    /// The place in GetEquipsBySlot's list of the equipment at a pack index (-1 when it is not there).
    /// </summary>
    public static int GetEquipIndexByPackIndex(int packIndex, EQUIPMENT_SLOT slot)
    {
        return GetPackIndexesBySlot(slot).IndexOf(packIndex);
    }

    /// <summary>
    /// The pack index of the equipment at a place of GetEquipsBySlot's list (-1 when out of range).
    /// </summary>
    public static int GetPackIndexByEquipIndex(int equipIndex, EQUIPMENT_SLOT slot)
    {
        List<int> packIndexes = GetPackIndexesBySlot(slot);
        return equipIndex >= 0 && equipIndex < packIndexes.Count ? packIndexes[equipIndex] : -1;
    }

    // Pack indexes of the equipment pack's items that can be worn in the slot.
    private static List<int> GetPackIndexesBySlot(EQUIPMENT_SLOT slot)
    {
        List<int> list = new List<int>();
        UEInventory pack = UEGlobal.GetHostEquipPack();
        if (pack == null)
        {
            return list;
        }
        for (int i = 0; i < pack.GetSize(); i++)
        {
            UEIvtrEquip equip = pack.GetItem(i) as UEIvtrEquip;
            if (equip != null && equip.CanEquippedToSlot(slot))
            {
                list.Add(i);
            }
        }
        return list;
    }

    /// <summary>
    /// The sprite of an empty equipment part: "Equip_Soul_All" for a mask of several parts (as the
    /// soul dialogs name it), "Equip_Soul_N" for the single part N (the slot's bit).
    /// </summary>
    public static string GetEquipDefaultIcon(uint partMask)
    {
        if (partMask == 0 || (partMask & (partMask - 1)) != 0)
        {
            return "Equip_Soul_All";
        }
        int part = 0;
        while ((partMask >> part) != 1u)
        {
            part++;
        }
        return "Equip_Soul_" + part;
    }

    /// <summary>
    /// The sprite name of a path id (level and star marks of items).
    /// </summary>
    public static string GetSpNameById(uint id)
    {
        return GetIconName(id);
    }

    /// <summary>
    /// A dungeon background texture by name, under the dungeon sprite folder (null when missing).
    /// </summary>
    public static Texture LoadDungeonSprite(string bgName)
    {
        if (string.IsNullOrEmpty(bgName))
        {
            return null;
        }
        string path = UEConfig.DUNGEON_SPRITE_ROOT + bgName;
        if (BelraVex.BelraVexRoot.ResMgr != null)
        {
            return BelraVex.BelraVexRoot.ResMgr.GetAsset(path) as Texture;
        }
        return Resources.Load(path.Replace('&', '/')) as Texture;
    }

    /// <summary>
    /// Shows or hides the main screen's dialogs (the main window, its menu and the joystick) that
    /// are open.
    /// </summary>
    public static void ShowOrHideMainUI(bool show)
    {
        UIManager uiMan = UIManager.Instance;
        DlgPanel[] panels = { uiMan.GetDialog<DlgMain>(), uiMan.GetDialog<DlgMainMenu>(), uiMan.GetDialog<DlgJoystick>() };
        for (int i = 0; i < panels.Length; i++)
        {
            if (panels[i] == null)
            {
                continue;
            }
            if (show)
            {
                panels[i].Show();
            }
            else
            {
                panels[i].Hide();
            }
        }
    }

    #endregion

    #region Texts

    /// <summary>
    /// The sprite name of an icon (a path id of the path table, or the path): its last segment without extension, e.g.
    /// "Icon&amp;Item&amp;sword_01.png" gives "sword_01".
    /// </summary>
    public static string GetIconName(uint pathID)
    {
        DataMan dataMan = UEGlobal.GetDataMan();
        return dataMan != null ? GetIconName(dataMan.GetPathByID(pathID)) : string.Empty;
    }

    public static string GetIconName(string iconPath)
    {
        if (string.IsNullOrEmpty(iconPath))
        {
            return string.Empty;
        }
        int cut = Math.Max(iconPath.LastIndexOf('&'), Math.Max(iconPath.LastIndexOf('/'), iconPath.LastIndexOf('\\')));
        string name = cut >= 0 ? iconPath.Substring(cut + 1) : iconPath;
        int dot = name.LastIndexOf('.');
        return dot > 0 ? name.Substring(0, dot) : name;
    }

    /// <summary>
    /// NGUI colour of the VIP level digits.
    /// </summary>
    public const string VIP_NUMBER_COLOR = "[ffd200]";

    /// <summary>
    /// A text with its numbers (the VIP levels) in the VIP colour; other characters stay as they are.
    /// </summary>
    public static string FormatVipText(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        return System.Text.RegularExpressions.Regex.Replace(text, "[0-9]+", m => VIP_NUMBER_COLOR + m.Value + "[-]");
    }

    /// <summary>
    /// Turns the first token "begin...end" of the given kind in str into a format slot; false when
    /// there is none.
    /// </summary>
    public static bool ParseText(ref string str, string begin, string end, TextType type)
    {
        if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(begin))
        {
            return false;
        }
        int start = str.IndexOf(begin, StringComparison.Ordinal);
        if (start < 0)
        {
            return false;
        }
        int stop = str.IndexOf(end, start + begin.Length, StringComparison.Ordinal);
        if (stop < 0)
        {
            return false;
        }
        // The token becomes the format slot the caller fills (the spouse's name for couple titles).
        str = str.Substring(0, start) + "{0}" + str.Substring(stop + end.Length);
        return true;
    }

    /// <summary>
    /// A text with its couple tokens ("$&lt;title_couples_name...&gt;") given the host's spouse, as
    /// titles show it; a text without them comes back as it is.
    /// </summary>
    public static string ParseText(string text)
    {
        if (string.IsNullOrEmpty(text) || text.IndexOf("$<", StringComparison.Ordinal) < 0)
        {
            return text;
        }
        const string couple = "$<title_couples_name";
        int start = text.IndexOf(couple, StringComparison.Ordinal);
        int stop = start < 0 ? -1 : text.IndexOf('>', start + couple.Length);
        if (stop < 0)
        {
            return text;
        }
        UEHostMarry marry = UEGlobal.GetHostMerry();
        string spouse = marry != null ? marry.GetSpouseName() : null;
        if (string.IsNullOrEmpty(spouse))
        {
            spouse = UEGlobal.GetString("TITLE_SPOUSE_UNKNOW");
        }
        return text.Substring(0, start) + spouse + ParseText(text.Substring(stop + 1));
    }

    /// <summary>
    /// Whether the host has reached the level; showTip notes the level needed when not.
    /// </summary>
    public static bool CheckPlayerLevel(int level, bool showTip)
    {
        if (UEGlobal.GetHostPlayerLevel() >= level)
        {
            return true;
        }
        if (showTip)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("LEVEL") + " " + level, DlgTipMan.MessageType.ERROR);
        }
        return false;
    }

    public static void SetLabelRed(UILabel label, bool isRed)
    {
        if (label != null)
        {
            label.color = isRed ? Color.red : Color.white;
        }
    }

    /// <summary>
    /// "cur/max", e.g. "3/10".
    /// </summary>
    public static string GetProgressText(long cur, long max)
    {
        return cur + "/" + max;
    }

    public static string GetLevelText(int level)
    {
        return "Lv." + level;
    }

    public static string GetExpText(long exp)
    {
        return "+" + exp;
    }

    /// <summary>
    /// Seconds as "HH:MM:SS", e.g. 3725 gives "01:02:05".
    /// </summary>
    public static string TimeToString(long seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
    }

    /// <summary>
    /// Seconds as "MM:SS" under an hour, "HH:MM:SS" otherwise; colorful wraps it in green.
    /// </summary>
    public static string TimeToString2(long seconds, bool colorful = false)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        string s = seconds >= 3600 ? TimeToString(seconds) : string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
        return colorful ? "[00ff00]" + s + "[-]" : s;
    }

    /// <summary>
    /// Seconds as "Nd HH:MM:SS" from a day on, "HH:MM:SS" otherwise.
    /// </summary>
    public static string TimeToStringDays(long seconds, bool colorful = false)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        string s = seconds >= 86400 ? (seconds / 86400) + "d " + TimeToString(seconds % 86400) : TimeToString(seconds);
        return colorful ? "[00ff00]" + s + "[-]" : s;
    }

    public static string TimeLengthToString(long seconds)
    {
        return TimeToString(seconds);
    }

    /// <summary>
    /// A counter as "MM:SS" (minSeconds is the floor it never shows below).
    /// </summary>
    public static string FormatCounterTime(int seconds, int minSeconds)
    {
        return TimeToString2(Math.Max(seconds, minSeconds));
    }

    #endregion
}
