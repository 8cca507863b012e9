/*
 * Holds one VIP row: a name and gift ID followed by a fixed set of privilege records.
 */
using UnityEngine;

public class UIDataVip : UIDataBase
{
    public string name;//vip类型
    public int gift_id;

    /// <summary>
    /// The array length, 15, also sets how many privilege records ReadData consumes.
    /// </summary>
    public PRIVILEGE_STRUCT[] privilegeInfos = new PRIVILEGE_STRUCT[15];

    public UIDataVip() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();
        name = ReadString();
        gift_id = ReadInt();
        // Each slot gets a fresh struct and then six values: level, name, desc, icon, link ID and
        // privilege_isrecommand. Because the array element is assigned through its index, these
        // writes land in the stored struct, not in a copy.
        for (int index = 0; index < privilegeInfos.Length; index++)
        {
            privilegeInfos[index] = new PRIVILEGE_STRUCT();
            privilegeInfos[index].privilege_level = ReadInt();
            privilegeInfos[index].privilege_name = ReadStringByID();
            privilegeInfos[index].privilege_desc = ReadStringByID();
            privilegeInfos[index].privilege_ico = ReadString();
            privilegeInfos[index].privilege_linkid = ReadInt();
            privilegeInfos[index].privilege_isrecommand = ReadInt();
        }
        return true;
    }

    public struct PRIVILEGE_STRUCT
    {
        public int privilege_level;
        public string privilege_name;
        public string privilege_desc;
        public string privilege_ico;
        public int privilege_linkid;
        public int privilege_isrecommand;
    }

}
