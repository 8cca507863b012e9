using System;

/// <summary>
/// Names the prefab node a dialog field is bound to.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
public class DlgDataBindingAttribute : Attribute
{
    public string NodeName { get; private set; }

    public DlgDataBindingAttribute(string nodeName)
    {
        NodeName = nodeName;
    }
}
