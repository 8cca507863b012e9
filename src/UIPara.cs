using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A flying coin of the gold exchange: shown, it drops from the exchange button to the ground, lies
/// there a while, then flies to the gold and adds the money it carries to the shown total.
/// </summary>
public class UIPara : MonoBehaviour
{
    public GameObject StartObj;
    public GameObject EndObj;
    public GameObject Ground;
    public UILabel NumLabel;
    public UILabel MoneyLabel1;
    public GameObject SpriteRoot;
    public List<GameObject> SpritesLst;
    public int Index;
    public int MoneyEachTime;
    public int MoneyGet;

    // seconds of the drop, the rest on the ground and the flight to the gold
    private const float kDropTime = 0.3f;
    private const float kWaitTime = 1.0f;
    private const float kFlyTime = 0.3f;

    private float mTime;
    private float mWaitTime;

    void OnEnable()
    {
        mTime = 0f;
        mWaitTime = kWaitTime;
        if (StartObj != null)
        {
            transform.position = StartObj.transform.position;
        }
    }

    void Update()
    {
        mTime += Time.deltaTime;
        if (mTime < kDropTime)
        {
            Move(StartObj, Ground, mTime / kDropTime);
        }
        else if (mTime < kDropTime + mWaitTime)
        {
            Move(StartObj, Ground, 1f);
        }
        else if (mTime < kDropTime + mWaitTime + kFlyTime)
        {
            Move(Ground, EndObj, (mTime - kDropTime - mWaitTime) / kFlyTime);
        }
        else
        {
            DlgMidas dlg = UEGlobal.GetUIMan().GetDialog<DlgMidas>();
            if (dlg != null)
            {
                dlg.SetGoldNum(MoneyGet);
            }
            gameObject.SetActive(false);
        }
    }

    private void Move(GameObject from, GameObject to, float t)
    {
        if (from != null && to != null)
        {
            transform.position = Vector3.Lerp(from.transform.position, to.transform.position, t);
        }
    }

    /// <summary>
    /// The coin lies on the ground no longer: it flies to the gold now.
    /// </summary>
    public void ReduceWaitTime()
    {
        mWaitTime = Mathf.Min(mWaitTime, Mathf.Max(0f, mTime - kDropTime));
    }
}
