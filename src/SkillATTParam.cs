using UnityEngine;
using BelraVex;

/// <summary>
/// Where a skill action aims: the target's model and the cast position.
/// </summary>
public class SkillATTParam
{
    public SkillATTParam(UEEntity target, Vector3 castPos)
    {
        Target = target;
        CastPos = castPos;
    }

    public UEEntity Target { get; private set; }
    public Vector3 CastPos { get; private set; }
}
