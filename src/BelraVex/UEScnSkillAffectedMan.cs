/*
 * Carries a skill effect's radius, strength and centre, and passes it to the single static
 * eventSender handler. When no handler is set, OnEvent does nothing.
 */
using UnityEngine;

namespace BelraVex
{
    public class UEScnSkillAffectedObjParam
    {
        public float effectRadius;
        public float power;
        public Vector3 centerPos;

        public UEScnSkillAffectedObjParam(float _effectRadius, float _power, Vector3 _centerPos)
        {
            effectRadius = _effectRadius;
            power = _power;
            centerPos = _centerPos;
        }
    }

    public class UEScnSkillAffectedObjEventSender
    {
        public static ScnSkillAffectedEvent eventSender;

        public static void OnEvent(UEScnSkillAffectedObjParam eventParam)
        {
            if (null != eventSender)
            {
                eventSender(eventParam);
            }
        }
    }
}
