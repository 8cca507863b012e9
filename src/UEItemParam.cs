/*
 * Plain data holder: public fields only, no methods, so every field keeps its default until a
 * caller sets it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UEItemParam
{
    public GROWTHY_ITEM_ICAT CAT;
    public string ILV;
    public string ILV_S;
    public int ITEM_C;
    public string ITEM_ID;
    public string ITEM_NM;
    public GROWTHY_ITEM_RSLT RSLT;
    public GROWTHY_ITEM_RSN RSN;
    public GROWTHY_ITEM_TAG TAG;
}
