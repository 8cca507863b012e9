/*
 * Holds a role's id, name, level, prof, gender and cluster_id, serialised through an OctetsStream
 * in that order, with Clone cloning name. PlatformMemberInfo shares the run from roleid to gender
 * but has other fields around it, so the two layouts are not interchangeable.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
	public class RoleClusterInfo : MarshalData
	{
		public long roleid;
		public Octets name;
		public byte level;
		public byte prof;
		public byte gender;
		public int cluster_id;
		public RoleClusterInfo()
		{
			roleid = 0L;
			name = new Octets();
			level = 0;
			prof = 0;
			gender = 0;
			cluster_id = 0;
		}

		public override object Clone()
		{
			return new RoleClusterInfo
			{
				roleid = roleid,
				name = (Octets)name.Clone(),
				level = level,
				prof = prof,
				gender = gender,
				cluster_id = cluster_id
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(name);
			os.marshal(level);
			os.marshal(prof);
			os.marshal(gender);
			os.marshal(cluster_id);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(name);
			os.unmarshal(ref level);
			os.unmarshal(ref prof);
			os.unmarshal(ref gender);
			os.unmarshal(ref cluster_id);
			return os;
		}
	}
}
