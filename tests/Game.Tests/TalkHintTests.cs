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

    [Fact]
    public void ANewHintReplacesTheCurrentWithoutItsFollowUp()
    {
        StartToWorld();
        // hint 901 (waiting to start) is followed by 902, which darkens the screen; hint 1 replaces 901
        UEHelpInfoConf conf = UEXmlConfigMan.GetInstance().GetConfig<UEHelpInfoConf>(UEXmlConfigMan.ConfigType.HelpInfo);
        conf.HelpInfos[901] = new HelpInfo { HelpId = 901, ReqLvlMin = -1, ReqLvlMax = -1, TrigTimesMax = 1, DelayStartCnt = 60000, NextHelp = 902 };
        conf.HelpInfos[902] = new HelpInfo { HelpId = 902, ReqLvlMin = -1, ReqLvlMax = -1, TrigTimesMax = 1, DelayStartCnt = 60000, UseCover = true };
        UEHelpHintMan man = UEGlobal.GetHelpHintMan();
        man.TrigHelpHint(901);
        man.TrigHelpHint(1);
        Assert.Equal(1, man.GetCurHelpInfo().HelpId);
        Assert.Equal(0u, man.GetHelpTriTimes(902));
        Assert.Null(Shown<DlgHintCover>());
    }
}
