using UnityEngine;

namespace GNETSKILL
{
    /// <summary>
    /// One process (stage) of a skill cast to show: the skill, the process index, the target, the
    /// cast and move positions and how long the process lasts.
    /// </summary>
    public class EventParamPerform
    {
        public UESkill skill;
        public int nPerform;
        public long idTarget;
        public Vector3 castPos;
        public Vector3 movePos;
        // milliseconds
        public uint dwDuration;
    }
}
