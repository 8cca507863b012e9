using System;

namespace BelraVex
{
    /// <summary>
    /// Names the attack-action type a component class implements.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class UEAttackActionTypeNameAttribute : Attribute
    {
        public UEAttackActionTypeNameAttribute(UEAttackActionType type)
        {
            Type = type;
        }

        public UEAttackActionType Type { get; private set; }
    }
}
