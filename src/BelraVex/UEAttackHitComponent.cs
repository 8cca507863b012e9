/*
 * Plays the hit reaction on the attack's target: an effect that is either fixed in the scene or
 * bound to the target, plus an optional hit animation, sound, scene disturbance and highlight
 * flash. BeginAction triggers at once, or enters the Wait state when FlyDelayTime is positive, so
 * CheckTrigger calls Trigger once the delay has passed. Trigger runs OnTrigger and then restarts
 * mLocalTime, which Update uses to finish the component after MaxHitTime seconds. OnFinished
 * chains into OnDestroy, which stops the sound and destroys the effect parameters created in
 * OnTrigger. Save and Load share one field order; the last flag is read only from data newer than
 * version 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    [UEDisplayName("受击效果")]
    [UEAttackActionTypeName(UEAttackActionType.HitEffect)]
    public class UEAttackHitComponent : UEAttackActionComponent
    {
        protected string mEffectName = string.Empty;
        /// <summary>
        /// Kept as an enum. The TargetUseType string property converts it with Enum.Parse, so
        /// assigning or loading an unknown name throws.
        /// </summary>
        protected UEAttackFlyUseType mTargetUseType;
        protected string mTargetBindPoint = "default";
        /// <summary>
        /// Data of version 1 or older carries no value for this flag, so Load leaves whatever the
        /// instance already holds, which is true for a new one.
        /// </summary>
        protected bool mIsFollowBindPoint = true;
        protected float mFlyDelayTime;
        protected string mActionName = string.Empty;
        protected bool mIsHitShader;
        /// <summary>
        /// Duration passed to Highlight when IsHitShader is set.
        /// </summary>
        protected float mHitShaderTime = 0.2f;
        /// <summary>
        /// A nonzero range makes OnTrigger raise a scene skill-affected event at triggerPos, using
        /// mActionStrength.
        /// </summary>
        protected float mActionRange;
        protected float mActionStrength;
        /// <summary>
        /// When true, that scene event is centred on the emitter instead of the hit position.
        /// </summary>
        protected bool mMineAttacker;
        /// <summary>
        /// Seconds after Trigger before Update finishes the component.
        /// </summary>
        protected float mMaxHitTime = 1f;

        /// <summary>
        /// Holds the scene effect returned for a non-Self target in OnTrigger.
        /// </summary>
        private UEEffect mEffect;

        private List<long> mEffectList = new List<long>();

        private long mEntityEffectID;

        /// <summary>
        /// Parameters of the effect created by the latest OnTrigger. OnDestroy destroys them and
        /// resets the field to null, so a second call does nothing.
        /// </summary>
        private EffectParam mEffectParam = null;

        public UEAttackHitComponent() : base(UEAttackActionType.HitEffect)
        {
        }

        public const string Format_EffectName = "EffectName: ";
        public const string Format_TargetUseType = "TargetUseType: ";
        public const string Format_TargetBindPoint = "TargetBindPoint: ";
        public const string Format_AttachToActor = "AttachToActor: ";
        public const string Format_FlyDelayTime = "FlyDelayTime: ";
        public const string Format_MaxHitTime = "MaxHitTime: ";
        public const string Format_ActionName = "ActionName: ";
        public const string Format_ActionRange = "ctionRange: ";
        public const string Format_ActionStrength = "ActionStrength: ";
        public const string Format_MineAttacker = "MineAttacker: ";

        [UEDisplayName("受击特效名字")]
        [UEEditorField(UEEditorFieldTypes.NameOfObject)]
        public string EffectName
        {
            get { return mEffectName; }
            set { mEffectName = value; }
        }

        [UEDisplayName("受击最大持续时间(秒)")]
        public float MaxHitTime
        {
            get { return mMaxHitTime; }
            set { mMaxHitTime = value; }
        }

        [UEDisplayName("受击延迟时间(秒)")]
        public float FlyDelayTime
        {
            get { return mFlyDelayTime; }
            set { mFlyDelayTime = value; }
        }

        [UEDisplayName("受击目标点")]
        [UEEditorField(UEEditorFieldTypes.AttackFlyUseType)]
        public string TargetUseType
        {
            get { return mTargetUseType.ToString(); }
            set { mTargetUseType = (UEAttackFlyUseType)Enum.Parse(typeof(UEAttackFlyUseType), value); }
        }

        [UEDisplayName("受击目标绑点名")]
        [UEEditorField(UEEditorFieldTypes.AttackTargetBindPoint)]
        public string TargetBindPoint
        {
            get { return mTargetBindPoint; }
            set { mTargetBindPoint = value; }
        }

        [UEDisplayName("是否跟随绑点")]
        public bool IsFollowBindPoint
        {
            get { return mIsFollowBindPoint; }
            set { mIsFollowBindPoint = value; }
        }

        [UEDisplayName("受击动作条名字")]
        public string ActionName
        {
            get { return mActionName; }
            set { mActionName = value; }
        }

        [UEDisplayName("是否播放受击闪白效果")]
        public bool IsHitShader
        {
            get { return mIsHitShader; }
            set { mIsHitShader = value; }
        }

        [UEDisplayName("受击闪白效果时间")]
        public float HitShaderTime
        {
            get { return mHitShaderTime; }
            set { mHitShaderTime = value; }
        }

        [UEDisplayName("受击范围(用于草等)")]
        public float ActionRange
        {
            get { return mActionRange; }
            set { mActionRange = value; }
        }

        [UEDisplayName("受击强度(用于草等)")]
        public float ActionStrength
        {
            get { return mActionStrength; }
            set { mActionStrength = value; }
        }

        [UEDisplayName("是否自身周围ture自身，false目标")]
        public bool MineAttacker
        {
            get { return mMineAttacker; }
            set { mMineAttacker = value; }
        }

        internal override void BeginAction()
        {
            // The call is ignored while already playing, or when the parameters ask to hide hit
            // effects; in those cases Enable is not set.
            if (IsPlaying() || Param.hidehiteffect)
            {
                return;
            }
            Enable = true;

            // A positive delay defers the hit: the state becomes Wait and the start time is
            // recorded for CheckTrigger. Zero or a negative delay triggers immediately.
            if (FlyDelayTime > 0.0f)
            {
                mTriggerType = AttackActionTriggerType.Wait;
                mLocalTime = BelraVexRoot.RealTime.RealTime;
                return;
            }
            Trigger();
        }

        internal override void Update()
        {
            base.Update();

            if (!Enable) return;
            // The timeout runs only after Trigger has switched the state to Action. During Wait,
            // CheckTrigger uses the same clock for the delay.
            if (mTriggerType == AttackActionTriggerType.Action)
            {
                if (BelraVexRoot.RealTime.RealTime - mLocalTime >= MaxHitTime)
                {
                    OnFinished();
                }
            }
        }

        internal override void CheckTrigger()
        {
            if (mTriggerType == AttackActionTriggerType.Wait)
            {
                // Fires on the first check once elapsed real time reaches the delay. For example,
                // a start at 10.0 with FlyDelayTime 0.3 fires on the first check at or after 10.3.
                if (BelraVexRoot.RealTime.RealTime - mLocalTime >= this.FlyDelayTime)
                {
                    Trigger();
                }
            }
        }

        internal override void OnTrigger()
        {
            base.OnTrigger();
            // Only actor entities can receive the hit. A missing or non-actor target finishes the
            // component at once, with no effect, sound or flash.
            UEActorEntity entity = TargetEntity as UEActorEntity;
            if (null == entity)
            {
                OnFinished();
                return;
            }
            Vector3 triggerPos = Vector3.zero;
            // Non-Self: spawns an unattached scene effect at the target's current position, or at
            // Param.BeginTargetPos when UsingBeginTargetPos is set.
            if (mTargetUseType != UEAttackFlyUseType.Self)
            {
                if (entity != null)
                {
                    triggerPos = entity.Position;
                }
                if (Param.UsingBeginTargetPos)
                {
                    triggerPos = Param.BeginTargetPos;
                }
                mEffectParam = new EffectParam();
                mEffectParam.Position = triggerPos;
                mEffectParam.Name = EffectName;
                mEffectParam.EffectLv = Param.EffectLv;
                mEffectParam.StayType = Param.StayType;
                mEffectParam.Priority = Param.Priority;
                // CanRelease is false on both effects created here, and OnDestroy destroys
                // mEffectParam itself.
                mEffectParam.CanRelease = false;
                mEffect = UEScene.AddSceneEffect(mEffectParam);
            }
            else
            {
                // The bound branch needs the target's resources loaded; otherwise the hit is
                // abandoned through OnFinished.
                if (entity.ResStatus != ResStatus.OK)
                {
                    OnFinished();
                    return;
                }
                // An empty name skips the animation. A named one is played on the target with
                // restart set and camera shake off, passing through the effect level and the
                // role-effect hiding flag.
                if (string.Empty != mActionName)
                {
                    UEActionParam param = new UEActionParam(mActionName);
                    param.targetentityid = entity.ID;
                    param.shakecamera = false;
                    param.restart = true;
                    param.effectlv = Param.EffectLv;
                    param.hideroleeffect = Param.HideRoleEffect;
                    entity.PlayAction(param);
                }

                if (!Param.HideRoleEffect)
                {
                    // The effect attaches to the target's own transform, unless GetTransformByID
                    // finds a transform for TargetBindPoint. Its rotation looks from that point
                    // toward the attacker; for example, an attacker 3 units along +Z gives a
                    // rotation facing +Z. The rotation stays identity when there is no emitter or
                    // the two positions coincide, because a zero vector has no direction.
                    Transform t = entity.transform;
                    Quaternion newQuat = Quaternion.identity;
                    UEEntity attackor = AttackAction.GetEmitterEntity();
                    if (attackor != null)
                    {
                        Transform casterTrans = UEAttackActionEvent.GetTransformByID(entity.ID, attackor.ID, this.TargetBindPoint);
                        if (null != casterTrans)
                        {
                            t = casterTrans;
                        }
                        if (t != null)
                        {
                            Vector3 node1 = attackor.Position - t.position;
                            if (!node1.Equals(Vector3.zero))
                                newQuat = Quaternion.LookRotation(node1.normalized, Vector3.up);
                        }
                    }
                    mEffectParam = new EffectParam();
                    mEffectParam.Name = EffectName;
                    mEffectParam.FollowBindPoint = IsFollowBindPoint;
                    mEffectParam.BindTransform = t;
                    mEffectParam.Rotation = newQuat;
                    mEffectParam.EffectLv = Param.EffectLv;
                    mEffectParam.StayType = Param.StayType;
                    mEffectParam.Priority = Param.Priority;
                    mEffectParam.CanRelease = false;
                    entity.AddEffect(mEffectParam);
                }
            }

            // Sound is attempted for both target kinds. A failure is only logged, and the
            // remaining steps still run.
            if (!this._Sound.PlaySound(entity))
            {
                UELogMan.LogError("hit comp play sound error: " + this._Sound.SoundPath + " att: " + this.AttackAction.Param.AttName, LoggerFile.LF_DEFAULT);
            }

            // In the Self branch triggerPos is still zero at this point, unless MineAttacker
            // replaces it with the emitter's position, or with zero when there is no emitter.
            if (mMineAttacker)
                triggerPos = EmitterEntity != null ? EmitterEntity.Position : Vector3.zero;

            // A range of exactly 0 disables the scene event; any other value, including a negative
            // one, raises it.
            if (mActionRange != 0.0f)
            {
                UEScnSkillAffectedObjParam param2 = new UEScnSkillAffectedObjParam(mActionRange, mActionStrength, triggerPos);
                BelraVexRoot.Scene.OnSkillAffectedEvent(param2);
            }
            // The flash is suppressed together with role effects.
            if (IsHitShader == true)
            {
                if (Param.HideRoleEffect == false)
                {
                    entity.Highlight(HitShaderTime);
                }
            }
        }

        internal override bool CloneData(UEAttackActionComponent comp)
        {
            if (!base.CloneData(comp))
            {
                return false;
            }

            // Copying fails for any other component type. Otherwise twelve settings are copied,
            // with TargetUseType going through its name string.
            UEAttackHitComponent attackHitComp = comp as UEAttackHitComponent;

            if (null == attackHitComp)
            {
                return false;
            }
            this.EffectName = attackHitComp.EffectName;
            this.TargetBindPoint = attackHitComp.TargetBindPoint;
            this.TargetUseType = attackHitComp.TargetUseType;
            this.FlyDelayTime = attackHitComp.FlyDelayTime;
            this.MaxHitTime = attackHitComp.MaxHitTime;
            this.ActionName = attackHitComp.ActionName;
            this.IsHitShader = attackHitComp.IsHitShader;
            this.HitShaderTime = attackHitComp.HitShaderTime;
            this.ActionRange = attackHitComp.ActionRange;
            this.ActionStrength = attackHitComp.ActionStrength;
            this.MineAttacker = attackHitComp.MineAttacker;
            this.IsFollowBindPoint = attackHitComp.IsFollowBindPoint;
            return true;
        }

        internal override bool Save(UEBinaryFile fs)
        {
            if (!base.Save(fs))
            {
                return false;
            }

            // Must mirror Load: strings, floats and bools interleave in this exact order, and
            // IsFollowBindPoint is always written last.
            EditSLBinary.SaveString(fs, this.EffectName);
            EditSLBinary.SaveString(fs, this.TargetBindPoint);
            EditSLBinary.SaveString(fs, this.TargetUseType);
            fs.Writer.Write(this.FlyDelayTime);
            fs.Writer.Write(this.MaxHitTime);
            EditSLBinary.SaveString(fs, this.ActionName);
            fs.Writer.Write(this.IsHitShader);
            fs.Writer.Write(this.HitShaderTime);
            fs.Writer.Write(this.ActionRange);
            fs.Writer.Write(this.ActionStrength);
            fs.Writer.Write(this.MineAttacker);
            fs.Writer.Write(this.IsFollowBindPoint);
            return true;
        }

        internal override bool Load(UEBinaryFile fs, uint version)
        {
            if (!base.Load(fs, version))
            {
                return false;
            }

            this.EffectName = EditSLBinary.LoadString(fs);
            this.TargetBindPoint = EditSLBinary.LoadString(fs);
            this.TargetUseType = EditSLBinary.LoadString(fs);
            this.FlyDelayTime = fs.Reader.ReadSingle();
            this.MaxHitTime = fs.Reader.ReadSingle();
            this.ActionName = EditSLBinary.LoadString(fs);
            this.IsHitShader = fs.Reader.ReadBoolean();
            this.HitShaderTime = fs.Reader.ReadSingle();
            this.ActionRange = fs.Reader.ReadSingle();
            this.ActionStrength = fs.Reader.ReadSingle();
            this.MineAttacker = fs.Reader.ReadBoolean();
            // Data of version 1 or below ends before this flag, so it is read only from newer
            // data.
            if (version > 1)
            {
                this.IsFollowBindPoint = fs.Reader.ReadBoolean();
            }
            return true;
        }

        internal override void PreLoad()
        {
            base.PreLoad();
            // Warms the cache with the same priority and stay type that OnTrigger gives the
            // effect.
            BelraVexRoot.EffectMan.PreCacheEffect(mEffectName, Param.Priority, Param.StayType);
        }

        internal void Trigger()
        {
            // The state becomes Action before OnTrigger runs, and mLocalTime is reset after it.
            // MaxHitTime therefore counts from the end of the trigger work, not from BeginAction
            // or the start of the delay.
            mTriggerType = AttackActionTriggerType.Action;
            OnTrigger();
            mLocalTime = BelraVexRoot.RealTime.RealTime;
        }

        internal override void OnFinished()
        {
            // Every finish, whether by timeout or by an early exit in OnTrigger, runs the cleanup
            // below.
            base.OnFinished();
            OnDestroy();
        }

        internal override void OnDestroy()
        {
            base.OnDestroy();
            this._Sound.StopSound();
            // The null check lets OnDestroy run more than once, and covers the paths where
            // OnTrigger created no effect parameters.
            if (null != mEffectParam)
            {
                mEffectParam.Destroy();
                mEffectParam = null;
            }
        }

        internal override void GetResAsset(HashSet<string> setRes)
        {
            // Only a non-empty effect name is added to the resource set.
            if (mEffectName != string.Empty)
            {
                setRes.Add(mEffectName);
            }
        }

        internal override bool HasMissing()
        {
            // True when no hit effect name is set, whether null or empty.
            return string.IsNullOrEmpty(mEffectName);
        }
    }
}
