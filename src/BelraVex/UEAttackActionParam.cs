using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// What an attack action plays: its data asset (AttName), caster and target, and how its
    /// effects load and show.
    /// </summary>
    public class UEAttackActionParam
    {
        public string AttName;
        public long CastEntityID;
        public long TargetEntityID;
        public Vector3 TargetPos;
        public bool UsingBeginTargetPos;
        public Vector3 BeginTargetPos;
        public EffectLV EffectLv;
        public ASSET_STAY_TYPE StayType = ASSET_STAY_TYPE.USE_LIFE;
        public LOADPRIORITY Priority = LOADPRIORITY.NORMAL;
        public bool HideRoleEffect;
        public bool hidehiteffect;
    }
}
