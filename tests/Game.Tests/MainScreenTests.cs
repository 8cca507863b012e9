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
        Frames(2);
        Assert.Equal("1", host._lv.text);

        host._prof.SimulateClick();
        Assert.NotNull(Shown<DlgHostMain>());
        Shown<DlgHostInfo>()._detailBtn.SimulateClick();
        Assert.Equal(23, Shown<DlgPlayerProp>()._gridView.GetCellCount());
        // the home tab shows the marriage info among its parts
        Tab(Shown<DlgHostMain>()._tabView, 1);
        Assert.True(UIManager.Instance.GetDialog<DlgHostMarryInfo>().IsShow());
        Frames(2);
        Assert.DoesNotContain("Exception", Log());
    }

    // The equipment hub's strengthen tab opens the reinforce page, its forge tab the compose page,
    // and the forge strip's second tab the decompose page.
    [Fact]
    public void EquipTabsOpenTheirPages()
    {
        ToMain("equip");
        UIManager.Instance.OpenDialog<DlgMainMenu>()._equipButton.SimulateClick();
        DlgEquipMain equip = Shown<DlgEquipMain>();
        Tab(equip._gridViewTab, (int)DlgEquipMain.ChildPanelEnum.reinfore);
        Assert.Equal(4, Shown<DlgEquipStrengthen>().TabView.GetCellCount());
        Assert.NotNull(Shown<DlgEquipReinforce>());
        Tab(equip._gridViewTab, (int)DlgEquipMain.ChildPanelEnum.forge);
        Assert.NotNull(Shown<DlgEquipCompose>());
        Tab(Shown<DlgEquipForge>()._tab, (int)DlgEquipForge.FORGE_CHILD.DECOMPOSE);
        Assert.NotNull(Shown<DlgEquipDecompose>());
        Assert.Null(UIManager.Instance.GetDialog<DlgEquipCompose>());
        Assert.DoesNotContain("Exception", Log());
    }

    // The skill page's tabs open the passive, perfusion and profession pages; its gold button
    // opens the gold exchange with its coin pool laid.
    [Fact]
    public void SkillTabsOpenTheirPages()
    {
        ToMain("skill");
        UIManager.Instance.OpenDialog<DlgMainMenu>()._skillButton.SimulateClick();
        DlgSkillMain skill = Shown<DlgSkillMain>();
        Assert.NotNull(Shown<DlgSkillActive>());
        Tab(skill._gridViewTab, 1);
        Assert.NotNull(Shown<DlgSkillPassive>());
        Assert.Null(Shown<DlgSkillActive>());
        Tab(skill._gridViewTab, 2);
        Assert.NotNull(Shown<DlgSkillPerfusionTab>());
        Tab(skill._gridViewTab, 3);
        Assert.NotNull(Shown<DlgChangeProfession>());
        Tab(skill._gridViewTab, 0);
        skill._goldButton.SimulateClick();
        Assert.NotNull(Shown<DlgMidas>());
        Assert.DoesNotContain("Exception", Log());
    }

    // The adventure button opens the adventure levels; the second tab the achievements.
    [Fact]
    public void AdventureTabsOpenTheirPages()
    {
        ToMain("adventure");
        UIManager.Instance.OpenDialog<DlgMainMenu>()._adventureButton.SimulateClick();
        Assert.NotNull(Shown<DlgAdventureLevel>());
        Tab(Shown<DlgAdventureMain>()._tabView, (int)DlgAdventureMain.TabType.ACHIEVEMENT);
        Assert.NotNull(Shown<DlgAdventureAchieve>());
        Assert.Null(Shown<DlgAdventureLevel>());
        Assert.DoesNotContain("Exception", Log());
    }

    // Role creation offers a button for every profession, each choosing its own.
    [Fact]
    public void CreateRoleOffersEveryProfession()
    {
        Assert.NotNull(StartToLogin());
        DlgCreateRole create = UIManager.Instance.OpenDialog<DlgCreateRole>();
        Assert.Equal(System.Enum.GetValues(typeof(PROFESSION_TYPE)).Length, create._profBtns.Length);
        create._profBtns[(int)PROFESSION_TYPE.PT_ARCHER - 1].SimulateClick();
        Assert.Equal((int)PROFESSION_TYPE.PT_ARCHER, create.CurProf);
    }

    // The equipment hub's soul tab opens the soul reinforce and decompose pages, their star
    // filters sized by the shipped special-id record.
    [Fact]
    public void EquipSoulPagesOpen()
    {
        ToMain("soul");
        UIManager.Instance.OpenDialog<DlgMainMenu>()._equipButton.SimulateClick();
        Tab(Shown<DlgEquipMain>()._gridViewTab, (int)DlgEquipMain.ChildPanelEnum.equipSoul);
        DlgEquipSoul soul = Shown<DlgEquipSoul>();
        Tab(soul.TabView, 1);
        Assert.Equal(UEDataUtil.GetSpecialIDConfig().equip_soul_open_max_star + 1, Shown<DlgEquipSoulReinforce>().StarView.GetCellCount());
        Tab(soul.TabView, 2);
        Assert.NotNull(Shown<DlgEquipSoulDecompose>());
        Assert.DoesNotContain("Exception", Log());
    }

    // A link id runs the operations the shipped link config gives it: the weekly task's coin
    // button opens the home board, the decompose link the forge.
    [Fact]
    public void LinkOpensItsDialog()
    {
        ToMain("link");
        UIManager.Instance.OpenDialog<DlgWeeklyTask>(false).CoinBtn.SimulateClick();
        Assert.NotNull(Shown<DlgHomeBoard>());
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
