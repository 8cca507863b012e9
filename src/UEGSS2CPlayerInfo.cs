/*
 * Defines the shared player record INFO and a command that carries exactly one of them. INFO reads
 * and writes itself on a stream supplied by the caller, so commands 2, 7, 12 and 252 embed it
 * inline after their own preceding fields with no length prefix. Its InfoState part has no
 * serializer of its own; INFO writes those four fields inline between faction and profession.
 */
using GNET.Common;
using UnityEngine;

/// <summary>
/// Server-to-client game command 0: one nearby player. Its INFO record is the player record every
/// player command carries (info list, enter world, enter slice, observe).
/// </summary>
public class UEGSS2CPlayerInfo : UEGSCmd
{
    public INFO info;

    public UEGSS2CPlayerInfo() : base(0) { }

    public class InfoState
    {
        public int show_title;
        public uint horcruxId;
        // 1: this player carries idBuddy, 2: idBuddy carries this player; 0: no bind.
        public byte bindType;
        public long idBuddy;
    }

    public class INFO
    {
        public long cid;
        public uint faction;
        /// <summary>
        /// Initialized at declaration so that Marshal works on a freshly built INFO. UnMarshal
        /// still replaces it with a new instance.
        /// </summary>
        public InfoState infoState = new InfoState();
        public int profession;
        public uint skinId;
        public int power;
        public int level;
        public int title_big_level;
        public int title_small_level;
        // where the player stands
        public Vector3 pos;

        public void UnMarshal(OctetsStreamLE os)
        {
            cid = os.unmarshal_long();
            faction = os.unmarshal_uint();
            infoState = new InfoState();
            infoState.show_title = os.unmarshal_int();
            infoState.horcruxId = os.unmarshal_uint();
            infoState.bindType = os.unmarshal_byte();
            infoState.idBuddy = os.unmarshal_long();
            profession = os.unmarshal_int();
            skinId = os.unmarshal_uint();
            power = os.unmarshal_int();
            level = os.unmarshal_int();
            title_big_level = os.unmarshal_int();
            title_small_level = os.unmarshal_int();
            // C# evaluates constructor arguments left to right, so the three reads fill x, y and z
            // in the order Marshal wrote them.
            pos = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(cid);
            os.marshal(faction);
            os.marshal(infoState.show_title);
            os.marshal(infoState.horcruxId);
            os.marshal(infoState.bindType);
            os.marshal(infoState.idBuddy);
            os.marshal(profession);
            os.marshal(skinId);
            os.marshal(power);
            os.marshal(level);
            os.marshal(title_big_level);
            os.marshal(title_small_level);
            os.marshal(pos.x);
            os.marshal(pos.y);
            os.marshal(pos.z);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        info.Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        info = new INFO();
        info.UnMarshal(os);
    }
}
