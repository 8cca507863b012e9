/*
 * Holds a role's bag state: two counters and money, three capacities, six RoleItem lists and five
 * reserved ints, serialised to an OctetsStream in one fixed order. marshal and unmarshal must list
 * the same seventeen fields in the same order. The lists are passed as existing vectors and filled
 * by unmarshal. Clone copies the scalars and clones each vector.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
	public class RoleBag : MarshalData
	{
		public int db_save_counter;
		public int bind_cash;
		public long money;
		/// <summary>
		/// The three ushort capacities are written together before any list, in normal, equip,
		/// servant order, the same order the first three lists follow.
		/// </summary>
		public ushort normal_capacity;
		public ushort equip_capacity;
		public ushort servant_capacity;
		public RpcDataVector<RoleItem> normal_backpack;
		public RpcDataVector<RoleItem> equip_backpack;
		public RpcDataVector<RoleItem> servant_backpack;
		/// <summary>
		/// equipment, temp_backpack and buy_backpack are the last three lists, written after
		/// servant_backpack and before the reserved ints.
		/// </summary>
		public RpcDataVector<RoleItem> equipment;
		public RpcDataVector<RoleItem> temp_backpack;
		public RpcDataVector<RoleItem> buy_backpack;
		/// <summary>
		/// reserved0 through reserved4 are marshalled and unmarshalled like any other field.
		/// Removing one would shift the stream for readers that expect all five.
		/// </summary>
		public int reserved0;
		public int reserved1;
		public int reserved2;
		public int reserved3;
		public int reserved4;
		/// <summary>
		/// Creates each of the six vectors so unmarshal has objects to fill and Clone never meets
		/// null on a new instance.
		/// </summary>
		public RoleBag()
		{
			db_save_counter = 0;
			bind_cash = 0;
			money = 0L;
			normal_capacity = 0;
			equip_capacity = 0;
			servant_capacity = 0;
			normal_backpack = new RpcDataVector<RoleItem>();
			equip_backpack = new RpcDataVector<RoleItem>();
			servant_backpack = new RpcDataVector<RoleItem>();
			equipment = new RpcDataVector<RoleItem>();
			temp_backpack = new RpcDataVector<RoleItem>();
			buy_backpack = new RpcDataVector<RoleItem>();
			reserved0 = 0;
			reserved1 = 0;
			reserved2 = 0;
			reserved3 = 0;
			reserved4 = 0;
		}

		public override object Clone()
		{
			return new RoleBag
			{
				db_save_counter = db_save_counter,
				bind_cash = bind_cash,
				money = money,
				normal_capacity = normal_capacity,
				equip_capacity = equip_capacity,
				servant_capacity = servant_capacity,
				normal_backpack = (RpcDataVector<RoleItem>)normal_backpack.Clone(),
				equip_backpack = (RpcDataVector<RoleItem>)equip_backpack.Clone(),
				servant_backpack = (RpcDataVector<RoleItem>)servant_backpack.Clone(),
				equipment = (RpcDataVector<RoleItem>)equipment.Clone(),
				temp_backpack = (RpcDataVector<RoleItem>)temp_backpack.Clone(),
				buy_backpack = (RpcDataVector<RoleItem>)buy_backpack.Clone(),
				reserved0 = reserved0,
				reserved1 = reserved1,
				reserved2 = reserved2,
				reserved3 = reserved3,
				reserved4 = reserved4
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(db_save_counter);
			os.marshal(bind_cash);
			os.marshal(money);
			os.marshal(normal_capacity);
			os.marshal(equip_capacity);
			os.marshal(servant_capacity);
			os.marshal(normal_backpack);
			os.marshal(equip_backpack);
			os.marshal(servant_backpack);
			os.marshal(equipment);
			os.marshal(temp_backpack);
			os.marshal(buy_backpack);
			os.marshal(reserved0);
			os.marshal(reserved1);
			os.marshal(reserved2);
			os.marshal(reserved3);
			os.marshal(reserved4);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref db_save_counter);
			os.unmarshal(ref bind_cash);
			os.unmarshal(ref money);
			os.unmarshal(ref normal_capacity);
			os.unmarshal(ref equip_capacity);
			os.unmarshal(ref servant_capacity);
			os.unmarshal(normal_backpack);
			os.unmarshal(equip_backpack);
			os.unmarshal(servant_backpack);
			os.unmarshal(equipment);
			os.unmarshal(temp_backpack);
			os.unmarshal(buy_backpack);
			os.unmarshal(ref reserved0);
			os.unmarshal(ref reserved1);
			os.unmarshal(ref reserved2);
			os.unmarshal(ref reserved3);
			os.unmarshal(ref reserved4);
			return os;
		}
	}
}
