/*
 * Orange welfare activity: base award setup, then caches the wonderful-activity UI data list.
 */
using System.Collections.Generic;

//福利的橙色活动的福利类
public class UEWelfareActivityWonderful : UEWelfareBase
{
    private List<UIDataWonderfulActivity> uidataLst;

    public UEWelfareActivityWonderful(UIDataWelfare uidata) : base(uidata) { }

    protected override void InitAwards()
    {
        base.InitAwards();
        uidataLst = UIDataUtil.GetLstWelfareWonderfulActivity();
    }
}
