using Xunit;

// An NPC's talk line in chat opens the talk dialog, whose clicks go through the talk's lines;
// reaching level 2 shows the shipped hint.
public class TalkHintTests : TestGame
{
    [Fact]
    public void NpcTalkShowsItsLinesOneClickAtATime()
    {
        // talk 7: two lines (id, talk, text, speaker name, model, side)
        UseAssetsWith("TalkProc", "1\t7\t70\t0\t0\t0", "2\t7\t71\t0\t0\t0", "3\t8\t80\t0\t0\t0");
        StartToWorld();

        UEPrtclChat.ShowNPCChat("$dialog7", 0, UENetDef.ChatChannel.LOCAL);
        DlgNormalDialog dlg = Shown<DlgNormalDialog>();
        Assert.NotNull(dlg);
        Assert.Equal(70u, CurLine(dlg).text);

        dlg.contentBtn.SimulateClick();
        Assert.Equal(71u, CurLine(dlg).text);
        dlg.contentBtn.SimulateClick();
        Frames(2);
        Assert.Null(Shown<DlgNormalDialog>());
    }

    static TALK_PROC CurLine(DlgNormalDialog dlg)
    {
        return (TALK_PROC)typeof(DlgNormalDialog).GetField("curDialogTemplate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dlg);
    }

    [Fact]
    public void LevelTwoShowsItsHint()
    {
        StartToWorld();
        Assert.Equal(0, Feed(new UEGSS2CLevelUp { idPlayer = UEGlobal.GetHostPlayerID(), LV = 2 }));
        Assert.True(RunUntil(() => Shown<DlgHelpHint>() != null, 30));
        Assert.Equal(UEXmlConfigMan.GetInstance().GetConfigText("HELP_HINT_TEXT_1"), Shown<DlgHelpHint>().HintText);
    }
}
