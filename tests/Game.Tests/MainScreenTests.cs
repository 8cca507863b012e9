using Xunit;

// The main screen as its layout holds it: its parts, the joystick beside it, and the pages its
// parts open.
public class MainScreenTests : TestGame
{
    // Entering the world shows the main screen with its parts shown and ticking; the host
    // portrait's profession button opens the character pages.
    [Fact]
    public void MainScreenPartsShowAndTick()
    {
        EnterWorld("parts");
        DlgMain main = null;
        Assert.True(RunUntil(() => (main = Shown<DlgMain>()) != null), Log());
        Assert.NotNull(Shown<DlgJoystick>());
        DlgHostPlayer host = UIManager.Instance.GetDialog<DlgHostPlayer>();
        Assert.Same(main, host.ParentPanel);
        Assert.True(host.IsShow());
        Assert.True(UIManager.Instance.GetDialog<DlgQuickGoto>().IsShow());
        Assert.True(UIManager.Instance.GetDialog<DlgMainSkill>().IsShow());
        Assert.True(UIManager.Instance.GetDialog<DlgChatOutputMini>().IsShow());
        Frames(2);
        Assert.Equal("1", host._lv.text);

        host._prof.SimulateClick();
        Assert.NotNull(Shown<DlgHostMain>());
        Assert.NotNull(Shown<DlgHostInfo>());
        Frames(2);
        Assert.DoesNotContain("Exception", Log());
    }
}
