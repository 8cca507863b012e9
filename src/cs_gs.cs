/*
 * Defines the client-to-server commands as UEGSCmd subclasses, each handing its own constant to
 * the base constructor; every class in this file passes a different constant. A class that
 * overrides Marshal first takes the stream returned by base.Marshal(), then appends its payload
 * fields one after another and returns that same stream. Each field's static C# type picks the
 * os.marshal overload, so the written sequence depends on both the field order inside Marshal and
 * the declared types. A few classes (for example those built with 160, 196, 214, 216 and 220) have
 * no override and so send only what UEGSCmd writes.
 */
using System;
using System.Collections.Generic;
using GNET;
public class UEGSC2SGetCampInfo : UEGSCmd
{
	public UEGSC2SGetCampInfo() : base(146){}
	/// <summary>
	/// Appends nothing after base.Marshal(), so the bytes are exactly what UEGSCmd produces for
	/// constant 146; every other class here whose Marshal only returns the base stream behaves the
	/// same way apart from its constant.
	/// </summary>
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		return os;
	}
}
public class UEGSC2SGetCampWarProgress : UEGSCmd
{
	public UEGSC2SGetCampWarProgress() : base(147){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		return os;
	}
}
public class UEGSC2SBindRideInvite : UEGSCmd
{
	/// <summary>
	/// Declared as long, so it is written with the long overload of os.marshal; changing its type
	/// would change what the stream receives.
	/// </summary>
	public long who;
	public UEGSC2SBindRideInvite() : base(148){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		// who is the only payload field here, and it sits directly after the base stream's
		// content.
		os.marshal(who);
		return os;
	}
}
public class UEGSC2SBindRideInviteReply : UEGSCmd
{
	public long who;
	/// <summary>
	/// Written after who; the invite reply and the apply reply share this long-then-int layout and
	/// differ only in the constant passed to the base.
	/// </summary>
	public int param;
	public UEGSC2SBindRideInviteReply() : base(149){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(who);
		os.marshal(param);
		return os;
	}
}
public class UEGSC2SBindRideApply : UEGSCmd
{
	public long who;
	/// <summary>
	/// The constants do not follow declaration order in this file: 150 belongs to
	/// UEGSC2SGetCampReward, declared further down, while this class uses 151.
	/// </summary>
	public UEGSC2SBindRideApply() : base(151){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(who);
		return os;
	}
}
public class UEGSC2SBindRideApplyReply : UEGSCmd
{
	public long who;
	public int param;
	public UEGSC2SBindRideApplyReply() : base(152){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(who);
		os.marshal(param);
		return os;
	}
}
public class UEGSC2SBindRideCancle : UEGSCmd
{
	public UEGSC2SBindRideCancle() : base(153){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		return os;
	}
}
public class UEGSC2SGetCampReward : UEGSCmd
{
	/// <summary>
	/// A System.Byte, so the byte overload is chosen; a value above 255 cannot be stored here in
	/// the first place.
	/// </summary>
	public System.Byte level;
	public UEGSC2SGetCampReward() : base(150){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(level);
		return os;
	}
}
public class UEGSC2SEnterHome : UEGSCmd
{
	public long owner_id;
	public UEGSC2SEnterHome() : base(154){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(owner_id);
		return os;
	}
}
public class UEGSC2SHomeAuction : UEGSCmd
{
	public int world_id;
	public int house_id;
	public int price;
	/// <summary>
	/// Payload order is world_id, house_id, price, all ints; the receiver sees them in exactly this
	/// sequence regardless of how the fields are declared.
	/// </summary>
	public UEGSC2SHomeAuction() : base(157){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(world_id);
		os.marshal(house_id);
		os.marshal(price);
		return os;
	}
}
public class UEGSC2SBloodArenaPlayerReady : UEGSCmd
{
	public UEGSC2SBloodArenaPlayerReady() : base(155){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		return os;
	}
}
public class UEGSC2SBloodArenaBuffBuy : UEGSCmd
{
	public int buffid;
	/// <summary>
	/// Unsigned, unlike buffid, so the uint overload is used for the second field while the int
	/// overload is used for the first.
	/// </summary>
	public uint buffcost;
	public UEGSC2SBloodArenaBuffBuy() : base(156){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(buffid);
		os.marshal(buffcost);
		return os;
	}
}
public class UEGSC2SBloodArenaWipeOut : UEGSCmd
{
	public UEGSC2SBloodArenaWipeOut() : base(165){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		return os;
	}
}
public class UEGSC2SHomeGetHouseInfo : UEGSCmd
{
	public int world_id;
	public int house_id;
	/// <summary>
	/// Same two-int payload (world_id then house_id) as UEGSC2SCancelHouseBid; only the constant,
	/// 167 here and 171 there, tells them apart.
	/// </summary>
	public UEGSC2SHomeGetHouseInfo() : base(167){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(world_id);
		os.marshal(house_id);
		return os;
	}
}
public class UEGSC2SCancelHouseBid : UEGSCmd
{
	public int world_id;
	public int house_id;
	public UEGSC2SCancelHouseBid() : base(171){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(world_id);
		os.marshal(house_id);
		return os;
	}
}
public class UEGSC2SHomeGetAllHouseInfo : UEGSCmd
{
	public UEGSC2SHomeGetAllHouseInfo() : base(168){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		return os;
	}
}
public class UEGSC2SMainTainMoneyChange : UEGSCmd
{
	/// <summary>
	/// A signed int, so a negative amount is passed through to the stream unchanged; nothing in
	/// Marshal checks its sign or range.
	/// </summary>
	public int money;
	public UEGSC2SMainTainMoneyChange() : base(178){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(money);
		return os;
	}
}
public class UEGSC2SRefineServant : UEGSCmd
{
	public uint servantId;
	/// <summary>
	/// Constant 92 lies far outside the 146–226 run used by most neighbouring classes; its place in
	/// the file says nothing about its value.
	/// </summary>
	public UEGSC2SRefineServant() : base(92){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(servantId);
		return os;
	}
}
public class UEGSC2SPayBuyBackActivity : UEGSCmd
{
	public uint tid;
	public UEGSC2SPayBuyBackActivity() : base(159){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(tid);
		return os;
	}
}
/// <summary>
/// No Marshal override, so serialization falls back to whatever UEGSCmd.Marshal writes, with no
/// payload beyond that.
/// </summary>
public class UEGSC2SClearBuyBackActivity : UEGSCmd
{
	public UEGSC2SClearBuyBackActivity() : base(160){}
}
public class UEGSC2SUpgradeEquip : UEGSCmd
{
	/// <summary>
	/// inventory_type (byte), equip_index (Int16) and equip_id (int) form a prefix written in this
	/// order; the casting and confirm-casting commands below reuse the same three fields before
	/// adding one bool.
	/// </summary>
	public System.Byte inventory_type;
	public System.Int16 equip_index;
	public int equip_id;
	public UEGSC2SUpgradeEquip() : base(158){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(inventory_type);
		os.marshal(equip_index);
		os.marshal(equip_id);
		return os;
	}
}
public class UEGSC2SCastingEquip : UEGSCmd
{
	public System.Byte inventory_type;
	public System.Int16 equip_index;
	public int equip_id;
	/// <summary>
	/// Written last, after the shared three-field prefix, using the bool overload.
	/// </summary>
	public bool substitute;
	public UEGSC2SCastingEquip() : base(161){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(inventory_type);
		os.marshal(equip_index);
		os.marshal(equip_id);
		os.marshal(substitute);
		return os;
	}
}
public class UEGSC2SConfirmCastingEquip : UEGSCmd
{
	public System.Byte inventory_type;
	public System.Int16 equip_index;
	public int equip_id;
	/// <summary>
	/// Takes the place that substitute holds in UEGSC2SCastingEquip: same position, same bool type,
	/// different constant (162 instead of 161).
	/// </summary>
	public bool isSave;
	public UEGSC2SConfirmCastingEquip() : base(162){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(inventory_type);
		os.marshal(equip_index);
		os.marshal(equip_id);
		os.marshal(isSave);
		return os;
	}
}
public class UEGSC2SBuyFurniture : UEGSCmd
{
	public int buyType;
	/// <summary>
	/// Written as the record count and also used as the loop bound in Marshal; it is not taken from
	/// info.Count, so the caller must keep size no larger than info.Count or indexing info throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public int size;
	/// <summary>
	/// Starts empty; entries past index size - 1 are never written, so a list of 5 with size 3
	/// sends only the first 3 records.
	/// </summary>
	public List<UEGSC2SBuyFurniture.BuyInfo> info = new List<UEGSC2SBuyFurniture.BuyInfo>();
	public UEGSC2SBuyFurniture() : base(163){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		// buyType comes first, then size, then the records, so a reader has the count before any
		// BuyInfo data.
		os.marshal(buyType);
		os.marshal(size);
		for (int _i=0;_i<size;++_i)
		{
			// A null entry is skipped and writes no bytes, while size has already been written
			// unchanged; with size 2 and info[1] null, only one record follows the count.
			if (info[_i] != null)
			{
				info[_i].Marshal(os);
			}
		}
		return os;
	}
	/// <summary>
	/// One furniture record. Marshal appends its six ints in the order dir, cellX, cellZ, statu,
	/// tid, previewId to the caller's stream and returns that same stream, so the records line up
	/// back to back.
	/// </summary>
	public class BuyInfo
	{
		public int dir;
		public int cellX;
		public int cellZ;
		public int statu;
		public int tid;
		/// <summary>
		/// Defaults to -1, so a record whose previewId is never set still writes -1 rather than 0.
		/// </summary>
		public int previewId = -1;
		public BuyInfo()
		{
		}
		public GNET.Common.OctetsStreamLE Marshal(GNET.Common.OctetsStreamLE os)
		{
			os.marshal(dir);
			os.marshal(cellX);
			os.marshal(cellZ);
			os.marshal(statu);
			os.marshal(tid);
			os.marshal(previewId);
			return os;
		}
	}//BuyInfo
}//UEGSC2SBuyFurniture
public class UEGSC2SPutFurniture : UEGSCmd
{
	/// <summary>
	/// The record count and the loop bound, as in UEGSC2SBuyFurniture: it must not exceed
	/// infos.Count, and a null entry is skipped while the count stays as given.
	/// </summary>
	public int size;
	public List<UEGSC2SPutFurniture.PutFurniture> infos = new List<UEGSC2SPutFurniture.PutFurniture>();
	public UEGSC2SPutFurniture() : base(164){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(size);
		for (int _i=0;_i<size;++_i)
		{
			if (infos[_i] != null)
			{
				infos[_i].Marshal(os);
			}
		}
		return os;
	}
	/// <summary>
	/// Like BuyInfo but with index in front of the placement ints and without previewId: six ints
	/// written as index, dir, cellX, cellZ, statu, tid.
	/// </summary>
	public class PutFurniture
	{
		public int index;
		public int dir;
		public int cellX;
		public int cellZ;
		public int statu;
		public int tid;
		public PutFurniture()
		{
		}
		public GNET.Common.OctetsStreamLE Marshal(GNET.Common.OctetsStreamLE os)
		{
			os.marshal(index);
			os.marshal(dir);
			os.marshal(cellX);
			os.marshal(cellZ);
			os.marshal(statu);
			os.marshal(tid);
			return os;
		}
	}//PutFurniture
}//UEGSC2SPutFurniture
public class UEGSC2SMergeEquip : UEGSCmd
{
	public System.Byte mode;
	public System.Int16 equip_index;
	public uint equip_id;
	public System.Int16 material_index;
	public uint material_id;
	public System.Byte slot;
	public System.Byte special_item_num;
	/// <summary>
	/// Constant 27, well below the run used by the other classes here. The payload is seven fields,
	/// each written with the overload of its own type: byte, Int16, uint, Int16, uint, byte, byte.
	/// </summary>
	public UEGSC2SMergeEquip() : base(27){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(mode);
		os.marshal(equip_index);
		os.marshal(equip_id);
		os.marshal(material_index);
		os.marshal(material_id);
		// slot and special_item_num are bytes, so each goes through the byte overload and not the
		// int one.
		os.marshal(slot);
		os.marshal(special_item_num);
		return os;
	}
}
public class UEGSC2SClearOpenServerActivity : UEGSCmd
{
	public UEGSC2SClearOpenServerActivity() : base(166){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		return os;
	}
}
public class UEGSC2SHomeBeginDecoration : UEGSCmd
{
	public UEGSC2SHomeBeginDecoration() : base(169){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		return os;
	}
}
public class UEGSC2SHomeEndDecoration : UEGSCmd
{
	public UEGSC2SHomeEndDecoration() : base(170){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		return os;
	}
}
public class UEGSC2SHomeInventoryQuery : UEGSCmd
{
	public UEGSC2SHomeInventoryQuery() : base(172){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		return os;
	}
}
public class UEGSC2SNormalHouseBuy : UEGSCmd
{
	public int house_type;
	public int world_id;
	public UEGSC2SNormalHouseBuy() : base(173){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		// house_type goes before world_id, the reverse of the house-auction and house-info
		// commands, which lead with world_id.
		os.marshal(house_type);
		os.marshal(world_id);
		return os;
	}
}
public class UEGSC2SHomeIndoorUpdate : UEGSCmd
{
	public int homeType;
	public UEGSC2SHomeIndoorUpdate() : base(185){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(homeType);
		return os;
	}
}
public class UEGSC2SHomeLandMarkActive : UEGSCmd
{
	public UEGSC2SHomeLandMarkActive() : base(186){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		return os;
	}
}
public class UEGSC2SHomeGetMaid : UEGSCmd
{
	public int tid;
	public UEGSC2SHomeGetMaid() : base(175){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(tid);
		return os;
	}
}
public class UEGSC2SHomeActiveMaid : UEGSCmd
{
	public int tid;
	public UEGSC2SHomeActiveMaid() : base(176){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(tid);
		return os;
	}
}
public class UEGSC2SHomeReleaseRequest : UEGSCmd
{
	public int requestType;
	public UEGSC2SHomeReleaseRequest() : base(174){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(requestType);
		return os;
	}
}
public class UEGSC2SHomeInteraction : UEGSCmd
{
	public int furniture_index;
	public int interaction_index;
	public long roleId;
	public UEGSC2SHomeInteraction() : base(177){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		// Two ints followed by a long (roleId), so the long overload is used only for the last
		// field.
		os.marshal(furniture_index);
		os.marshal(interaction_index);
		os.marshal(roleId);
		return os;
	}
}
public class UEGSC2SHomeInteractionEnd : UEGSCmd
{
	public UEGSC2SHomeInteractionEnd() : base(179){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		return os;
	}
}
public class UEGSC2SHomeKickOut : UEGSCmd
{
	public UEGSC2SHomeKickOut() : base(180){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		return os;
	}
}
public class UEGSC2SHorcruxUnlock : UEGSCmd
{
	public uint horcruxId;
	public UEGSC2SHorcruxUnlock() : base(181){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(horcruxId);
		return os;
	}
}
public class UEGSC2SHorcruxUpgrade : UEGSCmd
{
	public uint horcruxId;
	public UEGSC2SHorcruxUpgrade() : base(182){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(horcruxId);
		return os;
	}
}
public class UEGSC2SHorcruxBreak : UEGSCmd
{
	public uint horcruxId;
	public UEGSC2SHorcruxBreak() : base(183){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(horcruxId);
		return os;
	}
}
public class UEGSC2SHorcruxActive : UEGSCmd
{
	public uint horcruxId;
	/// <summary>
	/// A byte written after the uint horcruxId; the unlock, upgrade and break commands above send
	/// horcruxId alone.
	/// </summary>
	public System.Byte activeType;
	public UEGSC2SHorcruxActive() : base(184){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(horcruxId);
		os.marshal(activeType);
		return os;
	}
}
public class UEGSC2SWipeoutWeekTask : UEGSCmd
{
	public int taskId;
	public UEGSC2SWipeoutWeekTask() : base(187){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(taskId);
		return os;
	}
}
public class UEGSC2SMountEquipSlotCultivate : UEGSCmd
{
	public int mountID;
	public int slot;
	public UEGSC2SMountEquipSlotCultivate() : base(188){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(mountID);
		os.marshal(slot);
		return os;
	}
}
public class UEGSC2SHomeOwnerGetAllGift : UEGSCmd
{
	public UEGSC2SHomeOwnerGetAllGift() : base(189){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		return os;
	}
}
public class UEGSC2SFurnitureUpgrade : UEGSCmd
{
	public int dir;
	public int cellX;
	public int cellZ;
	public int statu;
	public uint gain_id;
	public uint config_id;
	public int preindex;
	/// <summary>
	/// Defaults to -1, matching BuyInfo.previewId, so an unset preview writes -1.
	/// </summary>
	public int previewId = -1;
	public UEGSC2SFurnitureUpgrade() : base(192){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(dir);
		os.marshal(cellX);
		os.marshal(cellZ);
		os.marshal(statu);
		os.marshal(gain_id);
		os.marshal(config_id);
		// The wire order differs from declaration order here: previewId is written before
		// preindex, although preindex is declared first. Keep this order if fields are moved
		// around.
		os.marshal(previewId);
		os.marshal(preindex);
		return os;
	}
}
public class UEGSC2SBloodPerfusionOperation : UEGSCmd
{
	public int op;
	public int skill_type;
	public UEGSC2SBloodPerfusionOperation() : base(191){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(op);
		os.marshal(skill_type);
		return os;
	}
}
public class UEGSC2SWingQuenching : UEGSCmd
{
	public int wingTid;
	public int pointIndex;
	/// <summary>
	/// Holds exactly five slots by default; Marshal reads indices 0–4 no matter what the array's
	/// length is.
	/// </summary>
	public int[] elementWings = new int[5];
	public bool isTypeOnly;
	public UEGSC2SWingQuenching() : base(190){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(wingTid);
		os.marshal(pointIndex);
		// Writes exactly five ints with no count before them. If elementWings is replaced by an
		// array shorter than 5, indexing throws IndexOutOfRangeException; elements past index 4
		// are not sent.
		for (int _i=0;_i<5;++_i)
		{
			os.marshal(elementWings[_i]);
		}
		// isTypeOnly follows the five array values, so a reader expects wingTid, pointIndex, five
		// ints, then a bool.
		os.marshal(isTypeOnly);
		return os;
	}
}
public class UEGSC2SWingQuenchingResultConfirm : UEGSCmd
{
	public int wing_tid;
	public int pointIndex;
	public bool isSave;
	public UEGSC2SWingQuenchingResultConfirm() : base(193){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(wing_tid);
		os.marshal(pointIndex);
		os.marshal(isSave);
		return os;
	}
}
public class UEGSC2SENTERCAMP : UEGSCmd
{
	public UEGSC2SENTERCAMP() : base(194){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		return os;
	}
}
public class UEGSC2SOpenTower : UEGSCmd
{
	public System.Byte mode;
	/// <summary>
	/// Uses 212, while UEGSC2SOpenTowerLayer declared just below uses 195; the payload is the
	/// single mode byte.
	/// </summary>
	public UEGSC2SOpenTower() : base(212){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(mode);
		return os;
	}
}
public class UEGSC2SOpenTowerLayer : UEGSCmd
{
	public System.Byte mode;
	public int layer;
	public UEGSC2SOpenTowerLayer() : base(195){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(mode);
		os.marshal(layer);
		return os;
	}
}
public class UEGSC2SBuyTowerChallengeTime : UEGSCmd
{
	public System.Byte buy_way;
	public UEGSC2SBuyTowerChallengeTime() : base(213){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(buy_way);
		return os;
	}
}
public class UEGSC2SPlayerShare : UEGSCmd
{
	public UEGSC2SPlayerShare() : base(196){}
}
public class UEGSC2SSendRedPacket : UEGSCmd
{
	public System.Byte packet_type;
	/// <summary>
	/// Payload order is packet_type (byte), total_amout, total_num (both int), use_prop (bool).
	/// </summary>
	public int total_amout;
	public int total_num;
	public bool use_prop;
	public UEGSC2SSendRedPacket() : base(200){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(packet_type);
		os.marshal(total_amout);
		os.marshal(total_num);
		os.marshal(use_prop);
		return os;
	}
}
public class UEGSC2SReceiveRedPacket : UEGSCmd
{
	public uint packet_id;
	public UEGSC2SReceiveRedPacket() : base(201){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(packet_id);
		return os;
	}
}
public class UEGSC2SChatSkin : UEGSCmd
{
	public UEGSC2SChatSkin() : base(198){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		return os;
	}
}
public class UEGSC2SChatSkinUseItem : UEGSCmd
{
	public int skin_id;
	public UEGSC2SChatSkinUseItem() : base(199){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(skin_id);
		return os;
	}
}
public class UEGSC2SUseChatSkin : UEGSCmd
{
	public int skin_id;
	public UEGSC2SUseChatSkin() : base(203){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(skin_id);
		return os;
	}
}
public class UEGSC2SSwitchProf : UEGSCmd
{
	/// <summary>
	/// Three single-byte fields written in declaration order: profession, branch, gender.
	/// </summary>
	public System.Byte target_prof;
	public System.Byte target_branch;
	public System.Byte target_gender;
	public UEGSC2SSwitchProf() : base(197){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(target_prof);
		os.marshal(target_branch);
		os.marshal(target_gender);
		return os;
	}
}
public class UEGSC2SConvertGem : UEGSCmd
{
	public int num;
	public int src_gem_index;
	public int src_gem_tid;
	public int dst_gem_tid;
	public UEGSC2SConvertGem() : base(202){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		// num is written first, followed by the source gem's index and tid and then the target
		// tid, all as ints.
		os.marshal(num);
		os.marshal(src_gem_index);
		os.marshal(src_gem_tid);
		os.marshal(dst_gem_tid);
		return os;
	}
}
public class UEGSC2SAwakeInfo : UEGSCmd
{
	public UEGSC2SAwakeInfo() : base(204){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		return os;
	}
}
public class UEGSC2SAwakeLucky : UEGSCmd
{
	/// <summary>
	/// UEGSC2SAwakeLucky, UEGSC2SAwakeStar and UEGSC2SAwakeAdvance each send only this one int
	/// field; the constants 205, 206 and 207 are the only difference between them.
	/// </summary>
	public int LuckyID;
	public UEGSC2SAwakeLucky() : base(205){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(LuckyID);
		return os;
	}
}
public class UEGSC2SAwakeStar : UEGSCmd
{
	public int LuckyID;
	public UEGSC2SAwakeStar() : base(206){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(LuckyID);
		return os;
	}
}
public class UEGSC2SAwakeAdvance : UEGSCmd
{
	public int LuckyID;
	public UEGSC2SAwakeAdvance() : base(207){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(LuckyID);
		return os;
	}
}
public class UEGSC2SEquipSoulInlay : UEGSCmd
{
	public System.Byte packType;
	public System.Int16 equip_index;
	/// <summary>
	/// Both indexes are Int16, and tid is a uint, giving the payload byte, Int16, Int16, uint.
	/// </summary>
	public System.Int16 soul_index;
	public uint tid;
	public UEGSC2SEquipSoulInlay() : base(208){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(packType);
		os.marshal(equip_index);
		os.marshal(soul_index);
		os.marshal(tid);
		return os;
	}
}
public class UEGSC2SEquipSoulRemove : UEGSCmd
{
	public System.Byte packType;
	public System.Int16 equip_index;
	public uint tid;
	public UEGSC2SEquipSoulRemove() : base(209){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(packType);
		os.marshal(equip_index);
		os.marshal(tid);
		return os;
	}
}
public class UEGSC2SEquipSoulReinforce : UEGSCmd
{
	public System.Byte packType;
	public System.Int16 index;
	/// <summary>
	/// Two uints follow packType and the Int16 index, equipment tid first and soul tid second.
	/// </summary>
	public uint equip_tid;
	public uint soul_tid;
	public UEGSC2SEquipSoulReinforce() : base(210){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(packType);
		os.marshal(index);
		os.marshal(equip_tid);
		os.marshal(soul_tid);
		return os;
	}
}
public class UEGSC2SEquipSoulDecompose : UEGSCmd
{
	/// <summary>
	/// Not initialized, so it stays null until the caller assigns a list.
	/// </summary>
	public List<UEGSC2SEquipSoulDecompose.decompose_info> Infos;
	public UEGSC2SEquipSoulDecompose() : base(211){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		// When Infos is null, nothing is added after the base stream, not even a zero count; an
		// empty list instead writes a count of 0.
		if (Infos != null)
		{
			// Infos.Count goes out as an int, and unlike the furniture commands the loop bound is
			// the same Count, so the count always matches the pairs written. With two entries the
			// stream gets the count 2, then index and tid for entry 0, then for entry 1.
			os.marshal(Infos.Count);
			for (int i = 0; i < Infos.Count; i ++)
			{
				os.marshal(Infos[i].index);
				os.marshal(Infos[i].tid);
			}
		}
		return os;
	}
	/// <summary>
	/// A struct, so list elements cannot be null; each contributes an Int16 index followed by a
	/// uint tid.
	/// </summary>
	public struct decompose_info
	{
		public System.Int16 index;
		public uint tid;
	}
}//UEGSC2SEquipSoulDecompose
public class UEGSC2SHorcruxLatticeNodeUnlock : UEGSCmd
{
	public int horcrux_id;
	public int node_id;
	public UEGSC2SHorcruxLatticeNodeUnlock() : base(217){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(horcrux_id);
		os.marshal(node_id);
		return os;
	}
}
public class UEGSC2SHorcruxLatticeUpgradeNode : UEGSCmd
{
	public int horcrux_id;
	public int node_id;
	public UEGSC2SHorcruxLatticeUpgradeNode() : base(218){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(horcrux_id);
		os.marshal(node_id);
		return os;
	}
}
public class UEGSC2SHorcruxLatticeWashEdge : UEGSCmd
{
	public int horcrux_id;
	public int node_id;
	public int lock_edge_1_id;
	public int lock_edge_2_id;
	/// <summary>
	/// Both lock colours default to -1 while the edge ids default to 0, so a colour left unset
	/// still writes -1.
	/// </summary>
	public int lock_edge_color_1 = -1;
	public int lock_edge_color_2 = -1;
	public UEGSC2SHorcruxLatticeWashEdge() : base(219){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(horcrux_id);
		os.marshal(node_id);
		// The payload interleaves each edge id with its colour (edge 1 id, colour 1, edge 2 id,
		// colour 2), which differs from the declaration order of the four fields.
		os.marshal(lock_edge_1_id);
		os.marshal(lock_edge_color_1);
		os.marshal(lock_edge_2_id);
		os.marshal(lock_edge_color_2);
		return os;
	}
}
/// <summary>
/// No Marshal override, so only what UEGSCmd writes is sent for constant 214.
/// </summary>
public class UEGSC2SPlayerPlaying : UEGSCmd
{
	public UEGSC2SPlayerPlaying() : base(214){}
}
public class UEGSC2SBuyReturnHonor : UEGSCmd
{
	public int activeId;
	public UEGSC2SBuyReturnHonor() : base(215){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(activeId);
		return os;
	}
}
/// <summary>
/// Neither this class nor UEGSC2SChaosMazeLeave overrides Marshal; they differ only in the constant
/// passed to the base, 216 and 220.
/// </summary>
public class UEGSC2SChaosMazeEnter : UEGSCmd
{
	public UEGSC2SChaosMazeEnter() : base(216){}
}
public class UEGSC2SChaosMazeLeave : UEGSCmd
{
	public UEGSC2SChaosMazeLeave() : base(220){}
}
public class UEGSC2SBindPartner : UEGSCmd
{
	/// <summary>
	/// A long written before the int act_id, so the payload is a long followed by an int.
	/// </summary>
	public long bound_rid;
	public int act_id;
	public UEGSC2SBindPartner() : base(221){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(bound_rid);
		os.marshal(act_id);
		return os;
	}
}
public class UEGSC2SEquipTrain : UEGSCmd
{
	public System.Byte location;
	/// <summary>
	/// UInt16 here and in UEGSC2SEquipAdvance, whereas the other equipment commands declare
	/// equip_index as Int16; the declared type decides which marshal overload is used.
	/// </summary>
	public System.UInt16 equip_index;
	public int equip_tid;
	public UEGSC2SEquipTrain() : base(222){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(location);
		os.marshal(equip_index);
		os.marshal(equip_tid);
		return os;
	}
}
public class UEGSC2SEquipAdvance : UEGSCmd
{
	public System.Byte location;
	public System.UInt16 equip_index;
	public int equip_tid;
	public UEGSC2SEquipAdvance() : base(223){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(location);
		os.marshal(equip_index);
		os.marshal(equip_tid);
		return os;
	}
}
public class UEGSC2SMilitaryTitleUpgrade : UEGSCmd
{
	public UEGSC2SMilitaryTitleUpgrade() : base(224){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		return os;
	}
}
public class UEGSC2SMilitaryTitleAdvance : UEGSCmd
{
	public UEGSC2SMilitaryTitleAdvance() : base(225){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		return os;
	}
}
public class UEGSC2SMilitaryTitleUnlockMedal : UEGSCmd
{
	/// <summary>
	/// Two ints written in this order: the level value, then the medal slot; the upgrade and
	/// advance commands above send no payload.
	/// </summary>
	public int military_big_level;
	public int medal_slot;
	public UEGSC2SMilitaryTitleUnlockMedal() : base(226){}
	public override GNET.Common.OctetsStreamLE Marshal()
	{
		GNET.Common.OctetsStreamLE os = base.Marshal();
		os.marshal(military_big_level);
		os.marshal(medal_slot);
		return os;
	}
}
