/*
 * Level-up popup. OnEnable plays tween FirstPlayTweenID and names OpenFinish as its callback. Once
 * OpenFinish sets mFinish, Tick counts _waitTime down and closes the panel when it drops below
 * zero. Tick also keeps the level label in step with the host level, and OnShow sets the
 * experience speed-up flag.
 */
using UnityEngine;

public class DlgLevelUp : DlgPanel, UETipTweenMan.ITipTween
{

    public UILabel LevelLabel;
    public GameObject ExpSpeedUpFlag;

    public int FirstPlayTweenID = 1;
    public float NextTipTime = 1f;
    private bool mFinish = false; 
    public float _waitTime = 0;

    protected override void Tick()
    {
        base.Tick();
        // The text is compared first so the label is reassigned only when the level changes.
        if (LevelLabel.text != UEGlobal.GetHostPlayerLevel().ToString())
        {
            LevelLabel.text = UEGlobal.GetHostPlayerLevel().ToString();
        }

        if (mFinish)
        {
            // Counts down in seconds. With _waitTime at 0.5 the panel closes about half a second
            // after the tween finishes; at the default 0 it closes on the first tick.
            _waitTime -= Time.deltaTime;
            if (_waitTime < 0)
            {
                FinishTween();
            }
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        if (LevelLabel != null)
        {
            LevelLabel.text = UEGlobal.GetHostPlayerLevel().ToString();
        }
        if (ExpSpeedUpFlag != null)
        {
            UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
            bool isInExpSpeedUp = hostPlayer == null ? false : hostPlayer.IsInExpSpeedUp();
            ExpSpeedUpFlag.SetActive(isInExpSpeedUp);
        }
    }

    private void OpenFinish()
    {
        mFinish = true;
    }

    private void FinishTween()
    { 
       
         Close();
    }

    public float GetNextTipTime()
    {
        return NextTipTime;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // OpenFinish has no other caller in this class and is named here by string, so this string
        // must stay in step with the method name.
        UEUITools.PlayTween(this, FirstPlayTweenID, true, "OpenFinish");
    }

}
