/*
 * Carries a list of titles, each with a timeout and a viewed flag, plus the current title id. Each
 * TitleInfo reads and writes its own three fields, and the command puts an int count before them
 * and cur_title_id after.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 133.
/// </summary>
public class UEGSS2CTitleList : UEGSCmd
{
    public TitleInfo[] titles;
    public int cur_title_id;

    public UEGSS2CTitleList() : base(133) { }

    public class TitleInfo
    {
        public int title;
        public int timeout;
        public bool viewed;

        public void UnMarshal(OctetsStreamLE os)
        {
            title = os.unmarshal_int();
            timeout = os.unmarshal_int();
            viewed = os.unmarshal_boolean();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(title);
            os.marshal(timeout);
            os.marshal(viewed);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // The count comes from titles.Length, so titles and every entry in it must be non-null
        // when marshalling.
        os.marshal(titles.Length);
        for (int i = 0; i < titles.Length; i++)
            titles[i].Marshal(os);
        os.marshal(cur_title_id);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        // The array is sized from the int count, and each entry is built and read in turn before
        // cur_title_id.
        titles = new TitleInfo[os.unmarshal_int()];
        for (int i = 0; i < titles.Length; i++)
        {
            titles[i] = new TitleInfo();
            titles[i].UnMarshal(os);
        }
        cur_title_id = os.unmarshal_int();
    }
}
