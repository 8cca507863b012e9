/*
 * Feeds sub-objects from server commands into the sub-object manager. The list, enter-world and
 * enter-slice commands all call SubObjEnter with a timestamp from Time.realtimeSinceStartup; only
 * enter-world passes true for the flag. Take-effect looks up one existing sub-object by id and
 * lets it apply the command.
 */
using UnityEngine;

public class UEGSCmdSubObj
{
    public static int On_GSCmd_SUBOBJ_INFO_LIST(UEGSCmd gsCmd)
    {
        UEGSS2CSubObjInfoList cmd = gsCmd as UEGSS2CSubObjInfoList;

        UESubObjMan man = UEGlobal.GetSubObjMan();
        // One timestamp is taken for the whole batch, so every entry in the list gets the same
        // time.
        float curTime = Time.realtimeSinceStartup;
        if (man != null)
        {
            // The loop bound is cmd.count and not the array length, so count must not exceed
            // infoList's length.
            for (uint i = 0; i < cmd.count; i++)
            {
                man.SubObjEnter(cmd.infoList[i], false, curTime);
            }
        }
        
        return 0;
    }

    public static int On_GSCmd_SUBOBJ_ENTER_WORLD(UEGSCmd gsCmd)
    {
        UEGSS2CSubObjEnterWorld cmd = gsCmd as UEGSS2CSubObjEnterWorld;

        UESubObjMan man = UEGlobal.GetSubObjMan();

        if (man != null)
        {
            man.SubObjEnter(cmd.info, true, Time.realtimeSinceStartup);
        }

        return 0;
    }

    public static int On_GSCmd_SUBOBJ_ENTER_SLICE(UEGSCmd gsCmd)
    {
        UEGSS2CSubObjEnterSlice cmd = gsCmd as UEGSS2CSubObjEnterSlice;

        UESubObjMan man = UEGlobal.GetSubObjMan();

        if (man != null)
        {
            man.SubObjEnter(cmd.info, false, Time.realtimeSinceStartup);
        }

        return 0;
    }

    public static int On_GSCmd_SUBOBJ_TAKE_EFFECT(UEGSCmd gsCmd)
    {
        UEGSS2CSubObjTakeEffect cmd = gsCmd as UEGSS2CSubObjTakeEffect;

        // An id with no matching sub-object is ignored, and the handler still returns 0.
        UESubObj obj = UEGlobal.GetSubObj(cmd.idSubObj);

        if (null != obj)
        {
            obj.TakeEffect(cmd);
        }
        return 0;
    }

    public static void RegistGSCmdMatter(UEGSCmdHandler handler)
    {
        // A null handler registers nothing.
        if (null == handler)
            return;

        handler.RegisterCmdHandler((int)UENetDef.GS_CMD.SUBOBJ_INFO_LIST, On_GSCmd_SUBOBJ_INFO_LIST);
        handler.RegisterCmdHandler((int)UENetDef.GS_CMD.SUBOBJ_ENTER_WORLD, On_GSCmd_SUBOBJ_ENTER_WORLD);
        handler.RegisterCmdHandler((int)UENetDef.GS_CMD.SUBOBJ_ENTER_SLICE, On_GSCmd_SUBOBJ_ENTER_SLICE);
        handler.RegisterCmdHandler((int)UENetDef.GS_CMD.SUBOBJ_TAKE_EFFECT, On_GSCmd_SUBOBJ_TAKE_EFFECT);
    }
}
