/*
 * Plays gain tips such as experience, level up, fight power, property and server level one after
 * another, from a queue that holds at most MAX_COUNT items. AddTween builds a tween through the
 * type factory and starts it only when the queue was empty; otherwise it waits behind the others.
 * Only the head is ticked. When its counter, sized from the dialog's GetNextTipTime, fills, it
 * calls FinishTween, which dequeues it and starts the next tween, discarding any that cannot play.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UETipTweenMan
{
    /// <summary>
    /// Counts the playing head too; an eleventh AddTween while ten are queued is dropped.
    /// </summary>
    public const int MAX_COUNT = 10;
    public Queue<TipTweenBase> mTipTweens;

    public enum TipTweenType
    {
        Exp = 0,
        LvlUp,
        FightPoint,
        Prop,
        ServerLevelChange,
    }

    public UETipTweenMan()
    {
        mTipTweens = new Queue<TipTweenBase>();
    }

    /// <summary>
    /// The args are cast by the concrete tween: FightPoint takes old and new power as int, Exp
    /// takes an IncExp and a Vector3, and Prop takes a List of PlayerPropInc; other types cause an
    /// InvalidCastException.
    /// </summary>
    public void AddTween(TipTweenType type, params object[] args)
    {
        if (mTipTweens != null && mTipTweens.Count >= MAX_COUNT)
        {
            return;
        }

        TipTweenBase tipTween = CreateTipTween(type);
        if (tipTween != null)
        {
            tipTween.SetParam(args);
            mTipTweens.Enqueue(tipTween);
            // A count of 1 after the enqueue means nothing else is playing, so this tween starts
            // now and is removed at once if it cannot play.
            if (mTipTweens.Count <= 1)
            {
                if (tipTween.DoPlayTween() == false)
                {
                    mTipTweens.Dequeue();
                }
            }
        }
    }

    /// <summary>
    /// Only the head may finish; a stale finish, for example after ClearTips emptied the queue, is
    /// ignored. The while loop starts the next tween and discards each one whose DoPlayTween
    /// returns false, stopping at the first that plays.
    /// </summary>
    public void FinishTween(TipTweenBase tipTween)
    {
        if (tipTween != null && mTipTweens.Count > 0 && mTipTweens.Peek() == tipTween)
        {
            mTipTweens.Dequeue();
            while (mTipTweens.Count > 0 && mTipTweens.Peek().DoPlayTween() == false)
            {
                mTipTweens.Dequeue();
            }
        }
    }

    public void ClearTips()
    {
        if (mTipTweens != null)
        {
            mTipTweens.Clear();
        }
    }

    /// <summary>
    /// Only the head advances, so waiting tweens spend no time.
    /// </summary>
    public void Tick(uint deltime)
    {
        if (mTipTweens != null && mTipTweens.Count > 0)
        {
            if (mTipTweens.Peek() != null)
            {
                mTipTweens.Peek().Tick(deltime);
            }
        }
    }

    /// <summary>
    /// Unknown types give null, which AddTween ignores without queuing anything.
    /// </summary>
    TipTweenBase CreateTipTween(TipTweenType type)
    {
        switch (type)
        {
            case TipTweenType.Exp:
                return new TipTweenExp(this);
            case TipTweenType.LvlUp:
                return new TipTweenLvlUp(this);
            case TipTweenType.FightPoint:
                return new TipTweenFightPower(this);
            case TipTweenType.Prop:
                return new TipTweenProp(this);
            case TipTweenType.ServerLevelChange:
                return new TipTweenServerLevel(this);
            default:
                return null;
        }
    }

    public abstract class TipTweenBase
    {
        protected object[] mParams;
        protected UETipTweenMan mTipTweenMan;

        UECounter mCurCounter = new UECounter();

        protected TipTweenBase()
        {

        }

        public virtual void SetParam(object[] p)
        {
            mParams = p;
        }

        /// <summary>
        /// FinishTween runs before the reset, so the manager has already moved on to the next tween
        /// when this counter restarts.
        /// </summary>
        public void Tick(uint deltime)
        {
            if (mCurCounter != null)
            {
                mCurCounter.IncCounter(deltime);
                if (mCurCounter.IsFull())
                {
                    FinishTween();
                    mCurCounter.Reset(false);
                }
            }
        }

        protected float GetNextTipTime(DlgChild dlg)
        {
            ITipTween itip = dlg as ITipTween;
            if (itip != null)
            {
                return itip.GetNextTipTime();
            }
            return 0;
        }

        /// <summary>
        /// Seconds become milliseconds: 1.5 gives a period of 1500; a dialog without ITipTween
        /// gives 0.
        /// </summary>
        protected void StartCounter(DlgChild dlg)
        {
            mCurCounter.period = (uint)(GetNextTipTime(dlg) * 1000);
            mCurCounter.Reset(false);
        }

        protected void FinishTween()
        {
            if (mTipTweenMan != null)
            {
                mTipTweenMan.FinishTween(this);
            }
        }

        public abstract bool DoPlayTween();
    }

    public class TipTweenFightPower : TipTweenBase
    {
        public TipTweenFightPower(UETipTweenMan tipTweenMan)
        {
            mTipTweenMan = tipTweenMan;
        }

        /// <summary>
        /// Opens the dialog if needed; missing or short parameters show a change from 0 to 0.
        /// </summary>
        public override bool DoPlayTween()
        {
            DlgFightPower fp = UEGlobal.GetUIMan().GetDialog<DlgFightPower>();
            if (fp == null)
            {
                fp = UEGlobal.GetUIMan().OpenDialog<DlgFightPower>(false);
            }
            if (fp != null)
            {
                int oldPower = 0, newPower = 0;
                if (mParams != null && mParams.Length >= 2)
                {
                    oldPower = (int)mParams[0];
                    newPower = (int)mParams[1];
                }
                fp.SetPower(oldPower, newPower);
                StartCounter(fp);
                return true;
            }
            return false;
        }
    }

    public class TipTweenExp : TipTweenBase
    {
        public TipTweenExp(UETipTweenMan tipTweenMan)
        {
            mTipTweenMan = tipTweenMan;
        }

        /// <summary>
        /// Plays only into an existing, idle DlgLargeExp and never opens one, so while it is
        /// playing the tween is discarded.
        /// </summary>
        public override bool DoPlayTween()
        {
            DlgLargeExp le = UEGlobal.GetUIMan().GetDialog<DlgLargeExp>();
            if (le != null && le.IsPlaying == false)
            {
                le.Show(true);
                IncExp incExp = null;
                Vector3 oriPos = Vector3.zero;
                if (mParams != null && mParams.Length >= 2)
                {
                    incExp = (IncExp)mParams[0];
                    oriPos = (Vector3)mParams[1];
                }
                le.PlayTween(incExp, oriPos);
                StartCounter(le);
                return true;
            }
            return false;
        }
    }

    public class TipTweenLvlUp : TipTweenBase
    {
        public TipTweenLvlUp(UETipTweenMan tipTweenMan)
        {
            mTipTweenMan = tipTweenMan;
        }

        public override bool DoPlayTween()
        {
            DlgLevelUp lu = UEGlobal.GetUIMan().OpenDialog<DlgLevelUp>(false);
            if (lu != null)
            {
                StartCounter(lu);
                return true;
            }
            return false;
        }
    }

    public class TipTweenProp : TipTweenBase
    {
        public TipTweenProp(UETipTweenMan tipTweenMan)
        {
            mTipTweenMan = tipTweenMan;
        }

        public override bool DoPlayTween()
        {
            DlgTipProp tipProp = UEGlobal.GetUIMan().OpenDialog<DlgTipProp>(false);
            if (tipProp != null)
            {
                List<DlgTipProp.PlayerPropInc> propInc = null;
                if (mParams != null && mParams.Length >= 1)
                {
                    propInc = (List<DlgTipProp.PlayerPropInc>)mParams[0];
                }
                tipProp.Init(propInc);
                StartCounter(tipProp);
                return true;
            }
            return false;
        }
    }

    public class TipTweenServerLevel : TipTweenBase
    {
        public TipTweenServerLevel(UETipTweenMan tipTweenMan)
        {
            mTipTweenMan = tipTweenMan;
        }

        public override bool DoPlayTween()
        {
            // The dialog is opened first, and the tween counts as played only if CanShow also
            // returns true.
            DlgServerLevelUp dlg = UEGlobal.GetUIMan().OpenDialog<DlgServerLevelUp>(false);
            if (dlg != null && dlg.CanShow())
            {
                StartCounter(dlg);
                return true;
            }
            return false;
        }
    }

    public interface ITipTween
    {
        float GetNextTipTime();
    }
}
