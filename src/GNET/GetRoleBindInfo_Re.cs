/*
 * Reply of protocol type 3068 with roleid, two RoleBindDetail vectors and uclient_sid. Clone
 * copies the scalars and stores each vector's own Clone result rather than the same reference.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class GetRoleBindInfo_Re : Protocol
	{
		public long roleid;
		public GNET.Common.RpcDataVector<GNET.Rpcdata.RoleBindDetail> bind_list;
		public GNET.Common.RpcDataVector<GNET.Rpcdata.RoleBindDetail> bound_list;
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 3068;
		
		public GetRoleBindInfo_Re() : base ( PROTOCOL_TYPE ) 
		{
			roleid = 0;
			bind_list = new GNET.Common.RpcDataVector<GNET.Rpcdata.RoleBindDetail>();
			bound_list = new GNET.Common.RpcDataVector<GNET.Rpcdata.RoleBindDetail>();
			uclient_sid = 0;
		}
		public override Object Clone()
		{
			GetRoleBindInfo_Re retval = new GetRoleBindInfo_Re();
			retval.roleid = roleid;
			retval.bind_list = (GNET.Common.RpcDataVector<GNET.Rpcdata.RoleBindDetail>)bind_list.Clone();
			retval.bound_list = (GNET.Common.RpcDataVector<GNET.Rpcdata.RoleBindDetail>)bound_list.Clone();
			retval.uclient_sid = uclient_sid;
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			// bind_list goes before bound_list, and both have the same element type. If only one
			// side swapped them, the message would still decode but each list would land in the
			// other's field.
			os.marshal(bind_list);
			os.marshal(bound_list);
			os.marshal(uclient_sid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(bind_list);
			os.unmarshal(bound_list);
			os.unmarshal(ref uclient_sid);
			return os;
		}
	}
}
