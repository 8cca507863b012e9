/// <summary>Tween groups played on the horcrux lattice.</summary>
public enum TWEEN_TYPE
{
    TYPE_ALPHA_SCALE_IN = 1,
    TYPE_SELECT_TWEEN = 2,
    TYPE_UNLOCK_TWEEN = 3,
    TYPE_UPGRADE_TWEEN = 4,
    TYPE_WASH_TWEEN = 5,
    TYPE_LIGHTEN_TWEEN = 6,
}
