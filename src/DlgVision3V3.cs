using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The blood arena page: its sections (the blood arena config's section count).
/// </summary>
public class DlgVision3V3 : DlgPanel
{
    public UILabel _sectionLabel;

    public void UpdateSectoinInformation()
    {
        BLOOD_ARENA_CONFIG config = UEBloodArenaMan.GetBloodArenaConfig();
        if (_sectionLabel != null && config != null)
        {
            _sectionLabel.text = config.section_num.ToString();
        }
    }
}
