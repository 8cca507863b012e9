using UnityEngine;

/// <summary>
/// Holds scene references for the timed-button dialog; _offset is a compile-time constant shared by
/// all instances.
/// </summary>
public class DlgQTE : DlgPanel
{
    public GameObject _qteBtnParent;
    public GameObject _qteBtnObj;
    public GameObject _qteResult;

    public DlgQTEDamageCell _qteDamageCell;
    public Transform _qteDamageShowOffset;
    public UILabel _totalDamageText;

    public int _btnStartTweenGroup;
    public const float _offset = 300.0f;
}
