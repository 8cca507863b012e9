using UnityEngine;

/// <summary>
/// Where a skill action aims: the target's entity and the cast position.
/// </summary>
public class SkillATTParam
{
    public BelraVex.UEEntity targetEntity;
    public Vector3 castPos;

    public SkillATTParam(BelraVex.UEEntity entity, Vector3 pos)
    {
        targetEntity = entity;
        castPos = pos;
    }
}
