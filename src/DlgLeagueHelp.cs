using UnityEngine;

// 帮助界面
public class DlgLeagueHelp : DlgPanel
{
}
