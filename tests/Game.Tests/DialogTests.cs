using System;
using System.IO;
using UnityEngine;
using Xunit;

public class DialogTests
{
    // The start (UEMainFrame on "MainFramework") run up to the login screen, for the tests that need
    // the game (its config, the login's managers); Dispose puts the global state back.
    sealed class Started : TestGame
    {
        public readonly DlgLogin Login;

        public Started()
        {
            Login = StartToLogin();
            Assert.NotNull(Login);
        }
    }

    // The NGUI click as a tap sends it (and as the player's click command does).
    static void Click(DlgButton button)
    {
        UICamera.Notify(button.gameObject, "OnClick", null);
        EngineLoop.RunFrame(TestGame.kFrame);
    }

    [Fact]
    public void OpenAndCloseThroughUIManager()
    {
        // The engine as the player sets it up (playing, the repository's assets), before the UI is made.
        EngineLoop.Initialize(Path.Combine(TestGame.Root, "Assets"), null);
        UIManager man = UIManager.Instance;
        man.CloseAllDialogBut(null);
        man.Tick();

        // DlgQuitGame's prefab is a placeholder: its buttons are children made for its fields.
        DlgQuitGame dlg = man.OpenDialog<DlgQuitGame>(false);
        Assert.NotNull(dlg);
        Assert.True(dlg.IsShow());
        Assert.Same(dlg, man.GetDialog<DlgQuitGame>());
        Assert.Contains(dlg, man.GetAllShownPanels());

        // Its cancel button closes it: the manager drops it (and destroys it on its next tick).
        dlg.BtnCancel.SimulateClick();
        Assert.True(dlg.IsClosed());
        Assert.False(dlg.IsShow());
        Assert.Null(man.GetDialog<DlgQuitGame>());
        Assert.DoesNotContain(dlg, man.GetAllShownPanels());
        man.Tick();
    }

    [Fact]
    public void RejectRulesAndHistory()
    {
        using (Started game = new Started())
        {
            UIManager man = UIManager.Instance;
            DlgJoystick stick = man.OpenDialog<DlgJoystick>(true);
            Assert.True(stick.IsShow());

            // The shipped rules: the settings window hides the joystick while it shows.
            DlgGameSettingMain settings = man.OpenDialog<DlgGameSettingMain>(false);
            Assert.True(settings.IsShow());
            Assert.False(stick.IsShow());

            // Showing it is refused meanwhile.
            Assert.False(stick.Show());
            Assert.False(stick.IsShow());

            // Back closes the settings window; the rejected joystick comes back.
            man.Back(settings);
            Assert.True(settings.IsClosed());
            Assert.True(stick.IsShow());

            // Back reopens the dialog before in the history, none after a fresh open (clearing history).
            stick.Hide();
            man.Back(man.OpenDialog<DlgQuitGame>(false));
            Assert.True(stick.IsShow());
            stick.Hide();
            man.Back(man.OpenDialog<DlgQuitGame>(true));
            Assert.False(stick.IsShow());
        }
    }

    [Fact]
    public void ClickRunsTheCallbackWhoseMessageBoxClosesOnOk()
    {
        using (Started game = new Started())
        {
            // DlgLogin's login button with no password: its callback pops a message box.
            game.Login._account.value = "player";
            game.Login._password.value = "";
            Click(game.Login._loginButton);
            DlgMsgBox box = UIManager.Instance.GetDialog<DlgMsgBox>();
            Assert.NotNull(box);
            Assert.True(box.IsShow());
            Assert.Equal(UEGlobal.GetString("USER_PASSWORD_EMPTY"), box._textLabel.text);
            Assert.False(box._cancelButton.IsShow());

            // Its OK button closes it; the login screen stays.
            Click(box._okButton);
            Assert.True(box.IsClosed());
            Assert.Null(UIManager.Instance.GetDialog<DlgMsgBox>());
            Assert.True(game.Login.IsShow());
        }
    }

    [Fact]
    public void SettingChangedInTheSettingsTabIsStoredAndReadBack()
    {
        using (Started game = new Started())
        {
            // The host window's settings tab, as DlgHostMain opens it, shows the sound page.
            DlgGameSettingMain main = UIManager.Instance.OpenDialog<DlgGameSettingMain>(false);
            DlgGameSetting sound = UIManager.Instance.GetDialog<DlgGameSetting>();
            Assert.NotNull(sound);
            Assert.True(sound.IsShow());
            UEConfig config = UEGlobal.GetConfig();
            Assert.True(config.SysSet.MusicOpen);
            Assert.True(sound._musicCheck.IsChecked());

            // Unticking music switches it off in the config and in the saved settings.
            Click(sound._musicCheck);
            Assert.False(config.SysSet.MusicOpen);
            config.SysSet.MusicOpen = true;
            config.LoadSystemSetting();
            Assert.False(config.SysSet.MusicOpen);

            // The push page's joystick toggle flips the game setting.
            DlgPushSetting push = UIManager.Instance.GetDialog<DlgPushSetting>();
            Assert.NotNull(push);
            bool follow = config.GameSet.joyStickFollow;
            push.BtnJoyStickFollow.SimulatePressDown();
            push.BtnJoyStickFollow.SimulatePressUp();
            Assert.Equal(!follow, config.GameSet.joyStickFollow);

            // Closing the tab closes its pages.
            main.Close();
            Assert.True(sound.IsClosed());
            Assert.True(push.IsClosed());
        }
    }

    [Fact]
    public void GameNoticeShowsTheNoticeOfTheLogin()
    {
        using (Started game = new Started())
        {
            // The notice read once a login (kept by the notice manager) is what the notice tab shows.
            UELogin.Get().NoticeMan.NoticeContent = "Maintenance on Monday";
            DlgGameNotice dlg = UIManager.Instance.OpenDialog<DlgGameNotice>(false);
            Assert.True(dlg.IsShow());
            UILabel text = dlg.Notice.GetCell(0).GetCellComponent<UILabel>(0);
            Assert.Equal("Maintenance on Monday", text.text);
        }
    }

    [Fact]
    public void ScreenshotIsPreviewedAndItsShareCaptureSaved()
    {
        using (Started game = new Started())
        {
            // As DlgMain's screenshot button: the share dialog previews the main camera's picture.
            DlgSharePictures dlg = UIManager.Instance.OpenDialog<DlgSharePictures>();
            dlg.CaptureMainCamera();
            Assert.Equal(Screen.width, dlg.Texture.mainTexture.width);
            Assert.Same(dlg.Texture.mainTexture, UEWaterMark.GetShareUI().Picture.mainTexture);

            // Ticking the power box shows the power on the dialog and on the shared picture.
            Click(dlg.PowerCheckBox);
            Assert.True(dlg.PowerNode.activeSelf);
            Assert.True(UEWaterMark.GetShareUI().PowerObj.activeSelf);

            // The share capture is saved where the share looks for it, as a JPEG of the screen.
            string path;
            if (UEUITools.GetScreenShotPathByWay(UEConfig.ScreenShotType.SST_SHARE, out path)) File.Delete(path);
            Assert.False(UEUITools.GetScreenShotPathByWay(UEConfig.ScreenShotType.SST_SHARE, out path));
            UEUITools.CaptureScreenByWay(UEConfig.ScreenShotType.SST_SHARE);
            Assert.True(UEUITools.GetScreenShotPathByWay(UEConfig.ScreenShotType.SST_SHARE, out path));
            Texture2D saved = new Texture2D(1, 1);
            Assert.True(saved.LoadImage(File.ReadAllBytes(path)));
            Assert.Equal(Screen.height, saved.height);

            dlg.Close();
            Assert.Null(dlg.Texture.mainTexture);
        }
    }

    [Fact]
    public void GameSettingsKeptByTheServerAreRestored()
    {
        using (Started game = new Started())
        {
            UEConfig config = UEGlobal.GetConfig();
            config.GameSet.joyStickFollow = false;
            config.GameSet.isReceivePush = false;
            GNET.Common.OctetsStreamLE saved = config.MarshalGameConfig();
            config.DefaultGameConfigs();
            Assert.True(config.GameSet.joyStickFollow);

            // The server's reply to the config request goes through its first-commit handler.
            GNET.GetGameConfig_Re re = new GNET.GetGameConfig_Re();
            re.game_config = saved;
            UEPrtclMisc.On_Protocol_GetGameConfig_Re(re);
            Assert.False(config.GameSet.joyStickFollow);
            Assert.False(config.GameSet.isReceivePush);
            Assert.False(config.IsDefaultState);

            // A config cut short is dropped for the defaults.
            config.DefaultGameConfigs();
            GNET.Common.OctetsStreamLE cut = new GNET.Common.OctetsStreamLE();
            cut.marshal(UEConfig.GAME_CONFIG_VERSION);
            re.game_config = cut;
            UEPrtclMisc.On_Protocol_GetGameConfig_Re(re);
            Assert.True(config.GameSet.joyStickFollow);
            Assert.True(config.GameSet.isReceivePush);
        }
    }

    [Fact]
    public void TutorialHintPointsAtItsButtonAndEndsOnItsClick()
    {
        using (Started game = new Started())
        {
            // A hint of the help config (the shipped one is empty): point at the login button,
            // darken the rest, end when the button is clicked; shown once.
            UEHelpInfoConf conf = UEXmlConfigMan.GetInstance().GetConfig<UEHelpInfoConf>(UEXmlConfigMan.ConfigType.HelpInfo);
            conf.HelpInfos[900] = new HelpInfo
            {
                HelpId = 900, ReqLvlMin = -1, ReqLvlMax = -1, TrigTimesMax = 1, UseCover = true,
                HintType = (int)HINT_TYPE.HINT_GRID, HintText = "Log in here", AlignImg = "DlgLogin\\_loginButton",
                CellID = -1, DungeonId = -1, DungeonButton = -1, ActivityId = -1, SkillBtnId = -1, TrigCell = -1, TrigItemId = -1,
                CloseType = (int)HINT_CLOSE_TYPE.HINT_CLICK, TimeOutCnt = 60000, GestureType = (int)UIManager.UIGestureType.PressDown, ClickTime = 1,
            };
            // The button's sprite, as its layout sizes it (the placeholder has none).
            game.Login._loginButton.gameObject.AddComponent<UISprite>().SetDimensions(200, 80);
            try
            {
                UEHelpHintMan man = new UEHelpHintMan();
                Assert.True(man.Init());
                man.TrigHelpHint(900);
                for (int i = 0; i < 3; i++) man.Tick(33);

                DlgHelpHint hint = UIManager.Instance.GetDialog<DlgHelpHint>();
                Assert.NotNull(hint);
                Assert.True(hint.IsShow());
                Assert.Equal("Log in here", hint._hintText.text);
                DlgHintCover cover = UIManager.Instance.GetDialog<DlgHintCover>();
                Assert.True(cover.IsShow());
                Assert.False(cover._fullCover.gameObject.activeSelf);
                Assert.True(cover._leftCover.gameObject.activeSelf);

                // Pressing the button it points at ends the hint; the config allows it once.
                game.Login._loginButton.SimulatePressDown();
                Assert.Null(man.GetCurHelpInfo());
                man.Tick(33);
                Assert.True(hint.IsClosed());
                man.TrigHelpHint(900);
                Assert.Null(man.GetCurHelpInfo());
            }
            finally
            {
                conf.HelpInfos.Remove(900);
            }
        }
    }
}
