/*
 * Times an effect and reports when its lifetime ends. Init has to be called to restart the timer
 * and to set which lowLevel objects show: they are hidden at EffectLV.LESS and shown at any other
 * level. Update only counts frame time while playing with AutoDestory set. Once the count reaches
 * LifeTime, it disables the component and invokes OnDestroyHandler; the object itself is not
 * destroyed here.
 */
using UnityEngine;
using System;
using BelraVex;
/// <summary>
///     UEffect类
/// </summary>
public class UEEffectSetting : MonoBehaviour
{
    public GameObject[] lowLevel;
    public GameObject[] MatchGroundObj;
    /// <summary>
    ///     是否自动销毁
    /// </summary>
    public bool AutoDestory = true;
    /// <summary>
    ///     特效时长
    /// </summary>
    public float LifeTime = 2f;
    /// <summary>
    ///     定义弱销毁事件
    /// </summary>
    public Action OnDestroyHandler = null;
    /// <summary>
    ///     特效级别:
    /// </summary>
    private BelraVex.EffectLV level;
    /// <summary>
    ///     当前销毁时间
    /// </summary>
    private float curTime;
    /// <summary>
    ///     animation组件  用于获取动画信息和播放动画.
    /// </summary>
    Animator[] animators=null;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        animators = GetComponentsInChildren<Animator>(true);
    }
    /// <summary>
    /// Raises the enable event.
    /// </summary>
    void OnEnable()
    {

    }
    /// <summary>
    ///     初始化特效.
    /// </summary>
    /// <param name="level">显示级别.</param>
    public void Init(BelraVex.EffectLV level)
    {
        enabled = true;
        curTime = 0f;
        this.level = level;
        // A non-positive LifeTime turns auto-destroy off, so an effect with LifeTime 0 keeps
        // running until something else removes it, instead of ending on its first frame.
        if ( AutoDestory && LifeTime <= 0)
        {
            AutoDestory = false;
        }
        if (this.level == EffectLV.LESS)
        {
            SetLowLevelEffectObjActivity(false);
        }
        else
        {
            SetLowLevelEffectObjActivity(true);
        }
    }

    private void SetLowLevelEffectObjActivity(bool trueOrFalse)
    {
        // Null entries are skipped, and SetActive is only called when the active state has to
        // change.
        for (int i = 0; i < lowLevel.Length; ++i)
        {
            if (null == lowLevel[i])
            {
                continue;
            }
            if (lowLevel[i].activeSelf != trueOrFalse)
            {
                lowLevel[i].SetActive(trueOrFalse);
            }
        }
    }

    void Update()
    {
        if (null == gameObject)
            return;
        if (AutoDestory && Application.isPlaying)
        {
            curTime += Time.deltaTime;
            if (curTime >= LifeTime)
            {
                // Disabling stops further Update calls, so the handler fires once per Init; Init
                // sets enabled back to true.
                enabled = false;
                if (null != OnDestroyHandler)
                {
                    OnDestroyHandler();
                }
            }
        }
    }
}
