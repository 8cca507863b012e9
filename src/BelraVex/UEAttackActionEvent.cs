using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// One effect flying from a caster (entity bind point, or a point) to a target (entity bind
    /// point, or a point) for an attack-action component: after DelayTime it starts at the caster
    /// with its sound, flies at its speed (changed by its acceleration) toward the target as it
    /// moves, and ends on arrival or after MaxFlyTime.
    /// </summary>
    public class UEAttackActionEvent
    {
        UEAttackActionComponent mOwner;
        UEMoveMode mMoveMode;
        float mSpeed;
        float mAcc;
        float mElapsed;
        bool mStarted;
        bool mFinished;
        float mCurSpeed;
        Vector3 mCurPos;
        UEEffect mEffect;

        public UEAttackActionEvent(UEAttackActionComponent owner, UEMoveMode mode)
        {
            mOwner = owner;
            mMoveMode = mode;
        }

        public long CasterID;
        public string CasterBindPoint = "default";
        public Vector3 CasterPos;
        public long TargetID;
        public string TargetBindPoint = "default";
        public Vector3 TargetPos;
        public string EffectName;
        public float DelayTime;
        public float MaxFlyTime;
        public EffectLV EffectLv;
        public LOADPRIORITY Priority = LOADPRIORITY.NORMAL;
        public ASSET_STAY_TYPE StayType = ASSET_STAY_TYPE.USE_LIFE;
        public UEAttackActionSound SoundParam;

        public void SetFlySpeed(float speed, float acc)
        {
            mSpeed = speed;
            mAcc = acc;
        }

        public void TickMove(float deltaTime)
        {
            if (mFinished)
            {
                return;
            }
            mElapsed += deltaTime;
            if (mElapsed < DelayTime)
            {
                return;
            }
            Vector3 target = GetPoint(TargetID, TargetPos, TargetBindPoint);
            if (!mStarted)
            {
                Launch(target);
            }
            Vector3 delta = target - mCurPos;
            float dist = delta.magnitude;
            float step = mCurSpeed * deltaTime;
            mCurSpeed += mAcc * deltaTime;
            if (step >= dist || mElapsed - DelayTime >= MaxFlyTime)
            {
                mCurPos = target;
                Finish();
                return;
            }
            mCurPos += delta / dist * step;
            if (mEffect != null)
            {
                mEffect.Position = mCurPos;
                mEffect.Rotation = Quaternion.LookRotation(delta / dist, Vector3.up);
            }
        }

        void Launch(Vector3 target)
        {
            mStarted = true;
            mCurSpeed = mSpeed;
            mCurPos = GetPoint(CasterID, CasterPos, CasterBindPoint);
            if (!string.IsNullOrEmpty(EffectName) && BelraVexRoot.EffectMan != null)
            {
                EffectParam param = new EffectParam();
                param.Name = EffectName;
                param.Position = mCurPos;
                Vector3 dir = target - mCurPos;
                if (dir.sqrMagnitude > 0.0f)
                {
                    param.Rotation = Quaternion.LookRotation(dir.normalized, Vector3.up);
                }
                param.EffectLv = EffectLv;
                param.Priority = Priority;
                param.StayType = StayType;
                param.CanRelease = false;
                mEffect = BelraVexRoot.EffectMan.AddEffect(param, null);
            }
            if (SoundParam != null)
            {
                UEEntity caster = BelraVexRoot.Scene != null ? BelraVexRoot.Scene.GetEntity(CasterID) : null;
                SoundParam.PlaySound(caster);
            }
        }

        /// <summary>
        /// An entity's bind point when the id names one in the scene, else the fixed point.
        /// </summary>
        static Vector3 GetPoint(long id, Vector3 point, string bindpoint)
        {
            if (id == 0)
            {
                return point;
            }
            Vector3 pos = point;
            GetPositionByID(id, ref pos, point, bindpoint);
            return pos;
        }

        void Finish()
        {
            mFinished = true;
            RemoveEffect();
        }

        void RemoveEffect()
        {
            if (mEffect != null && BelraVexRoot.EffectMan != null)
            {
                BelraVexRoot.EffectMan.CacheEffect(mEffect.PathName, mEffect.UseMask);
            }
            mEffect = null;
        }

        public bool IsFinished()
        {
            return mFinished;
        }

        public void Destroy()
        {
            RemoveEffect();
            mOwner = null;
            SoundParam = null;
        }

        /// <summary>
        /// Position of an entity's bind point; false (pos unchanged) when the entity is not in the
        /// scene.
        /// </summary>
        public static bool GetPositionByID(long id, ref Vector3 pos, Vector3 defaultPos, string bindpoint)
        {
            UEEntity entity = BelraVexRoot.Scene != null ? BelraVexRoot.Scene.GetEntity(id) : null;
            if (entity == null)
            {
                pos = defaultPos;
                return false;
            }
            Transform t = entity.GetTransform(bindpoint == "default" ? string.Empty : bindpoint);
            pos = t != null ? t.position : entity.Position;
            return true;
        }

        /// <summary>
        /// Transform of an entity's bind point, null when the entity is not in the scene.
        /// </summary>
        public static Transform GetTransformByID(long id, long casterid, string bindpoint)
        {
            UEEntity entity = BelraVexRoot.Scene != null ? BelraVexRoot.Scene.GetEntity(id) : null;
            if (entity == null)
            {
                return null;
            }
            return entity.GetTransform(bindpoint == "default" ? string.Empty : bindpoint);
        }
    }
}
