/*
 * Shows a tutorial hint for moving or attacking, chosen by HintType in ShowInfo. Each path first
 * shows or repositions an effect. After EFFECT_DURATION it reveals the joystick dialog or the
 * skill buttons, along with the hint arrow and its show tween. Two routes lead to that reveal, a
 * coroutine and a counter in Update; the mTryShowJoystick and mTryShowAttack flags let only the
 * first successful one act. AlignToImage stores the corners of a target sprite in world space for
 * callers to read.
 */
using UnityEngine;
using System.Collections;

public class DlgGuidMoving : DlgPanel
{
    public const float EFFECT_DURATION = 1f;
    public const int SHOW_TWEEN_ID = 0;

    public UILabel[] _contextLabel;
    public Transform _moving;      
    public Transform _attacking;
    public GameObject _effectLoad;
    public Transform _attackPosLoad;    

    public string _effect;

    private Transform ObjToAlign;
    private Vector3 mDestPoint;
    private Vector2 mDestSize;
    private bool mIsAlignToImg;
    private Transform DlgRoot;
    /// <summary>
    /// True from OnInit until the first attack hint, which plays the effect; later attack hints go
    /// straight to the arrow.
    /// </summary>
    private bool mIsOpenSkills;
    private bool mTryShowJoystick = false;
    private bool mTryShowAttack = false;
    /// <summary>
    /// Fallback timers created lazily in Update, each with a 1000 ms period.
    /// </summary>
    private UECounter mJoyCounter = null;
    private UECounter mAttackCunter = null;
    private const int TICK_TIME = 300;
    /// <summary>
    /// Static, so once any instance closes it stays true for all of them; nothing here resets it.
    /// </summary>
    public static bool showEnd = false;

    public string HintText { get; set; }
    public int HintType { get; set; }   

    public Vector3 toLeftUp { get; set; }
    public Vector3 toRightDown { get; set; }
    public Vector3 toLeftDown { get; set; }
    public Vector3 toRightUp { get; set; }

	public override void OnInit () 
    {
        base.OnInit();
        DlgRoot = this.transform.parent;
        UIManager mgr = UEGlobal.GetUIMan();
        if (mgr != null)
        {
            if (_effect != null && _effectLoad != null)
            {
                mgr.AddEffect(_effect, _effectLoad.transform);
            }
        }
        mIsOpenSkills = true;
	}

    public override void OnClose()
    {
        base.OnClose();

        showEnd = true;
        mIsAlignToImg = true;
    }

    public bool AlignToImage(Transform trans)
    {
        // Set before the branch below, so corners are always computed in the target's parent space
        // and the DlgRoot branch is not taken.
        mIsAlignToImg = true;
       ObjToAlign = trans;
       // A null or inactive target logs a message and returns false, leaving the corner properties
       // at their previous values.
       if(ObjToAlign == null || !ObjToAlign.gameObject.activeSelf)
       {
           BelraVex.UELogMan.LogMsg("obj is disabled", BelraVex.LoggerFile.LF_DEFAULT);
           return false;
       }

       Transform relTransform = null;
       if (mIsAlignToImg)
       {
           relTransform = ObjToAlign.parent;
       }
       else
       {
           relTransform = DlgRoot;
       }
       mDestPoint = ObjToAlign.transform.localPosition;
       // Without a UISprite, mDestSize keeps its previous value (zero at first), which collapses
       // all four corners onto the center.
       UISprite sprite = ObjToAlign.GetComponent<UISprite>();
       if(sprite != null)
       {
           mDestSize = new Vector2(sprite.width, sprite.height);
       }

       // Each corner is the center plus or minus half the size in local space, converted to world
       // space. Example: localPosition (100, 50, 0) and size (40, 20) give toLeftUp at local (80,
       // 60, 0) and toRightDown at (120, 40, 0).
       toLeftUp = relTransform.TransformPoint(new Vector3(mDestPoint.x - mDestSize.x / 2, mDestPoint.y + mDestSize.y / 2, mDestPoint.z));
       toRightDown = relTransform.TransformPoint(new Vector3(mDestPoint.x + mDestSize.x / 2, mDestPoint.y - mDestSize.y / 2, mDestPoint.z));
       toRightUp = relTransform.TransformPoint(new Vector3(mDestPoint.x + mDestSize.x / 2, mDestPoint.y + mDestSize.y / 2, mDestPoint.z));
       toLeftDown = relTransform.TransformPoint(new Vector3(mDestPoint.x - mDestSize.x / 2, mDestPoint.y - mDestSize.y / 2, mDestPoint.z));
       return true;
    }

    public void ShowInfo()
    {
        gameObject.SetActive(true);
        switch (HintType)
        {
            case (int)HintManager.HintItemType.MOVE:
                {
                    if (!string.IsNullOrEmpty(HintText))
                    {
                        _contextLabel[0].text = HintText;
                    }
                    _attacking.gameObject.SetActive(false);
                    _moving.gameObject.SetActive(false);

                    // The effect plays while the joystick is held back; ShowJoystick opens it
                    // after EFFECT_DURATION seconds or once the Update counter fires.
                    _effectLoad.gameObject.SetActive(true);
                    mTryShowJoystick = true;
                    StartCoroutine(OpenJoystick());
                    break;
                }
            case (int)HintManager.HintItemType.ATTACK:
                {
                    if (!string.IsNullOrEmpty(HintText))
                    {
                        _contextLabel[1].text = HintText;
                    }
                    _moving.gameObject.SetActive(false);
                    if (mIsOpenSkills)
                    {
                        // First attack hint: the arrow is placed at the load point and shifted by
                        // half the target size. The effect is moved there at half scale and
                        // toggled off and on so it starts again.
                        mIsOpenSkills = false;
                        _attacking.position = _attackPosLoad.position;
                        _attacking.localPosition += new Vector3(-mDestSize.x / 2, mDestSize.y / 2, 0);
                        _effectLoad.transform.position = _attackPosLoad.position;
                        _effectLoad.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                        _effectLoad.SetActive(false);
                        _effectLoad.SetActive(true);

                        mTryShowAttack = true;
                        StartCoroutine(OpenAttackButton());
                    }
                    else
                    {
                        // Later attack hints destroy the effect object and show the arrow at the
                        // target's upper-left corner without waiting.
                        UEMonoTools.Destroy(_effectLoad);
                        _attacking.position = toLeftUp;
                        _attacking.gameObject.SetActive(true);
                        UEUITools.PlayTween(this.gameObject, SHOW_TWEEN_ID, true, false);
                    }
                    
                    break;
                }
        }
    }

    public IEnumerator OpenAttackButton()
    {
        yield return new WaitForSeconds(EFFECT_DURATION);
        ShowAttack();
    }

    private void ShowAttack()
    {
        // If DlgMain is not available, the flag stays set and the Update counter retries about
        // once a second until it is.
        DlgMain mgr = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (mgr != null && mTryShowAttack)
        {
            mgr.ShowSkillBtns(true);
            _attacking.gameObject.SetActive(true);
            UEUITools.PlayTween(this.gameObject, SHOW_TWEEN_ID, true, false);
            mTryShowAttack = false;
        }
    }

    public IEnumerator OpenJoystick()
    {
        yield return new WaitForSeconds(EFFECT_DURATION);
        ShowJoystick();
    }

    private void ShowJoystick()
    {
        // The flag is cleared after the first reveal, so whichever route, coroutine or Update
        // counter, comes second does nothing.
        if (mTryShowJoystick)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgJoystick>(false);
            _moving.gameObject.SetActive(true);
            UEUITools.PlayTween(this.gameObject, SHOW_TWEEN_ID, true, false);
            mTryShowJoystick = false;
        }
    }

    public override void ResetLayer()
    {
        // Keeps this dialog on the top layer whenever layers are reset.
        SetTopLayer(true);
    }

    protected override void Update()
    {
        base.Update();
        if (mTryShowJoystick)
        {
            if (mJoyCounter == null)
            {
                mJoyCounter = new UECounter();
                mJoyCounter.period = 1000;
            }

            // deltaTime is converted from seconds to milliseconds to match the counter's 1000 ms
            // period.
            if (mJoyCounter.IncCounter((uint)(Time.deltaTime * 1000)))
            {
                mJoyCounter.Reset();
                ShowJoystick();
            }
        }

        if (mTryShowAttack)
        {
            if (mAttackCunter == null)
            {
                mAttackCunter = new UECounter();
                mAttackCunter.period = 1000;
            }

            if (mAttackCunter.IncCounter((uint)(Time.deltaTime * 1000)))
            {
                mAttackCunter.Reset();
                ShowAttack();
            }
        }
    }
}
