/*
 * Shows a popup for received flowers. SetData fills in the sender text and a flower icon, and
 * PlayEffect spawns a UI effect and schedules the panel to close. Both look up the same
 * FlowerEffects table by exact flower count, so a count with no entry shows no icon and no effect.
 * mCurFlowerNum is reset in OnInit, and it keeps a count that is smaller than or equal to the last
 * played one from replaying.
 */
using UnityEngine;
using System;

public class DlgFlowerReceive : DlgPanel
{
    [Serializable]
    public class FlowerEffect
    {
        /// <summary>
        /// GetEffect compares this with the received int count by exact equality, so only
        /// whole-number values can ever match.
        /// </summary>
        public float flowerNum;
        public float EffectTime;
        public Transform EffectNode;
        public string EffectName;
        public string FlowerIcon;
    }

    public UILabel NameLabel;
    public UISprite FlowerSprite;
    public FlowerEffect[] FlowerEffects;
    public GameObject TipObj;



    public int TipTweenID = 1;

    private float mCurFlowerNum = 0;

    public override void OnInit()
    {
        base.OnInit();

        mCurFlowerNum = 0;
    }

    public void PlayEffect(int flowerNum)
    {
        if (flowerNum <= 0)
        {
            return; 
        }

        //当前的花次数是否小于收到的花次数
        if (flowerNum > mCurFlowerNum)
        {
            //花效果
            FlowerEffect tmpFlowerEffect = GetEffect(flowerNum);
            if (tmpFlowerEffect != null)
            {
                // The threshold is updated only once a matching entry is found, so an unmatched
                // count leaves it unchanged. For example, after 99 has played, a later 9 is
                // ignored but 520 plays.
                mCurFlowerNum = flowerNum;
                UEGlobal.AddUIEffect(tmpFlowerEffect.EffectName, tmpFlowerEffect.EffectNode);

                // Each newly played effect restarts the close timer with its own EffectTime.
                DelayClose(tmpFlowerEffect.EffectTime);
            }
        }
    }

    private FlowerEffect GetEffect(int flowerNum)
    {
        // Linear scan that returns the first entry whose count matches. Null entries are skipped,
        // and no match gives null.
        for (int i = 0; i < FlowerEffects.Length; i++)
        {
            if (FlowerEffects[i] != null && FlowerEffects[i].flowerNum == flowerNum)
            {
                return FlowerEffects[i];
            }
        }

        return null;
    }

    private void DelayClose(float delayTime)
    {
        // CancelInvoke drops every pending Invoke on this component, including a Close scheduled
        // by an earlier effect, so only the latest delay takes effect.
        CancelInvoke();
        Invoke("Close", delayTime); 
    }

    public void ShowTip(bool isShow)
    {
        if (TipObj != null)
        {
            TipObj.SetActive(isShow);
            UEUITools.PlayTween(TipObj, TipTweenID);
        }
    }

    public void SetData(int num, string senderName)
    {
        if (NameLabel != null)
        {
            NameLabel.text = string.Format(UEGlobal.GetString("SEND_FLOWER_TIP"), senderName, num);
        }

        if (FlowerSprite != null)
        {
            FlowerEffect tmpFlowerEffect = GetEffect(num);
            if (tmpFlowerEffect != null)
            {
                UEUITools.SetSpriteName(FlowerSprite, tmpFlowerEffect.FlowerIcon);
            }
        }
    }
}
