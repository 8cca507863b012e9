/*
 * Defines message type 808, a reply with retcode, a vector of FriendInfo entries and uclient_sid,
 * where the vector sits between the two scalars on the wire.
 */
using GNET.Common;

namespace GNET
{
    public class GetFriends_Re : Protocol
	{
		public int retcode;
		public GNET.Common.RpcDataVector<GNET.Rpcdata.FriendInfo> value;
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 808;

		public GetFriends_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			// Allocated here because unmarshal fills value in place without ref.
			value = new GNET.Common.RpcDataVector<GNET.Rpcdata.FriendInfo>();
			uclient_sid = 0u;
		}

		public override object Clone()
		{
			GetFriends_Re temp = new GetFriends_Re();
			temp.retcode = retcode;
			temp.value = (GNET.Common.RpcDataVector<GNET.Rpcdata.FriendInfo>)value.Clone();
			temp.uclient_sid = uclient_sid;
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(value);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(value);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is 16384, against 256 for GetFriends, and the variable-length list is the
			// only field whose size can grow.
			return size <= 16384;
		}
	}
}
