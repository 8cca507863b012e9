/*
 * Fills one cell of the equipment-advance star list from an EquipStarCellInfo record. Init first
 * decides whether the cell is visible, then clears every label, both star rows and any effect
 * through SetCellUIEmpty. It then looks up a REFINE_ADDON_CONFIG by the record's refineId. An
 * unlocked record gets its base and added values, its attribute name and its lit stars. A locked
 * record gets its locked name, its background stars and an unlock-stage text. The star count
 * stored by Init is what FireStarEffect later uses to place an effect on the last lit star, and
 * FreeEffect removes that effect.
 */
using System;
using UnityEngine;
using UE = UnityEngine;

public class DlgEquipAdvanceStarCell:DlgGridCell
{
    public UILabel AttrNum;
    public UILabel AttrAddNum;
    public UILabel UnlockLevel;
    public UILabel AttrNameLocked;
    public UILabel AttrNameUnLocked;
    public UISprite[] StarsBg_Icons;
    public UISprite[] Stars_Icons;
    public DlgEquipAdvance.EquipStarCellInfo Data;
    /// <summary>
    /// Lit-star count from the last Init; FireStarEffect reads it. It stays 0 for locked cells and
    /// for cells without config, so no effect is placed for them.
    /// </summary>
    private int mStarNum=0;
	public string EffectPath = "Effect&UI&Prefabs&UI_DianJin_Jin_BaoGuang";
    REFINE_ADDON_CONFIG config=null;
    /// <summary>
    /// Star icon that last received the effect. FreeEffect destroys that icon's children, which is
    /// how the spawned effect is removed.
    /// </summary>
    GameObject EffectObj=null;

    public void Init(int index, DlgEquipAdvance.EquipStarCellInfo data)
    {
        this.Index = index;
        // A null record keeps the cell visible, and the later config lookup yields null, so the
        // cell ends up empty. A non-null record with isDisPlay false hides the cell and skips all
        // filling.
        if (data == null || data.isDisPlay == true)
        {
            if (gameObject.activeSelf == false)
            {
                gameObject.SetActive(true);
            }
        }
        else
        {
            if (gameObject.activeSelf == true)
            {
                gameObject.SetActive(false);
            }
            return;
        }

        this.Data = data;
        // Reset before anything else so a reused cell does not keep the previous record's star
        // count when this record turns out locked or unconfigured.
        this.mStarNum = 0;
        DATA_TYPE dt;
        // The config is null when the record is null or the data manager is unavailable. The cell
        // is then left in the cleared state that the next call produces.
        REFINE_ADDON_CONFIG config = (data == null || UEGlobal.GetDataMan() == null) ? null : UEGlobal.GetDataMan().GetData((uint)data.refineId, ID_SPACE.ID_SPACE_CONFIG, out dt) as REFINE_ADDON_CONFIG;
        // Clearing comes before filling so texts, stars and effects from the record previously
        // shown in this reused cell do not survive.
        SetCellUIEmpty();
        if (config == null) return;
        if (data.isActive)
        {
            if (AttrNum != null)
            {
                // A diff of 0 takes the integer path, where high times the ratio is converted with
                // FloatToInt. Master/resist properties are then shown as floats via
                // GetMasterOrResistFloat, and others as plain integers.
                if (config.diff == 0)
                {
                    int intv = (int)BelraVex.UEMathUtil.FloatToInt(config.high * data.baseRatio);

                    if (UEGlobal.IsMasterOrResist((int)config.prop_type))
                    {

                        AttrNum.text = string.Format(UEGlobal.GetString("EQUIPADVANCE_BASE_FLOATVALLUE"), UEGlobal.GetMasterOrResistFloat(intv).ToString("0.##"));
                    }
                    else
                    {
                        AttrNum.text = string.Format(UEGlobal.GetString("EQUIPADVANCE_BASE_INTVALLUE"), intv.ToString());
                    }

                }
                else
                {
                    // Any non-zero diff is shown as a scaled float. For example, high 0.05 with
                    // baseRatio 2 gives 0.1, which is multiplied by 100 and formatted "0.##" as
                    // "10".
                    float floatv = (float)(config.high * data.baseRatio);

                    AttrNum.text = string.Format(UEGlobal.GetString("EQUIPADVANCE_BASE_FLOATVALLUE"), (floatv * 100).ToString("0.##"));

                }
            }

            if (AttrAddNum != null)
            {
                if (config.diff == 0)
                {
                    int intv = (int)BelraVex.UEMathUtil.FloatToInt(config.high * data.addRatio);
                    if (UEGlobal.IsMasterOrResist((int)config.prop_type))
                    {
                     
                        AttrAddNum.text = string.Format(UEGlobal.GetString("EQUIPADVANCE_ADD_FLOATVALUE"), UEGlobal.GetMasterOrResistFloat(intv).ToString("0.##"));
                    }
                    else
                    {
                        AttrAddNum.text = string.Format(UEGlobal.GetString("EQUIPADVANCE_ADD_INTVALUE"), intv.ToString());
                    }
                }
                else
                {
                    // Same scaling as the base value but driven by addRatio. For example, high
                    // 0.05 with addRatio 0.5 gives 0.025, which is shown as "2.5".
                    float floatv = (float)(config.high * data.addRatio);
                    AttrAddNum.text = string.Format(UEGlobal.GetString("EQUIPADVANCE_ADD_FLOATVALUE"), (floatv * 100).ToString("0.##"));
                }
            }

            if (AttrNameLocked != null && AttrNameLocked.gameObject.activeSelf)
            {
                AttrNameLocked.gameObject.SetActive(false);
            }
            if (AttrNameUnLocked != null)
            {
                if (!AttrNameUnLocked.gameObject.activeSelf)
                {
                    AttrNameUnLocked.gameObject.SetActive(true);
                }
                AttrNameUnLocked.text = UEGlobal.GetString("ADDON_TYPE_" + config.prop_type);
            }
            // Lit stars follow the current star and background stars follow the cap. For example,
            // star 2 with starLimit 4 on five icons lights icons 0–1 and shows backgrounds 0–3.
            SetStarLevel(data.star);
            SetStarBgLevel(data.starLimit);
            mStarNum = data.star;

            if (UnlockLevel != null)
            {

                UnlockLevel.text = string.Empty;

            }
        }
        else
        {
            if (AttrNameLocked != null)
            {
                if (!AttrNameLocked.gameObject.activeSelf)
                {
                    AttrNameLocked.gameObject.SetActive(true);
                }
                AttrNameLocked.text = UEGlobal.GetString("ADDON_TYPE_" + config.prop_type);
            }
            // Locked cells only show the background cap. The lit stars stay hidden from
            // SetCellUIEmpty.
            SetStarBgLevel(data.starLimit);
            if (AttrNameUnLocked != null && AttrNameUnLocked.gameObject.activeSelf)
            {
                AttrNameUnLocked.gameObject.SetActive(false);
            }
            if (UnlockLevel != null)
            {

                UnlockLevel.text = string.Format(UEGlobal.GetString("EQUIPADVANCE_OPENSTAGE"), data.openLevel);

            }
        }
    }

    private void SetCellUIEmpty()
    {
        if (AttrNum != null)
        {
            AttrNum.text = string.Empty;
        }
        if (AttrAddNum != null)
        {
            AttrAddNum.text = string.Empty;
        }
        if (UnlockLevel != null)
        {
            UnlockLevel.text = string.Empty;
        }
        if (AttrNameLocked != null)
        {
            AttrNameLocked.text = string.Empty;
        }
        if (AttrNameUnLocked != null)
        {
            AttrNameUnLocked.text = string.Empty;
        }
        SetStarEmpty();

        FreeEffect();
    }

    private void SetStarEmpty()
    {
        // Negative levels are clamped to 0 inside both setters, so -1 hides every icon in each
        // row.
        SetStarLevel(-1);
        SetStarBgLevel(-1);
    }

    private void SetStarFull()
    {
        if (Stars_Icons != null)
        {
            SetStarLevel(Stars_Icons.Length);
        }
        if (StarsBg_Icons != null)
        {
            SetStarBgLevel(StarsBg_Icons.Length);
        }
    }

    /// <summary>
    /// The level is clamped to 0..Stars_Icons.Length. Icons below it are shown and the rest hidden.
    /// For example, with five icons, level 7 shows all five and level 3 shows icons 0–2 and hides
    /// icons 3–4. Null entries are skipped.
    /// </summary>
    private void SetStarLevel(int level)
    {
        if (Stars_Icons != null)
        {
            if (level <= 0)
            {
                level = 0;
            }
            if (level >= Stars_Icons.Length)
            {
                level = Stars_Icons.Length;
            }

            for (int i = 0; i < level; i++)
            {
                if (i < Stars_Icons.Length && Stars_Icons[i]!=null && Stars_Icons[i].gameObject.activeSelf == false)
                {
                    Stars_Icons[i].gameObject.SetActive(true);
                }
            }
            for (int i = level; i < Stars_Icons.Length; i++)
            {
                if (Stars_Icons[i] != null && Stars_Icons[i].gameObject.activeSelf == true)
                {
                    Stars_Icons[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Same clamp-and-toggle rule as SetStarLevel, applied to the background row.
    /// </summary>
    private void SetStarBgLevel(int level)
    {
        if (StarsBg_Icons != null)
        {
            if (level <= 0)
            {
                level = 0;
            }
            if (level >= StarsBg_Icons.Length)
            {
                level = StarsBg_Icons.Length;
            }

            for (int i = 0; i < level; i++)
            {
                if (i < StarsBg_Icons.Length && StarsBg_Icons[i] != null && StarsBg_Icons[i].gameObject.activeSelf == false)
                {
                   
                    StarsBg_Icons[i].gameObject.SetActive(true);
                }
            }

            for (int i = level; i < StarsBg_Icons.Length; i++)
            {
                if (StarsBg_Icons[i] != null && StarsBg_Icons[i].gameObject.activeSelf == true)
                {
                  
                    StarsBg_Icons[i].gameObject.SetActive(false);
                }
            }
        }
    }
    public void FireStarEffect()
    {
        if (Stars_Icons != null)
        {
            // The effect goes under the last lit star. For example, mStarNum 3 targets
            // Stars_Icons[2], and a count of 0 or one above the row length places nothing.
            if (mStarNum > 0 && mStarNum <= Stars_Icons.Length)
            {

                UEGlobal.AddUIEffect(EffectPath, Stars_Icons[mStarNum - 1].transform);
                EffectObj = Stars_Icons[mStarNum - 1].gameObject;
            }
        }
    }
    public void FreeEffect()
    {
        // Destroys the children of the remembered star icon, which removes the effect added under
        // it. Init reaches this through SetCellUIEmpty on every refresh.
        UEMonoTools.DestroyAllChildren(EffectObj);
    }

}
