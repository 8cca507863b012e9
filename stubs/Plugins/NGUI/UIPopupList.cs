// Replaces NGUI's UIPopupList: a choice among text items; onChange runs when the value changes.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : UIWidgetContainer
{
    public static UIPopupList current;

    public UIAtlas atlas;
    public UIFont bitmapFont;
    public Object trueTypeFont;
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] private string mSelectedItem;

    public Object ambigiousFont
    {
        get { return bitmapFont != null ? (Object)bitmapFont : trueTypeFont; }
        set
        {
            bitmapFont = value as UIFont;
            trueTypeFont = bitmapFont != null ? null : value;
        }
    }

    public string value
    {
        get { return mSelectedItem; }
        // No list opens on click in this stub, unlike NGUI, so the choice changes only through
        // this setter.
        set
        {
            if (mSelectedItem != value)
            {
                mSelectedItem = value;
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
        }
    }

    public void AddItem(string text)
    {
        items.Add(text);
    }

    public void Clear()
    {
        items.Clear();
    }
}
