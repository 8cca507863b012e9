using System.Linq;
using UnityEngine;
using Xunit;

// In the world through the server stand-in: the GM console on the back-quote key, and the game
// settings loaded on entering and saved to the server when changed.
public class ConsoleSettingTests : TestGame
{
    public ConsoleSettingTests()
    {
        EnterWorld("tester");
    }

    [Fact]
    public void BackQuoteOpensTheConsoleWhoseGmLineSendsDebugCommand10()
    {
        Assert.Null(Shown<DlgConsole>());
        EngineLoop.PressKey(KeyCode.BackQuote);
        Frames(1);
        DlgConsole console = Shown<DlgConsole>();
        Assert.NotNull(console);

        console.InputBox.value = "gm 1 5";
        console.InputBox.Submit();
        Assert.True(RunUntil(() => Sent(10).Count > 0), Log());
        Assert.Equal(new byte[] { 10, 0, 1, 0, 1, 0, 0, 0, 5, 0, 0, 0 }, Sent(10)[0]);
    }

    [Fact]
    public void SettingsLoadOnEnteringThenAChangeIsSaved()
    {
        // the server's (empty) copy has come: saving is allowed from now on
        Assert.True(RunUntil(() => !UEGlobal.GetConfig().IsDefaultState), Log());

        DlgPushSetting push = UEGlobal.GetUIMan().OpenDialog<DlgPushSetting>(false);
        push.OnClickSetPush();
        Assert.True(RunUntil(() => mLog.Any(l => l == "protocol " + GNET.SetGameConfig.PROTOCOL_TYPE + " not answered")), Log());

        // a volume slider keeps its volume in the system settings
        DlgGameSetting sound = UEGlobal.GetUIMan().OpenDialog<DlgGameSetting>(false);
        sound._musicVolume.value = 0.25f;
        Assert.Equal(0.25f, UEGlobal.GetConfig().SysSet.MusicVolume);
    }
}
