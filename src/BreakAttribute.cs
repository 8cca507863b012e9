/*
 * Models one mount breakthrough bonus: it opens once Stage reaches OpenStage, and then the powers
 * of its Addons add up to its fight power, while the single Addon supplies the type and value
 * text.
 */
using System.Collections.Generic;

/// <summary>
/// 坐骑突破属性
/// </summary>
public class BreakAttribute {
    public int Stage;
    public int OpenStage;
    public List<AddonProp> Addons;

    //测试
    public AddonProp Addon;
    
    public string GetStageDesc() {
        return string.Format(UEGlobal.GetString("BREAK_ATTRIBUTE_STAGE"),OpenStage);
    }

    public string GetPropTypeDesc() {
        if (Addon != null) {
            return Addon.GetPropTypeDesc();
        }
        return null;
    }

    public string GetValueToString() {
        // Puts a plus sign in front of the value; both text getters return null when Addon is
        // unset.
        if (Addon != null) {
            return "+" + Addon.GetValueToString();
        }
        return null;
    }

    public int GetFightPower() {
        if (Addons != null && IsOpen()) {
            int fightPower = 0;
            for (int i = 0; i < Addons.Count; i++) {
                fightPower += Addons[i].GetPower();
            }
            return fightPower;
        }
        return 0;
    }

    public bool IsOpen() {
        // The check is inclusive: Stage 3 with OpenStage 3 counts as open.
        return Stage >= OpenStage;
    }
}
