using UnityEngine;

/// <summary>What a cell changes when it is selected: a target object shown only while selected.</summary>
[System.Serializable]
public class SelectChange
{
    public enum SelectType
    {
        ActiveObj = 0,
    }

    public SelectType _selectType = SelectType.ActiveObj;
    public GameObject _target;

    public void Select(bool isSelected)
    {
        if (_selectType == SelectType.ActiveObj && _target != null)
        {
            _target.SetActive(isSelected);
        }
    }
}
