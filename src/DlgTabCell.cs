using UnityEngine;

/// <summary>
/// A tab of a DlgTabView: a cell with a name label.
/// </summary>
public class DlgTabCell : DlgGridCell
{
    public UILabel _name;

    public void Init(string name)
    {
        if (_name == null)
        {
            _name = UEMonoTools.GetComponentInChildren<UILabel>(gameObject, true, true);
        }
        if (_name == null)
        {
            // A tab laid out without a label shows its name in one of its own.
            _name = UEMonoTools.GetOrAddComponent<UILabel>(gameObject);
        }
        if (_name != null)
        {
            _name.text = name;
        }
    }

    public string GetName()
    {
        return _name != null ? _name.text : null;
    }
}
