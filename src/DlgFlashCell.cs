/*
 * Lock icon, in-use marker and three name labels that DlgFlash toggles per level.
 */
using UnityEngine;

public class DlgFlashCell : DlgGridCell
{
    public GameObject _locked;

    public GameObject _beingUsed;
    public UILabel _usingFont;
    public UILabel _lockedFont;
    public UILabel _unLockFont;
}
