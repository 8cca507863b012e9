/*
 * Keeps a chat input box in step with the link items embedded in its text. AddItem registers an
 * item under its type and appends the item's display name to the box, and the user may then edit
 * the text freely. GetItemCount drops any registered item whose name no longer appears in the
 * text. GetLinkText builds the outgoing message by filtering the text and replacing each
 * registered name with that item's link markup. Clear resets both the text and the registry, so
 * the two stay consistent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UEEditInput
{
    /// <summary>
    /// Registered link items grouped by type; a type gets its list on its first AddItem.
    /// </summary>
    protected Dictionary<UEEditItemType, List<UEEditItemBase>> mItemSet;
    protected UIInput mInput;

    public UEEditInput(UIInput input)
    {
        this.mInput = input;
        this.mItemSet = new Dictionary<UEEditItemType, List<UEEditItemBase>>();
    }

    public void SetInput(UIInput input)
    {
        this.mInput = input;
    }

    /// <summary>
    /// Prunes as it counts: an item whose Name is no longer a substring of the current text is
    /// removed from its list for good, so the count reflects only links still in the text. Removals
    /// are collected first and applied afterwards, so the list is not changed while it is being
    /// indexed.
    /// </summary>
    public int GetItemCount(UEEditItemType type)
    {
        List<UEEditItemBase> list;
        if (!this.mItemSet.TryGetValue(type, out list))
        {
            return 0;
        }
        if (list != null)
        {
            if (list.Count > 0)
            {
                List<UEEditItemBase> removed = new List<UEEditItemBase>();
                for (int i = 0; i < list.Count; i++)
                {
                    if (!this.mInput.value.Contains(list[i].Name))
                    {
                        removed.Add(list[i]);
                    }
                }
                if (removed.Count > 0)
                {
                    for (int j = 0; j < removed.Count; j++)
                    {
                        list.Remove(removed[j]);
                    }
                }
            }
            return list.Count;
        }
        return 0;
    }

    public int GetAllLinkItemCount()
    {
        // Only these three link types make up the total; every other type is left out.
        return this.GetItemCount(UEEditItemType.IvtrItem) + this.GetItemCount(UEEditItemType.InputCoord) + this.GetItemCount(UEEditItemType.HomeInputCoord);
    }

    public void AddItem(UEEditItemBase item)
    {
        List<UEEditItemBase> list;
        if (!this.mItemSet.TryGetValue(item.EditType, out list))
        {
            list = new List<UEEditItemBase>();
            this.mItemSet.Add(item.EditType, list);
        }
        // An item already in its list is not added twice, but its name is still appended to the
        // text on every call.
        if (!list.Contains(item))
        {
            list.Add(item);
        }
        this.AppendItemText(item.Name);
    }

    private void AppendItemText(string strText)
    {
        if (this.mInput != null)
        {
            this.mInput.value += strText;
        }
    }

    public string GetLinkText(ref string text)
    {
        string linkText = this.GetText();
        if (text != null)
        {
            // The caller receives a plain copy of the filtered text, without link markup, but only
            // when it passes a non-null string.
            text = string.Empty + linkText;
        }
        if (this.mItemSet != null)
        {
            List<UEEditItemType> types = new List<UEEditItemType>(this.mItemSet.Keys);
            for (int i = 0; i < types.Count; i++)
            {
                List<UEEditItemBase> items;
                if (this.mItemSet.TryGetValue(types[i], out items) && items != null && items.Count > 0)
                {
                    for (int j = 0; j < items.Count; j++)
                    {
                        if (items[j] != null)
                        {
                            // Every occurrence of an item's display name is replaced by its
                            // GetText form, so a name "[Sword]" becomes
                            // "[url=...][u][Sword][/u][/url]"; items are processed type by type,
                            // in the dictionary's key order.
                            linkText = linkText.Replace(items[j].Name, items[j].GetText());
                        }
                    }
                }
            }
        }
        return linkText;
    }

    public string GetText()
    {
        if (this.mInput == null)
        {
            return string.Empty;
        }
        string input = UEUITools.StripSymbols(this.mInput.value);
        return UEGlobal.FilterBadWords(input);
    }

    public void SetText(string strText)
    {
        if (this.mInput != null)
        {
            this.mInput.value = strText;
        }
    }

    public void SetFocus(bool isFocus)
    {
        if (this.mInput != null)
        {
            this.mInput.isSelected = isFocus;
        }
    }

    public bool IsEmpty()
    {
        // Text that is only whitespace counts as empty, as does a missing input.
        return this.mInput == null || (string.IsNullOrEmpty(this.mInput.value) || string.IsNullOrEmpty(this.mInput.value.Trim()));
    }

    public void Clear()
    {
        if (this.mInput != null)
        {
            this.mInput.value = string.Empty;
        }
        if (this.mItemSet != null)
        {
            this.mItemSet.Clear();
        }
    }
}
