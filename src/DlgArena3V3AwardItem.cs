/*
 * Fills one reward row: a win-count caption and up to two award slots, each made of an icon and an
 * amount. SetInfo takes the award entry and its win count and uses the arena manager for icon
 * sprite names.
 */
using System;
using UnityEngine;

public class DlgArena3V3AwardItem : DlgChild
{
    public UILabel WinNumLabel;
    public UISprite AwardIcon1;
    public UILabel AwardNumLabel1;
    public UISprite AwardIcon2;
    public UILabel AwardNumLabel2;
    public GameObject Bg1;
    public GameObject Bg2;

    public void SetInfo(ARENA_CONFIG.Arena_Award info, int winNum)
    {
        UEArenaMan arenaMan = UEGlobal.GetArenaMan();
        // Without an arena manager the row is left exactly as it was.
        if (arenaMan == null)
            return;
        if (WinNumLabel != null)
        {
            WinNumLabel.text = String.Format(UEGlobal.GetString("ARENA_WIN"), winNum);
        }

        // A slot is shown only when its award exists and has a non-zero id; otherwise its icon and
        // amount are hidden. For example, awards [id 0, id 7] hide slot 1 and show slot 2.
        if (info.awards.Length >= 1 && info.awards[0].id != 0)
        {
            if (AwardIcon1 != null)
            {
                AwardIcon1.gameObject.SetActive(true);
                UEUITools.SetSpriteName(AwardIcon1, arenaMan.GetAwardIconSpName(info.awards[0].id));
            }
            if (AwardNumLabel1 != null)
            {
                AwardNumLabel1.gameObject.SetActive(true);
                AwardNumLabel1.text = info.awards[0].mount.ToString();
            }
        }
        else
        {
            if (AwardIcon1 != null)
            {
                AwardIcon1.gameObject.SetActive(false);
            }
            if (AwardNumLabel1 != null)
            {
                AwardNumLabel1.gameObject.SetActive(false);
            }
        }


        // The second slot follows the same rule, using award index 1.
        if (info.awards.Length >= 2 && info.awards[1].id != 0)
        {
            if (AwardIcon2 != null)
            {
                AwardIcon2.gameObject.SetActive(true);
                UEUITools.SetSpriteName(AwardIcon2, arenaMan.GetAwardIconSpName(info.awards[1].id));
            }
            if (AwardNumLabel2 != null)
            {
                AwardNumLabel2.gameObject.SetActive(true);
                AwardNumLabel2.text = info.awards[1].mount.ToString();
            }
        }
        else
        {
            if (AwardIcon2 != null)
            {
                AwardIcon2.gameObject.SetActive(false);
            }
            if (AwardNumLabel2 != null)
            {
                AwardNumLabel2.gameObject.SetActive(false);
            }
        }
    }
}
