using System;

/// <summary>
/// A player's servant walking beside it, in the shape it wears.
/// </summary>
public class UEServant : UEObject
{
    public SERVANT_SHAPE_CONFIG ShapeConf { get; set; }
}
