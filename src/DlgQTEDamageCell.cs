/*
 * Child widget holding one damage text label; it has no behavior of its own.
 */
using UnityEngine;

public class DlgQTEDamageCell : DlgChild
{
    public UILabel _damageText;
}
