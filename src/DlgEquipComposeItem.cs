/*
 * Holds a forge row's labels and its equipment essence.
 */
using UnityEngine;
using UE = UnityEngine;

public class DlgEquipComposeItem : MonoBehaviour
{
    public UILabel _nameLabel;
    public UISprite EquipMaskSprite;

    public EQUIPMENT_ESSENCE Essence;
}
