/*
 * Serializes the role creation reply. The int result, roleid and uclient_sid come first, then a
 * nested NetRoleInfo, all written and read in that order. SizePolicy allows sizes up to 1048576.
 */
using GNET.Common;

namespace GNET
{
   public class CreateRole_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 26;

		public int result;
		public long roleid;
		public uint uclient_sid;
		public GNET.Rpcdata.NetRoleInfo roleinfo;

		public CreateRole_Re() : base(PROTOCOL_TYPE)
		{
			result = 0;
			roleid = 0;
			uclient_sid = 0;
			// roleinfo is created here because unmarshal reads into this existing instance.
			roleinfo = new GNET.Rpcdata.NetRoleInfo();
		}

		public override object Clone()
		{
			return new CreateRole_Re
			{
				result = result,
				roleid = roleid,
				uclient_sid = uclient_sid,
				roleinfo = (GNET.Rpcdata.NetRoleInfo)roleinfo.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(result);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(roleinfo);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref result);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(roleinfo);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// 1048576 is 1024 times 1024, and the limit is inclusive.
			return size <= (1048576);
		}
	}
}
