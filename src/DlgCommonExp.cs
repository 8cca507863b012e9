/*
 * Shows experience gains. ReceiveExp picks a screen anchor from the gain's reason code, then
 * either pops a small floating number at that spot or queues a large experience tween. IncExp
 * carries the gain, the current experience and the level.
 */
using UnityEngine;

public class IncExp
{
	public IncExp (long expAdd, long exp, int level)
	{
		expInc = expAdd;
		curExp = exp;
		curLevel = level;
	}

	public long expInc { set; get; }

	public long curExp { set; get; }

	public int curLevel { set; get;}
}

public class ExpReasonType
{
	public const int TASK_FINISH = 4;
	public const int GET_AWARD = 5;
	public const int KILL_MONSTER = 2;
}

public class DlgCommonExp : DlgPanel
{	
	/// <summary>
	/// Threshold between small and large gains. A positive value is used as-is; otherwise
	/// DIVIDING_EXP_RATE is multiplied by the experience the current level needs. For example, with
	/// rate 0.1 and 5000 needed, the threshold is 500, so a gain of 300 shows the small tip.
	/// </summary>
	public float DIVIDING_EXP_VALUE = -1;
	public float DIVIDING_EXP_RATE = -1;
	public DlgLargeExp _largeExp;

	public Transform	_mainTask;
	public Transform	_regionTask;
	public Transform	_center;
	
	private IncExp mCurCmd = null;

	public override void OnInit ()
    {
        base.OnInit();
		_largeExp = GetDialog<DlgLargeExp>();
		_largeExp.Hide();
    }

	public void ReceiveExp(UEGSS2CReceiveExp cmd, long curExp, int level)
	{	
		if(!IsShow())
		{
			Show (true);
		}	
		
		mCurCmd = new IncExp(cmd.exp, curExp, level);
		Vector3 pos = new Vector3(0,0,0);
		switch(cmd.reason)
		{
			case ExpReasonType.TASK_FINISH:
			{
				UETaskMan tskMan = UEGlobal.GetTaskMan();
				if(tskMan != null)
				{
					UETaskDef.UETask task = tskMan.GetTaskTempByID((uint)cmd.param);
					if(task != null)
					{
						if(task.IsKeyTask() == true)
						{
							pos = _mainTask.position;
						}			
						else if(task.IsRegionTask() == true)
						{
							pos = _regionTask.position;
						}
					}
				}
				break;
			}
			case ExpReasonType.GET_AWARD:
			{
				UIManager pUIMan = UEGlobal.GetUIMan();
				if(pUIMan == null)
				{
					return;
				}
				pos = pUIMan.GetLastHitButton().gameObject.transform.position;
				break;
			}
			case ExpReasonType.KILL_MONSTER:
			{
				pos = cmd.pos;

				// The monster's world position is projected to the screen by the main camera, z is
				// zeroed, then mapped back into UI world space by the UI camera.
				pos = Camera.main.WorldToScreenPoint(pos);
				pos.z = 0;
				pos = UICamera.currentCamera.ScreenToWorldPoint(pos);
				break;
			}
			default:
			{
				UIManager pUIMan = UEGlobal.GetUIMan();
				if(pUIMan == null)
				{
					return;
				}
				pos = _center.position;
			}
			break;
		}
		// Must run before CurLevelNeedExp is read below.
		_largeExp.GetCurLevelNeedExp(mCurCmd.curLevel);
		float diving = DIVIDING_EXP_VALUE > 0? DIVIDING_EXP_VALUE : DIVIDING_EXP_RATE * _largeExp.CurLevelNeedExp;
		if(mCurCmd.expInc < diving)
		{
			DlgTip3DMan dlgTip = UEGlobal.GetUIMan().OpenDialog<DlgTip3DMan>(false);
			if(dlgTip != null)
			dlgTip.ShowSmallExpTip(pos, mCurCmd.expInc);
			// The panel hides after a small tip unless the large animation is still playing.
			if(!_largeExp.IsPlaying)
			{
				Hide();
			}
		}
		else if(!_largeExp.IsPlaying && UEGlobal.GetTipTweenMan() != null)
		{
			UEGlobal.GetTipTweenMan().AddTween(UETipTweenMan.TipTweenType.Exp, 
			new object[]{mCurCmd, pos});
		}
	}
}
