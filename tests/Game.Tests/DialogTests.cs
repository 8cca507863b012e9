using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DialogTests
{
    static UIManager FreshManager(string rejectXml)
    {
        UIManager man = UIManager.Instance;
        man.CloseAllDialogBut(null);
        man.Tick();
        UIRejectConf conf = new UIRejectConf();
        Assert.True(conf.LoadXml(rejectXml));
        man.SetRejectConf(conf);
        return man;
    }

    [Fact]
    public void OpenAndCloseThroughUIManager()
    {
        UIManager man = FreshManager("<Root/>");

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
        UIManager man = FreshManager("<Root><Reject dlg=\"DlgQuitGame\" hide=\"DlgMemoryWarning, DlgQuitGame\"/></Root>");

        DlgMemoryWarning warning = man.OpenDialog<DlgMemoryWarning>(true);
        Assert.True(warning.IsShow());

        // The quit dialog rejects the warning: it hides while the quit dialog shows.
        DlgQuitGame quit = man.OpenDialog<DlgQuitGame>(false);
        Assert.True(quit.IsShow());
        Assert.False(warning.IsShow());
        Assert.Equal(new List<string> { "DlgMemoryWarning", "DlgQuitGame" }, man.GetHistory());

        // Showing it is refused meanwhile.
        Assert.False(warning.Show());
        Assert.False(warning.IsShow());

        // Back closes the quit dialog; the rejected warning comes back and heads the history.
        man.Back(quit);
        Assert.True(quit.IsClosed());
        Assert.True(warning.IsShow());
        Assert.Equal(new List<string> { "DlgMemoryWarning" }, man.GetHistory());

        // A fresh open (clearing history) starts a new history.
        man.OpenDialog<DlgQuitGame>(true);
        Assert.Equal(new List<string> { "DlgQuitGame" }, man.GetHistory());
        man.CloseAllDialogBut(null);
        Assert.Empty(man.GetAllShownPanels());
        man.Tick();
    }
}
