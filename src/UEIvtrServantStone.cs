/*
 * Servant stone item. The constructor looks up its essence through the data manager and, when
 * found, fills the common data and name. GetLevelPathId exposes the essence's level icon.
 */
using UnityEngine;
using System.Security.Cryptography;
using UEngineTask;

public class UEIvtrServantStone : UEIvtrItem
{
    public UEIvtrServantStone(uint tid, uint expire):
        base(tid, expire)
    {
        ClassID = IVTR_ITEMCLASS.ICID_SERVANTSTONE;

        // The data manager is fetched only while a game object exists; without it the item keeps
        // default data.
        DataMan dataMan = UEGlobal.GetGame() != null ? UEGlobal.GetDataMan() : null;
        if (dataMan == null)
		{
            return;
		}

        DATA_TYPE cardType;
        // The as cast gives null when the tid maps to another essence type, which also leaves the
        // defaults.
        DBEssence = dataMan.GetData(tid, ID_SPACE.ID_SPACE_ESSENCE, out cardType) as SERVANT_STONE_ESSENCE;
        if (null == DBEssence)
        {
            return;
        }

        InitItemCommonData(DBEssence.item_prop);
        Name = DBEssence.name;
    }

    public SERVANT_STONE_ESSENCE DBEssence { get; set; }

    public override uint GetLevelPathId()
    {
        // Without a loaded essence this falls back to 0, like the base class.
        if (DBEssence != null)
        {
            return DBEssence.level_icon;
        }

        return 0;
    }
}
