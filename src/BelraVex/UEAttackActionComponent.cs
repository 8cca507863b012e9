/*
 * Base lifecycle shared by the hit, fly and fly-back parts of an attack action. UEAttackAction
 * copies loaded data into each component with CloneData and then calls BeginAction. After that it
 * calls CheckTrigger and Update each frame while Enable is true. OnFinished clears Enable, so
 * those calls stop. OnDestroy destroys the component's events.
 */
using System.Collections.Generic;

namespace BelraVex
{
    /// <summary>
    /// Base of the parts of an attack action (hit, fly, fly back): BeginAction starts it, it
    /// triggers (at once or after a delay), runs its moving events and ends with OnFinished.
    /// </summary>
    public class UEAttackActionComponent
    {
        /// <summary>
        /// None while idle; BeginAction sets Action, and OnFinished returns it to None.
        /// </summary>
        protected AttackActionTriggerType mTriggerType = AttackActionTriggerType.None;
        protected float mLocalTime;
        /// <summary>
        /// Events owned by this component; ClearEvent destroys each one and empties the list.
        /// </summary>
        protected List<UEAttackActionEvent> mMoveList = new List<UEAttackActionEvent>();
        protected UEAttackActionSound _Sound = new UEAttackActionSound();

        public UEAttackActionComponent(UEAttackActionType type)
        {
            Type = type;
        }

        public UEAttackActionType Type { get; private set; }

        public bool Enable { get; set; }

        public UEAttackAction AttackAction { get; internal set; }

        public UEAttackActionParam Param
        {
            get { return AttackAction != null ? AttackAction.Param : null; }
        }

        public UEEntity EmitterEntity
        {
            get { return AttackAction != null ? AttackAction.GetEmitterEntity() : null; }
        }

        public UEEntity TargetEntity
        {
            get { return AttackAction != null ? AttackAction.GetTargetEntity() : null; }
        }

        internal virtual bool IsPlaying()
        {
            return Enable;
        }

        /// <summary>
        /// A component that is already enabled ignores a second start, so OnTrigger runs once per
        /// start until OnFinished or OnDestroy clears Enable.
        /// </summary>
        internal virtual void BeginAction()
        {
            if (IsPlaying())
            {
                return;
            }
            Enable = true;
            mTriggerType = AttackActionTriggerType.Action;
            OnTrigger();
        }

        internal virtual void CheckTrigger()
        {
        }

        internal virtual void OnTrigger()
        {
        }

        internal virtual void Update()
        {
        }

        /// <summary>
        /// Once Enable is false, UEAttackAction.Update skips this component; a later BeginAction
        /// can start it again.
        /// </summary>
        internal virtual void OnFinished()
        {
            Enable = false;
            mTriggerType = AttackActionTriggerType.None;
        }

        internal virtual void ClearEvent()
        {
            for (int i = 0; i < mMoveList.Count; i++)
            {
                mMoveList[i].Destroy();
            }
            mMoveList.Clear();
        }

        internal virtual void OnDestroy()
        {
            // Each event's Destroy gives back its flying effect before the component is disabled.
            ClearEvent();
            Enable = false;
        }

        internal virtual void PreLoad()
        {
        }

        internal virtual void GetResAsset(HashSet<string> setRes)
        {
        }

        internal virtual bool HasMissing()
        {
            return false;
        }

        internal virtual bool CloneData(UEAttackActionComponent comp)
        {
            // On a false result, UEAttackAction.OnLoadData drops the new component, so a type
            // mismatch leaves that part out of the action.
            if (comp == null || comp.Type != Type)
            {
                return false;
            }
            _Sound.SoundPath = comp._Sound.SoundPath;
            return true;
        }

        /// <summary>
        /// Writes the base data that comes before a subclass's fields.
        /// </summary>
        internal virtual bool Save(UEBinaryFile fs)
        {
            throw new System.NotImplementedException();
        }

        internal virtual bool Load(UEBinaryFile fs, uint version)
        {
            throw new System.NotImplementedException();
        }
    }
}
