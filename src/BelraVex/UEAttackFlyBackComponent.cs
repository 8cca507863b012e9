/*
 * Defines an attack action that sends one or more flying effects between the caster and the
 * target, flying from the target back to the caster by default. When triggered, FlyToTarget builds
 * one UEAttackActionEvent per FlyCount and appends it to the inherited mMoveList, each delayed by
 * its index times FlyDelayTime. Update then ticks every event each frame and, once all of them
 * report finished, clears the list and calls OnFinished. The direction setting chooses which
 * entity is the start and which is the end, and the use types and bind points swap along with
 * them. Save and Load stream the same twelve settings after the base data, in one fixed order that
 * both methods must keep.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    [UEDisplayName("飞行返回效果")]
    [UEAttackActionTypeName(UEAttackActionType.FlyBackEffect)]
    public class UEAttackFlyBackComponent : UEAttackActionComponent
    {

        /// <summary>
        /// Resource name of the flying effect. GetResAsset skips an empty name and HasMissing
        /// reports it.
        /// </summary>
        protected string mEffectName = string.Empty;

        /// <summary>
        /// Stored as an enum member name. FlyToTarget compares it with
        /// UEAttackFlyUseType.Self.ToString(), so any other text is handled as a fixed position
        /// rather than a followed entity.
        /// </summary>
        protected string mEmitterUseType = UEAttackFlyUseType.Self.ToString();

        protected string mEmitterBindPoint = "default";

        protected string mTargetUseType = UEAttackFlyUseType.Self.ToString();

        protected string mTargetBindPoint = "default";

        /// <summary>
        /// Must hold a UEMoveMode member name, because FlyToTarget converts it with Enum.Parse,
        /// which throws on any other string.
        /// </summary>
        protected string mFlyType = UEMoveMode.enumLinearMove.ToString();

        /// <summary>
        /// Defaults to TargetToEmitter. FlyToTarget treats only the exact EmitterToTarget name as
        /// the forward direction, so this default and any unrecognized text both fly from the
        /// target to the emitter.
        /// </summary>
        protected string mFlyTargetType = UEAttackFlyTargetType.TargetToEmitter.ToString();

        /// <summary>
        /// Number of events queued per trigger. A value of 0 makes OnTrigger finish at once.
        /// </summary>
        protected int mFlyCount = 1;

        protected float mfFlySpeed = 1f;

        /// <summary>
        /// Spacing between successive events, not a delay on the first one: event i waits i times
        /// this value.
        /// </summary>
        protected float mFlyDelayTime = 0.0f;

        protected float mFlyMaxTime = 2f;

        protected float mFlyAcc = 0.0f;

        public const string Format_EffectName = "EffectName: ";
        public const string Format_EmitterUseType = "EmitterUseType: ";
        public const string Format_EmitterBindPoint = "EmitterBindPoint: ";
        public const string Format_TargetUseType = "TargetUseType: ";
        public const string Format_TargetBindPoint = "TargetBindPoint: ";
        public const string Format_FlyType = "FlyType: ";
        public const string Format_FlyTargetType = "FlyTargetType: ";
        public const string Format_FlyCount = "FlyCount: ";
        public const string Format_FlyDelayTime = "FlyDelayTime: ";
        public const string Format_FlySpeed = "FlySpeed: ";
        public const string Format_FlyAcc = "FlyAcc: ";
        public const string Format_FlyMaxTime = "FlyMaxTime: ";

        public UEAttackFlyBackComponent() : base(UEAttackActionType.FlyBackEffect)
        {
        }

        [UEDisplayName("特效名字")]
        [UEEditorField(UEEditorFieldTypes.NameOfObject)]
        public string EffectName
        {
            get { return mEffectName; }
            set { mEffectName = value; }
        }

        [UEDisplayName("飞行数量")]

        public int FlyCount
        {
            get { return mFlyCount; }
            set { mFlyCount = value; }
        }

        [UEDisplayName("延迟时间(多个时用)(秒)")]

        public float FlyDelayTime
        {
            get { return mFlyDelayTime; }
            set { mFlyDelayTime = value; }
        }

        [UEDisplayName("飞行速度（米/秒）")]
        public float FlySpeed
        {
            get { return mfFlySpeed; }
            set { mfFlySpeed = value; }
        }

        [UEDisplayName("最大飞行时间（秒）")]
        public float FlyMaxTime
        {
            get { return mFlyMaxTime; }
            set { mFlyMaxTime = value; }
        }

        [UEDisplayName("自身点")]
        [UEEditorField(UEEditorFieldTypes.AttackFlyUseType)]
        public string EmitterUseType
        {
            get { return mEmitterUseType; }
            set { mEmitterUseType = value; }
        }

        [UEDisplayName("自身骨骼绑点名")]
        [UEEditorField(UEEditorFieldTypes.AttackEmitterBindPoint)]
        public string EmitterBindPoint
        {
            get { return mEmitterBindPoint; }
            set { mEmitterBindPoint = value; }
        }

        [UEDisplayName("目标点")]
        [UEEditorField(UEEditorFieldTypes.AttackFlyUseType)]
        public string TargetUseType
        {
            get { return mTargetUseType; }
            set { mTargetUseType = value; }
        }

        [UEDisplayName("目标骨骼绑点名")]
        [UEEditorField(UEEditorFieldTypes.AttackTargetBindPoint)]
        public string TargetBindPoint
        {
            get { return mTargetBindPoint; }
            set { mTargetBindPoint = value; }
        }

        [UEDisplayName("飞行曲线方式")]
        [UEEditorField(UEEditorFieldTypes.AttackFlyType)]
        public string FlyType
        {
            get { return mFlyType; }
            set { mFlyType = value; }
        }

        [UEDisplayName("飞行方式")]
        [UEEditorField(UEEditorFieldTypes.AttackFlyTargetType)]
        public string FlyTargetType
        {
            get { return mFlyTargetType; }
            set { mFlyTargetType = value; }
        }

        [UEDisplayName("飞行加速度（米/秒）")]
        public float FlyAcc
        {
            get { return mFlyAcc; }
            set { mFlyAcc = value; }
        }

        internal override void Update()
        {
            base.Update();
            // Returns early while the component is disabled or before OnTrigger has queued any
            // events.
            if (!this.Enable || this.mMoveList.Count <= 0)
                return;
            // Every queued event is ticked each frame with the real-time delta, including events
            // that have already finished. The flag stays true only when no event reports itself
            // unfinished.
            bool allFinished = true;
            int index = 0;
            while (index < this.mMoveList.Count)
            {
                this.mMoveList[index].TickMove(BelraVexRoot.RealTime.DeltaTime);
                if (!this.mMoveList[index].IsFinished())
                    allFinished = false;
                ++index;
            }
            if (!allFinished)
                return;
            // The list is cleared before OnFinished, so any later Update call stops at the
            // empty-list check instead of finishing a second time.
            this.mMoveList.Clear();
            this.OnFinished();
        }

        internal override void OnTrigger()
        {
            base.OnTrigger();
            // With a count of 0 there is nothing to fly, so the component finishes immediately. A
            // negative count skips the loop below and queues nothing.
            if (this.FlyCount == 0)
            {
                this.OnFinished();
            }
            else
            {
                // ClearEvent runs before the new events are queued. Then FlyToTarget is called
                // once per index from 0 to FlyCount - 1; for example, FlyCount 3 gives indexes 0,
                // 1 and 2.
                this.ClearEvent();
                int index = 0;
                while (index < this.FlyCount)
                {
                    this.FlyToTarget(index);
                    ++index;
                }
            }
        }

        internal override bool CloneData(UEAttackActionComponent comp)
        {
            // Fails when the base copy fails or when comp is not a UEAttackFlyBackComponent.
            // Otherwise it copies all twelve settings through their properties.
            if (!base.CloneData(comp))
                return false;
            UEAttackFlyBackComponent ab = comp as UEAttackFlyBackComponent;
            if (ab == null)
                return false;
            this.EffectName = ab.EffectName;
            this.EmitterBindPoint = ab.EmitterBindPoint;
            this.EmitterUseType = ab.EmitterUseType;
            this.TargetBindPoint = ab.TargetBindPoint;
            this.TargetUseType = ab.TargetUseType;
            this.FlyType = ab.FlyType;
            this.FlyTargetType = ab.FlyTargetType;
            this.FlyCount = ab.FlyCount;
            this.FlyDelayTime = ab.FlyDelayTime;
            this.FlySpeed = ab.FlySpeed;
            this.FlyAcc = ab.FlyAcc;
            this.FlyMaxTime = ab.FlyMaxTime;
            return true;
        }

        internal override bool Save(UEBinaryFile fs)
        {
            if (!base.Save(fs))
                return false;
            // The order here must match Load exactly: seven strings, then FlyCount as an Int32,
            // then four singles. For both ends the bind point is written before the use type.
            EditSLBinary.SaveString(fs, this.EffectName);
            EditSLBinary.SaveString(fs, this.EmitterBindPoint);
            EditSLBinary.SaveString(fs, this.EmitterUseType);
            EditSLBinary.SaveString(fs, this.TargetBindPoint);
            EditSLBinary.SaveString(fs, this.TargetUseType);
            EditSLBinary.SaveString(fs, this.FlyType);
            EditSLBinary.SaveString(fs, this.FlyTargetType);
            fs.Writer.Write(this.FlyCount);
            fs.Writer.Write(this.FlyDelayTime);
            fs.Writer.Write(this.FlySpeed);
            fs.Writer.Write(this.FlyAcc);
            fs.Writer.Write(this.FlyMaxTime);
            return true;
        }

        internal override bool Load(UEBinaryFile fs, uint version)
        {
            // The version is passed only to the base. This class reads its own fields
            // unconditionally, in the order Save wrote them.
            if (!base.Load(fs, version))
                return false;
            this.EffectName = EditSLBinary.LoadString(fs);
            this.EmitterBindPoint = EditSLBinary.LoadString(fs);
            this.EmitterUseType = EditSLBinary.LoadString(fs);
            this.TargetBindPoint = EditSLBinary.LoadString(fs);
            this.TargetUseType = EditSLBinary.LoadString(fs);
            this.FlyType = EditSLBinary.LoadString(fs);
            this.FlyTargetType = EditSLBinary.LoadString(fs);
            this.FlyCount = fs.Reader.ReadInt32();
            this.FlyDelayTime = fs.Reader.ReadSingle();
            this.FlySpeed = fs.Reader.ReadSingle();
            this.FlyAcc = fs.Reader.ReadSingle();
            this.FlyMaxTime = fs.Reader.ReadSingle();
            return true;
        }

        internal override void PreLoad()
        {
            base.PreLoad();
            // Warms the effect cache with the same priority and stay type that FlyToTarget later
            // gives each event.
            BelraVexRoot.EffectMan.PreCacheEffect(this.mEffectName, this.Param.Priority, this.Param.StayType);
        }

        internal override void GetResAsset(System.Collections.Generic.HashSet<string> setRes)
        {
            // Only a non-empty effect name is reported as a required resource.
            if (this.mEffectName == string.Empty)
                return;
            setRes.Add(this.mEffectName);
        }

        internal override bool HasMissing()
        {
            return string.IsNullOrEmpty(this.mEffectName);
        }

        protected void FlyToTarget(int index)
        {
            // The IDs and use types start in the forward arrangement. The reverse branch below
            // swaps them.
            long casterId = 0;
            long targetId = 0;
            string casterUseType = this.EmitterUseType;
            string targetUseType = this.TargetUseType;
            // Without an owning attack action no event is created, so this index adds nothing to
            // mMoveList.
            if (this.AttackAction == null)
                return;
            UEAttackActionEvent actionEvent = new UEAttackActionEvent(this, (UEMoveMode)Enum.Parse(typeof(UEMoveMode), this.mFlyType));
            // The forward branch is taken only for the exact EmitterToTarget name. Any other value
            // takes the reversed branch: the target entity becomes the start and the caster entity
            // the end, and the emitter and target use types and bind points trade places, so each
            // end keeps its own settings.
            if (this.mFlyTargetType == Enum.GetName(typeof(UEAttackFlyTargetType), (object)UEAttackFlyTargetType.EmitterToTarget))
            {
                casterId = this.Param.CastEntityID;
                targetId = this.Param.TargetEntityID;
                actionEvent.CasterBindPoint = this.EmitterBindPoint;
                actionEvent.TargetBindPoint = this.TargetBindPoint;
            }
            else
            {
                targetId = this.Param.CastEntityID;
                casterId = this.Param.TargetEntityID;
                casterUseType = this.TargetUseType;
                targetUseType = this.EmitterUseType;
                actionEvent.CasterBindPoint = this.TargetBindPoint;
                actionEvent.TargetBindPoint = this.EmitterBindPoint;
            }
            actionEvent.Priority = this.Param.Priority;
            actionEvent.StayType = this.Param.StayType;
            actionEvent.EffectName = this.EffectName;
            // A Self start follows the entity by its ID. Otherwise the start is fixed to the
            // entity's position, looked up once here through GetPositionByID; if that lookup
            // fails, CasterPos is left unset.
            if (casterUseType == UEAttackFlyUseType.Self.ToString())
            {
                actionEvent.CasterID = casterId;
            }
            else
            {
                Vector3 pos = Vector3.zero;
                if (UEAttackActionEvent.GetPositionByID(casterId, ref pos, pos, "default"))
                    actionEvent.CasterPos = pos;
            }
            // A Self end follows the entity by its ID. A non-Self end always uses Param.TargetPos,
            // in either direction.
            if (targetUseType == UEAttackFlyUseType.Self.ToString())
                actionEvent.TargetID = targetId;
            else
                actionEvent.TargetPos = this.Param.TargetPos;
            // Staggers the volley. With FlyDelayTime 0.25, indexes 0, 1 and 2 start after 0, 0.25
            // and 0.5 seconds.
            actionEvent.DelayTime = (float)index * this.FlyDelayTime;
            // Unlike UEAttackFlyComponent, these events get no sound parameter.
            actionEvent.SetFlySpeed(this.FlySpeed, this.FlyAcc);
            actionEvent.MaxFlyTime = this.FlyMaxTime;
            actionEvent.EffectLv = this.Param.EffectLv;
            this.mMoveList.Add(actionEvent);
        }
    }
}
