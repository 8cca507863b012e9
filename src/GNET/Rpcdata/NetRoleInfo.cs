/*
 * Holds a full role record, with a nested RoleItem in weapon and a list of RoleForbid entries, and
 * serialises it to an OctetsStream field by field. marshal and unmarshal list the same
 * thirty-seven fields in the same order. weapon and forbid are written in the middle of that
 * sequence, between scalar fields. Clone rebuilds the object and calls Clone on every reference
 * field instead of sharing it.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
	public class NetRoleInfo : MarshalData
	{
		public long id;
		public Octets name;
		public int create_time;
		public ushort rename_time;
		public byte gender;
		public byte prof;
		public byte branch;
		public byte level;
		public ushort skin_id;
		public byte effect_level;
		/// <summary>
		/// Created in the constructor and passed to unmarshal as an existing object, so it receives
		/// the decoded item rather than being replaced.
		/// </summary>
		public RoleItem weapon;
		/// <summary>
		/// Signed byte, unlike the unsigned byte fields around it, so marshal picks the sbyte
		/// overload. spread_status and is_return_role are sbyte as well.
		/// </summary>
		public sbyte status;
		public int delete_time;
		public int last_login_time;
		/// <summary>
		/// List of RoleForbid records. Clone casts the result of forbid.Clone() back to this vector
		/// type.
		/// </summary>
		public RpcDataVector<RoleForbid> forbid;
		public long spouse_id;
		public long league_id;
		public int league_join_time;
		public byte league_caste;
		public uint league_contribution;
		public uint league_contribution_total;
		public Octets game_config;
		public int world_tid;
		/// <summary>
		/// posx, posy and posz are floats, marshalled with the float overload in x, y, z order.
		/// </summary>
		public float posx;
		public float posy;
		public float posz;
		public long team_id;
		public int instance_line_id;
		public int src_cluster_id;
		public int data_timestamp;
		public sbyte spread_status;
		public uint fight_value;
		public byte auction_bar_unlocked;
		public long marry_id;
		public sbyte is_return_role;
		public int last_return_time;
		public int last_update_time;
		/// <summary>
		/// Sets every scalar to zero and creates empty Octets, RoleItem and vector instances. This
		/// gives unmarshal objects to fill, and Clone never dereferences null on a freshly built
		/// instance.
		/// </summary>
		public NetRoleInfo()
		{
			id = 0L;
			name = new Octets();
			create_time = 0;
			rename_time = 0;
			gender = 0;
			prof = 0;
			branch = 0;
			level = 0;
			skin_id = 0;
			effect_level = 0;
			weapon = new RoleItem();
			status = 0;
			delete_time = 0;
			last_login_time = 0;
			forbid = new RpcDataVector<RoleForbid>();
			spouse_id = 0L;
			league_id = 0L;
			league_join_time = 0;
			league_caste = 0;
			league_contribution = 0u;
			league_contribution_total = 0u;
			game_config = new Octets();
			world_tid = 0;
			posx = 0f;
			posy = 0f;
			posz = 0f;
			team_id = 0L;
			instance_line_id = 0;
			src_cluster_id = 0;
			data_timestamp = 0;
			spread_status = 0;
			fight_value = 0u;
			auction_bar_unlocked = 0;
			marry_id = 0L;
			is_return_role = 0;
			last_return_time = 0;
			last_update_time = 0;
		}

		public override object Clone()
		{
			return new NetRoleInfo
			{
				id = id,
				name = (Octets)name.Clone(),
				create_time = create_time,
				rename_time = rename_time,
				gender = gender,
				prof = prof,
				branch = branch,
				level = level,
				skin_id = skin_id,
				effect_level = effect_level,
				weapon = (RoleItem)weapon.Clone(),
				status = status,
				delete_time = delete_time,
				last_login_time = last_login_time,
				forbid = (RpcDataVector<RoleForbid>)forbid.Clone(),
				spouse_id = spouse_id,
				league_id = league_id,
				league_join_time = league_join_time,
				league_caste = league_caste,
				league_contribution = league_contribution,
				league_contribution_total = league_contribution_total,
				game_config = (Octets)game_config.Clone(),
				world_tid = world_tid,
				posx = posx,
				posy = posy,
				posz = posz,
				team_id = team_id,
				instance_line_id = instance_line_id,
				src_cluster_id = src_cluster_id,
				data_timestamp = data_timestamp,
				spread_status = spread_status,
				fight_value = fight_value,
				auction_bar_unlocked = auction_bar_unlocked,
				marry_id = marry_id,
				is_return_role = is_return_role,
				last_return_time = last_return_time,
				last_update_time = last_update_time
			};
		}

		/// <summary>
		/// Field order here is the layout, and a reader calling unmarshal decodes the same
		/// positions. A new field has to go into both methods at the same place, for example after
		/// last_update_time in each.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(id);
			os.marshal(name);
			os.marshal(create_time);
			os.marshal(rename_time);
			os.marshal(gender);
			os.marshal(prof);
			os.marshal(branch);
			os.marshal(level);
			os.marshal(skin_id);
			os.marshal(effect_level);
			os.marshal(weapon);
			os.marshal(status);
			os.marshal(delete_time);
			os.marshal(last_login_time);
			os.marshal(forbid);
			os.marshal(spouse_id);
			os.marshal(league_id);
			os.marshal(league_join_time);
			os.marshal(league_caste);
			os.marshal(league_contribution);
			os.marshal(league_contribution_total);
			os.marshal(game_config);
			os.marshal(world_tid);
			os.marshal(posx);
			os.marshal(posy);
			os.marshal(posz);
			os.marshal(team_id);
			os.marshal(instance_line_id);
			os.marshal(src_cluster_id);
			os.marshal(data_timestamp);
			os.marshal(spread_status);
			os.marshal(fight_value);
			os.marshal(auction_bar_unlocked);
			os.marshal(marry_id);
			os.marshal(is_return_role);
			os.marshal(last_return_time);
			os.marshal(last_update_time);
			return os;
		}

		/// <summary>
		/// Mirrors marshal line for line. name, weapon, forbid and game_config are passed without
		/// ref and filled into the existing objects; every other field comes back through ref.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref id);
			os.unmarshal(name);
			os.unmarshal(ref create_time);
			os.unmarshal(ref rename_time);
			os.unmarshal(ref gender);
			os.unmarshal(ref prof);
			os.unmarshal(ref branch);
			os.unmarshal(ref level);
			os.unmarshal(ref skin_id);
			os.unmarshal(ref effect_level);
			os.unmarshal(weapon);
			os.unmarshal(ref status);
			os.unmarshal(ref delete_time);
			os.unmarshal(ref last_login_time);
			os.unmarshal(forbid);
			os.unmarshal(ref spouse_id);
			os.unmarshal(ref league_id);
			os.unmarshal(ref league_join_time);
			os.unmarshal(ref league_caste);
			os.unmarshal(ref league_contribution);
			os.unmarshal(ref league_contribution_total);
			os.unmarshal(game_config);
			os.unmarshal(ref world_tid);
			os.unmarshal(ref posx);
			os.unmarshal(ref posy);
			os.unmarshal(ref posz);
			os.unmarshal(ref team_id);
			os.unmarshal(ref instance_line_id);
			os.unmarshal(ref src_cluster_id);
			os.unmarshal(ref data_timestamp);
			os.unmarshal(ref spread_status);
			os.unmarshal(ref fight_value);
			os.unmarshal(ref auction_bar_unlocked);
			os.unmarshal(ref marry_id);
			os.unmarshal(ref is_return_role);
			os.unmarshal(ref last_return_time);
			os.unmarshal(ref last_update_time);
			return os;
		}
	}
}
