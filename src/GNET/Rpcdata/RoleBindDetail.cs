/*
 * Holds roleid, act_id, an account id, name, prof and gender, moved through an OctetsStream in
 * that order by marshal and unmarshal. Clone clones both Octets fields and copies the rest.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
	public class RoleBindDetail : MarshalData
	{
		public long roleid;
		public int act_id;
		public Octets accountid;
		public Octets name;
		public byte prof;
		public byte gender;
		public RoleBindDetail()
		{
			roleid = 0L;
			act_id = 0;
			accountid = new Octets();
			name = new Octets();
			prof = 0;
			gender = 0;
		}

		public override object Clone()
		{
			return new RoleBindDetail
			{
				roleid = roleid,
				act_id = act_id,
				accountid = (Octets)accountid.Clone(),
				name = (Octets)name.Clone(),
				prof = prof,
				gender = gender
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(act_id);
			os.marshal(accountid);
			os.marshal(name);
			os.marshal(prof);
			os.marshal(gender);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref act_id);
			// accountid and name are both Octets read back to back, so their order must match
			// marshal or the two values swap without any type error.
			os.unmarshal(accountid);
			os.unmarshal(name);
			os.unmarshal(ref prof);
			os.unmarshal(ref gender);
			return os;
		}
	}
}
