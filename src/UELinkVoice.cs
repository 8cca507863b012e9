/*
 * Carries a voice message's file path and duration in the extra field; its click action is empty.
 */
using System;
using System.Collections.Generic;
public class UELinkVoice : UEEditItemBase
{
    public string filePath;
    public uint duration;

    public UELinkVoice()
        : base(UEEditItemType.Voice)
    {
    }

    public override string Serialize()
    {
        return base.Serialize() + string.Format("<{0}|{1}>", this.filePath, this.duration);
    }

    public override void DoLink()
    {
    }

    public override void UnserializeContent(string content)
    {
        base.UnserializeContent(content);
        List<string> list = UEEditItemBase.SplitContent(content);
        if (list.Count >= 4)
        {
            string[] array = list[3].Split(new char[]
            {
                '|'
            });
            // Needs exactly two values; the path is taken as is, and duration changes only when
            // the second value parses as an unsigned number.
            if (array != null && array.Length == 2)
            {
                this.filePath = array[0];
                uint value = 0u;
                if (uint.TryParse(array[1], out value))
                {
                    this.duration = value;
                }
            }
        }
    }
}
