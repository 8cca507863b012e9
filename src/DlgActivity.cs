/// <summary>
/// Activity panel that lists activities of the NORMAL parent type.
/// </summary>
public class DlgActivity : DlgActivityBase
{
	public override void OnInit()
	{
        mParentType = ACTIVITY_PARENT_TYPE.NORMAL;
        base.OnInit();
	}
}
