using Xunit;

// The main screen as its layout holds it: its parts, the joystick beside it, and the pages that
// the main menu's hand-laid tab strips open.
public class MainScreenTests : TestGame
{
    DlgMain ToMain(string account)
    {
        EnterWorld(account);
        DlgMain main = null;
        Assert.True(RunUntil(() => (main = Shown<DlgMain>()) != null), Log());
        return main;
    }

    static void Tab(DlgGridViewBase view, int index)
    {
        view.GetCell(index).SimulateClick();
        Frames(2);
    }

    // Entering the world shows the main screen with its parts shown and ticking; the host
    // portrait's profession button opens the character pages: their detail the properties, the
    // home tab the house and marriage info.
    [Fact]
    public void MainScreenPartsShowAndTick()
    {
        DlgMain main = ToMain("parts");
        Assert.NotNull(Shown<DlgJoystick>());
        DlgHostPlayer host = UIManager.Instance.GetDialog<DlgHostPlayer>();
        Assert.Same(main, host.ParentPanel);
        Assert.True(host.IsShow());
        Assert.True(UIManager.Instance.GetDialog<DlgQuickGoto>().IsShow());
        Assert.True(UIManager.Instance.GetDialog<DlgMainSkill>().IsShow());
        Assert.True(UIManager.Instance.GetDialog<DlgChatOutputMini>().IsShow());
        // the story skip shows only in the newbie instance
        Assert.False(main.SkipStoryBtn.gameObject.activeInHierarchy);
        // with no buff the buff strip's tips stay hidden
        Assert.False(UIManager.Instance.GetDialog<DlgHostPlayerBuff>().BuffTipScroll.gameObject.activeInHierarchy);
        Frames(2);
        Assert.Equal("1", host._lv.text);

        host._prof.SimulateClick();
        Assert.NotNull(Shown<DlgHostMain>());
        Shown<DlgHostInfo>()._detailBtn.SimulateClick();
        Assert.NotNull(Shown<DlgPlayerProp>());
        // the home tab shows the marriage info among its parts
        Tab(Shown<DlgHostMain>()._tabView, 1);
        Assert.True(UIManager.Instance.GetDialog<DlgHostMarryInfo>().IsShow());
        Frames(2);
    }

    // Role creation's profession buttons each choose their own profession.
    [Fact]
    public void CreateRoleProfessionButtonChoosesIt()
    {
        Assert.NotNull(StartToLogin());
        DlgCreateRole create = UIManager.Instance.OpenDialog<DlgCreateRole>();
        create._profBtns[(int)PROFESSION_TYPE.PT_ARCHER - 1].SimulateClick();
        Assert.Equal(PROFESSION_TYPE.PT_ARCHER.ToString(), create._profName.text);
    }

    // A link id runs the operations the shipped link config gives it: the weekly task's coin
    // button opens the home board, the decompose link the forge, the fight-power guide's task row
    // the hundred tower; the weekly row's task help opens the apocalypse maze.
    [Fact]
    public void LinkOpensItsDialog()
    {
        ToMain("link");
        DlgWeeklyTask weekly = UIManager.Instance.OpenDialog<DlgWeeklyTask>(false);
        weekly._taskList.SelectCell(0);
        // the maze with no layer chosen yet hands over to its layer choice
        Assert.NotNull(Shown<DlgApocalypseFloorSelection>());
        weekly.CoinBtn.SimulateClick();
        Assert.NotNull(Shown<DlgHomeBoard>());
        DlgFightPoint guide = UIManager.Instance.OpenDialog<DlgFightPoint>(false);
        guide._fightPointDetailView.GetCell(0).GetComponent<DlgFightPointContentCell>()._moreInfoBtn.SimulateClick();
        Assert.NotNull(Shown<DlgHundredTower>());
        // the item hover's decompose link: the equipment hub on its forge tab
        Assert.True(UEGlobal.GetLinkOperateMan().LinkOperate(UELinkOperateMan.LinkID.Decompose));
        Assert.NotNull(Shown<DlgEquipForge>());
    }

    // Back on a dialog closes the dialogs opened over it (the chat's mail list) and shows the
    // one before it again.
    [Fact]
    public void BackClosesSubDialogs()
    {
        ToMain("back");
        DlgChatMain chat = UIManager.Instance.OpenDialog<DlgChatMain>(false);
        UIManager.Instance.OpenDialog<DlgChatMail>(false);
        chat.BackButton.SimulateClick();
        Assert.Null(UIManager.Instance.GetDialog<DlgChatMain>());
        Assert.Null(UIManager.Instance.GetDialog<DlgChatMail>());
        Assert.NotNull(Shown<DlgMain>());
    }

    // Closing the host window from its settings tab (itself hiding the main screen) brings the
    // main screen back.
    [Fact]
    public void HostWindowClosedFromSettingsTabShowsMainScreen()
    {
        DlgMain main = ToMain("closeset");
        UIManager.Instance.GetDialog<DlgHostPlayer>()._prof.SimulateClick();
        DlgHostMain host = Shown<DlgHostMain>();
        Tab(host._tabView, (int)DlgHostMain.HostTabType.GameSetting);
        Assert.False(main.IsShow());
        host.CloseButton.SimulateClick();
        Assert.True(main.IsShow());
        Assert.Null(UIManager.Instance.GetDialog<DlgGameSettingMain>());
    }
}
