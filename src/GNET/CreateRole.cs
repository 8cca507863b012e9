/*
 * Serializes a role creation request of accountid, uclient_sid and a nested CreateRoleInfo, in
 * that order in both marshal and unmarshal. Clone copies the Octets and the CreateRoleInfo through
 * their own Clone methods.
 */
using GNET.Common;

namespace GNET
{
   public class CreateRole : Protocol
	{
		public const int PROTOCOL_TYPE = 25;

		public Octets accountid;
		public uint uclient_sid;
		public GNET.Rpcdata.CreateRoleInfo roleinfo;

		public CreateRole() : base(PROTOCOL_TYPE)
		{
			accountid = new Octets();
			uclient_sid = 0;
			roleinfo = new GNET.Rpcdata.CreateRoleInfo();
		}

		public override object Clone()
		{
			return new CreateRole
			{
				accountid = (Octets)accountid.Clone(),
				uclient_sid = uclient_sid,
				roleinfo = (GNET.Rpcdata.CreateRoleInfo)roleinfo.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(accountid);
			os.marshal(uclient_sid);
			os.marshal(roleinfo);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(accountid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(roleinfo);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is inclusive: a size of 8192 passes and 8193 fails.
			return size <= (8192);
		}
	}
}
