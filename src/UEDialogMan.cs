using System.Collections.Generic;

/// <summary>NPC talks (TALK_PROC) shown in the normal dialog and the player's clicks through them.</summary>
public class UEDialogMan
{
    // the line shown now; null when no talk is on
    TALK_PROC mCurLine;

    /// <summary>
    /// Shows the first line of the talk in the normal dialog.
    /// </summary>
    public void ShowTalk(uint talkId, UETalkType type, string msg = null)
    {
        List<TALK_PROC> lines = GetLines(talkId);
        if (lines.Count == 0)
        {
            BelraVex.UELogMan.LogError("ShowTalk, no talk " + talkId, BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }
        ShowLine(lines[0]);
    }

    /// <summary>
    /// A click on the talk: its next line, or the dialog closes after the last.
    /// </summary>
    public void ClickDialog(uint talkId)
    {
        List<TALK_PROC> lines = GetLines(talkId);
        int next = lines.IndexOf(mCurLine) + 1;
        if (next > 0 && next < lines.Count)
        {
            ShowLine(lines[next]);
            return;
        }
        mCurLine = null;
        DlgNormalDialog dlg = UEGlobal.GetUIMan().GetDialog<DlgNormalDialog>();
        if (dlg != null)
        {
            dlg.Close();
        }
    }

    private void ShowLine(TALK_PROC line)
    {
        mCurLine = line;
        DlgNormalDialog dlg = UEGlobal.GetUIMan().OpenDialog<DlgNormalDialog>(false);
        if (dlg != null)
        {
            dlg.SetInvisible(true);
            dlg.ShowDialog(line);
        }
    }

    private static List<TALK_PROC> GetLines(uint talkId)
    {
        List<TALK_PROC> lines = new List<TALK_PROC>();
        List<TALK_PROC> rows = UEGlobal.GetUIDataMan().GetDataList<TALK_PROC>(UIDataType.TalkProc);
        if (rows != null)
        {
            lines.AddRange(rows.FindAll(r => r.id_talk == talkId));
        }
        return lines;
    }
}
