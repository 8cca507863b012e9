using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// One effect flying from a caster (entity or point) to a target (entity or point) for an
    /// attack-action component.
    /// </summary>
    public class UEAttackActionEvent
    {
        UEAttackActionComponent mOwner;
        UEMoveMode mMoveMode;
        float mSpeed;
        float mAcc;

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
            throw new System.NotImplementedException();
        }

        public bool IsFinished()
        {
            throw new System.NotImplementedException();
        }

        public void Destroy()
        {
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
