namespace BelraVex
{
    /// <summary>
    /// Editor widget of a data field (UEEditorFieldAttribute).
    /// </summary>
    public enum UEEditorFieldTypes
    {
        Null = 0,
        NameOfObject,
        ActionAnimation,
        AttachHanger,
        AttackEmitterBindPoint,
        AttackTargetBindPoint,
        AttackFlyType,
        AttackFlyTargetType,
        AttackFlyUseType,
    }
}
