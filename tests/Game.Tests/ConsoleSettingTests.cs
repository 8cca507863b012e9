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
        Assert.True(RunUntil(() => Saves() == 1), Log());

        // the main screen's view button turns the camera to 2.5D, the settings' view button back
        // to 3D; the change goes out on the three-minute save
        UIManager.Instance.GetDialog<DlgMain>()._changeViewBtn.SimulateClick();
        Assert.True(UEGlobal.IsCamGame2DMode());
        Assert.Equal("2.5D", UIManager.Instance.GetDialog<DlgMain>()._curViewLabel.text);
        push.Btn3DView.SimulatePressDown();
        push.Btn3DView.SimulatePressUp();
        Assert.False(UEGlobal.IsCamGame2DMode());
        Assert.Equal("3D", UIManager.Instance.GetDialog<DlgMain>()._curViewLabel.text);
        Frames(30 * 170);
        Assert.Equal(1, Saves());
        Assert.True(RunUntil(() => Saves() == 2), Log());

        // a volume slider keeps its volume in the system settings
        DlgGameSetting sound = UEGlobal.GetUIMan().OpenDialog<DlgGameSetting>(false);
        sound._musicVolume.value = 0.25f;
        Assert.Equal(0.25f, UEGlobal.GetConfig().SysSet.MusicVolume);
    }

    int Saves()
    {
        return mLog.Count(l => l == "protocol " + GNET.SetGameConfig.PROTOCOL_TYPE + " not answered");
    }
}
