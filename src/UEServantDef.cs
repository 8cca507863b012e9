using System;
using System.Collections.Generic;
using UnityEngine;

public class UEServantDef
{
    public enum ExpStoneType
    {
        Stone1,
        StoneTypeCount,
    }

    public enum SERVANT_OP_TYPE
    {
        INLAY,
        UNLAY,
        UPGRADE,
    }

    // The summon list's five sort tabs are the sorts 1 to 5 (DlgServantSummon: tab i is sort
    // i + 1), in the order of UEHostServant.SortItemList; 0 is no sort chosen; the default order
    // (the collection's) comes after them.
    public enum SORT_TYPE
    {
        SORT_NULL = 0,
        SORT_BY_STAR = 1,
        SORT_BY_FIGHTPOWER = 2,
        SORT_BY_ATTACK = 3,
        SORT_BY_DEFENCE = 4,
        SORT_BY_HP = 5,
        SORT_BY_DEFAULT = 6,
    }

    public enum ServantAssistParamType
    {
    }

    public enum ServantEquipMask
    {
        INVALID,
    }
}
