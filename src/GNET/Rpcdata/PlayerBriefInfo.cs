/*
 * Holds a short role summary of roleid, name and four byte fields, written to and read from an
 * OctetsStream in the same order by marshal and unmarshal. Clone clones name and copies the
 * numbers.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
	public class PlayerBriefInfo : MarshalData
	{
		public long roleid;
		public Octets name;
		public byte gender;
		public byte prof;
		public byte branch;
		public byte level;
		public PlayerBriefInfo()
		{
			roleid = 0L;
			name = new Octets();
			gender = 0;
			prof = 0;
			branch = 0;
			level = 0;
		}

		public override object Clone()
		{
			return new PlayerBriefInfo
			{
				roleid = roleid,
				name = (Octets)name.Clone(),
				gender = gender,
				prof = prof,
				branch = branch,
				level = level
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(name);
			os.marshal(gender);
			os.marshal(prof);
			os.marshal(branch);
			os.marshal(level);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			// gender, prof, branch and level are all bytes, so their order here must match marshal
			// by position alone.
			os.unmarshal(ref roleid);
			os.unmarshal(name);
			os.unmarshal(ref gender);
			os.unmarshal(ref prof);
			os.unmarshal(ref branch);
			os.unmarshal(ref level);
			return os;
		}
	}
}
