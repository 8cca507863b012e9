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

    public enum SORT_TYPE
    {
        SORT_BY_ATTACK,
        SORT_BY_DEFAULT,
        SORT_BY_DEFENCE,
        SORT_BY_FIGHTPOWER,
        SORT_BY_HP,
        SORT_BY_STAR,
        SORT_NULL,
    }

    public enum ServantAssistParamType
    {
    }

    public enum ServantEquipMask
    {
        INVALID,
    }
}
