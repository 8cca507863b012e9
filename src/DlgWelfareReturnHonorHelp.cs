using GNET;
using UnityEngine;

/// <summary>
/// 回归荣誉 -- 规则弹窗
/// </summary>
public class DlgWelfareReturnHonorHelp : DlgPanel
{
    
}
