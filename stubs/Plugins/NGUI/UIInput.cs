// Replaces NGUI's UIInput: an editable text shown on its label; value changes run onChange, Submit runs onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;
    public static UIInput selection;

    public UILabel label;
    public int characterLimit = 0;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected string mValue;
    [SerializeField] protected string mDefaultText = "";

    private bool mDoInit = true;

    /// <summary>
    /// The typed text, cut to characterLimit; the label shows it (or the default text when empty).
    /// </summary>
    public string value
    {
        get
        {
            Init();
            return mValue ?? "";
        }
        // NGUI's input also changes its value as keys are typed while it is selected. This stub
        // reads no keyboard, so only this setter changes the value.
        set
        {
            Init();
            value = Validate(value ?? "");
            if (mValue != value)
            {
                mValue = value;
                UpdateLabel();
                ExecuteOnChange();
            }
        }
    }

    public bool isSelected
    {
        get { return selection == this; }
        set
        {
            if (!value)
            {
                if (isSelected)
                {
                    UICamera.selectedObject = null;
                }
            }
            else
            {
                UICamera.selectedObject = gameObject;
            }
        }
    }

    /// <summary>
    /// Runs the submit delegates with this input as the current one.
    /// </summary>
    public void Submit()
    {
        if (NGUITools.GetActive(this))
        {
            Init();
            if (current == null)
            {
                current = this;
                try
                {
                    EventDelegate.Execute(onSubmit);
                }
                finally
                {
                    current = null;
                }
            }
        }
    }

    /// <summary>
    /// This only cuts the text to characterLimit. NGUI's Validate also filters each character
    /// through the input's validation setting and onValidate, which this stub does not do.
    /// </summary>
    protected string Validate(string val)
    {
        if (characterLimit > 0 && val.Length > characterLimit)
        {
            return val.Substring(0, characterLimit);
        }
        return val;
    }

    protected void Init()
    {
        if (mDoInit && label != null)
        {
            mDoInit = false;
            mDefaultText = label.text;
            UpdateLabel();
        }
    }

    protected void ExecuteOnChange()
    {
        if (current == null && EventDelegate.IsValid(onChange))
        {
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = null;
            }
        }
    }

    public void UpdateLabel()
    {
        if (label != null)
        {
            label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
        }
    }

    protected virtual void OnSelect(bool isSelected)
    {
        if (isSelected)
        {
            selection = this;
        }
        else if (selection == this)
        {
            selection = null;
        }
    }

    protected virtual void Start()
    {
        Init();
    }
}
