using System;

namespace BelraVex
{
    /// <summary>
    /// Names the action data kind a class implements.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class UEActionDataTypeNameAttribute : Attribute
    {
        public UEActionDataTypeNameAttribute(UEActionType type)
        {
            Type = type;
        }

        public UEActionType Type { get; private set; }
    }
}
