/*
 * A chat-skin scroll cell: Init stores the skin data in BaseConf and sets the lock state, timed
 * icon, day-limit label, name and icon from the host's skin config. Tick then keeps the unlockable
 * mark and the new red point current every frame. The lock state is drawn by enabling one entry of
 * skinStates, indexed by the enum value.
 */
using System.Text;
using UnityEngine;

public class DlgChatSkinCell : DlgScrollCell
{

    /// <summary>
    /// The values index skinStates (LOCKED 0, UNLOCKED 1), and COUNT is how many entries _ShowState
    /// clears, so skinStates needs at least COUNT entries.
    /// </summary>
    private enum _ChatSkinCellState
    {
        LOCKED = 0,
        UNLOCKED,
        COUNT,
    }

    public GameObject[] skinStates;
    public UILabel TimeLimit;   // 时间限制

    public GameObject TimeLimitObj;
    public GameObject UnlockableMark;  // 可解锁标记
    public UISprite ChatSkinSprite; // 聊天皮肤图标

    public UILabel ChatSkinName;  // 聊天皮肤名称
    public GameObject TimeIcon;    // 时间标识图片

    /// <summary>
    /// Read by DlgChatSkin when the cell is selected. Tick does nothing while it is null.
    /// </summary>
    public UIDataChatSkin BaseConf;


    public void Init(UIDataChatSkin data)
    {
        BaseConf = data;
        if (data == null)
        { return; }

        UEHostUserChatSkin hostSkin = UEGlobal.GetUserChatSkin();

        if (hostSkin != null)
        {
            // The clock icon marks skins that are unlocked by an item and are timed. It is hidden
            // in every other case.
            if (hostSkin.IsChatSkinUnlockByItem(data.tid) && hostSkin.IsChatSkinTimed(data.tid))
            {
                if (TimeIcon != null)
                {
                    TimeIcon.SetActive(true);
                }
            }
            else
            {
                if (TimeIcon != null)
                {
                    TimeIcon.SetActive(false);

                }
            }

            if (hostSkin.IsChatSkinUnlock(data.tid))
            {
                _ShowState(_ChatSkinCellState.UNLOCKED);
            }
            else
            {
                _ShowState(_ChatSkinCellState.LOCKED);
                // Only locked, timed, item-unlocked skins show the day limit, formatted from the
                // CHAT_SKIN_TIME_LIMIT string with config.dayLimit. For unlocked skins the time
                // label is left as it was.
                if (hostSkin.IsChatSkinUnlockByItem(data.tid) && hostSkin.IsChatSkinTimed(data.tid))
                {
                    CHAT_SKIN_CONFIG config = hostSkin.GetConfig(data.tid);
                    if (TimeLimit != null && TimeLimitObj != null)
                    {
                        TimeLimit.enabled = true;
                        TimeLimitObj.SetActive(true);
                        string timeStr = string.Format(UEGlobal.GetString("CHAT_SKIN_TIME_LIMIT"), config.dayLimit);
                        TimeLimit.text = timeStr;
                    }
                }
                else if (TimeLimit != null && TimeLimitObj != null)
                {
                    TimeLimitObj.SetActive(false);
                    TimeLimit.enabled = false;
                }
            }
        }


        if (ChatSkinName != null)
        {
            CHAT_SKIN_CONFIG config = hostSkin.GetConfig(data.tid);
            ChatSkinName.text = config.name;
        }

        if (UnlockableMark != null)
        {
            // Cleared on Init, then set every frame by Tick from IsChatSkinUnlockable.
            UnlockableMark.SetActive(false);
        }
        if (ChatSkinSprite != null)
        {
            CHAT_SKIN_CONFIG config = hostSkin.GetConfig(data.tid);
            // The cell icon comes from the config's skin_path2, mapped to a sprite name by
            // UIUtility.GetIconName.
            string iconName = UIUtility.GetIconName((uint)config.skin_path2);
            UEUITools.SetSpriteName(ChatSkinSprite, iconName, UEUITools.SpriteSetType.None);
        }
    }

    protected override void Tick()
    {
        base.Tick();

        UEHostUserChatSkin hostSkin = UEGlobal.GetUserChatSkin();
        if (hostSkin != null && BaseConf != null)
        {
            if (hostSkin.IsChatSkinUnlockable(BaseConf.tid))
            {
                if (UnlockableMark != null)
                {
                    UnlockableMark.SetActive(true);
                }
            }
            else
            {
                if (UnlockableMark != null)
                {
                    UnlockableMark.SetActive(false);
                }
            }

            // Only turns the New red point on. DlgChatSkin turns it off when selecting the cell
            // removes the skin from the new set.
            if (hostSkin.IsChatSkinNew(BaseConf.tid))
            {
                ShowRedPoint(true, DlgButton.RedPointType.New);
            }
        }

    }


    /// <summary>
    /// Hides every state object up to COUNT, then shows the one at cellState's index.
    /// </summary>
    void _ShowState(_ChatSkinCellState cellState)
    {
        for (int i = 0; i < (int)_ChatSkinCellState.COUNT; i++)
        {
            skinStates[i].SetActive(false);
        }
        skinStates[(int)cellState].SetActive(true);
    }
}
