using UnityEngine;

/// <summary>
/// The GM console: a line typed into the input runs as a console command (UEDebugCmd); the label
/// shows the last line and whether it ran.
/// </summary>
public class DlgConsole : DlgPanel
{
    public UIInput InputBox;
    public UILabel OutputLabel;

    public override void OnInit()
    {
        base.OnInit();
        if (InputBox != null)
        {
            EventDelegate.Add(InputBox.onSubmit, OnSubmit);
        }
    }

    private void OnSubmit()
    {
        string line = InputBox.value;
        bool done = UEDebugCmd.Get().Execute(line);
        if (OutputLabel != null)
        {
            OutputLabel.text = line + (done ? " : ok" : " : unknown command");
        }
        InputBox.value = string.Empty;
    }
}
