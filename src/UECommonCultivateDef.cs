/*
 * Constants for cultivate operations and storage types; storage type values serve as table indexes
 * and dictionary keys, and COUNT bounds loops.
 */
using UnityEngine;

public class UECommonCultivateDef
{
    public enum OpType
    {
        INVALID=0,
        UNLOCK=1,
        UPGRADE=2,
        BREAK=3,
    }

    public enum CultivateStorageType
    {
        INVALID = -1,
        SKIN = 0,
        FLASH = 1,
        HORCRUX = 2,
        MOUNT=3,
        WING=4,
        TITLE=5,
        MOUNT1=6,
        MOUNT2=7,
        WING1=8,
        WING2=9,
        HORCRUX1 = 10,
        COUNT
    }
}
