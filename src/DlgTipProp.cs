using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The tip of the host's property gains (UETipTweenMan's property tween): one line a property,
/// its name and the gain, as UEGSCmdHost lists them.
/// </summary>
public class DlgTipProp : DlgPanel
{
    public class PlayerPropInc
    {
        public bool isPercent;
        public bool isSpeed;
        public string name;
        public float num;
    }

    public UILabel _propText;

    public void Init(List<DlgTipProp.PlayerPropInc> propInc)
    {
        StringBuilder sb = new StringBuilder();
        if (propInc != null)
        {
            for (int i = 0; i < propInc.Count; i++)
            {
                if (sb.Length > 0)
                {
                    sb.Append('\n');
                }
                sb.Append(propInc[i].name).Append(" +").Append(FormatInc(propInc[i]));
            }
        }
        if (_propText != null)
        {
            _propText.text = sb.ToString();
        }
        UEUITools.PlayTween(this, -1, true, null, true);
    }

    /// <summary>
    /// Percentages (rates kept as fractions) in hundredths with a '%', speeds with one decimal,
    /// other gains as whole numbers.
    /// </summary>
    public static string FormatInc(PlayerPropInc inc)
    {
        if (inc.isPercent)
        {
            return (inc.num * 100f).ToString("0.##") + "%";
        }
        if (inc.isSpeed)
        {
            return inc.num.ToString("0.#");
        }
        return Mathf.RoundToInt(inc.num).ToString();
    }
}
