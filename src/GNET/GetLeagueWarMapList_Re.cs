/*
 * Defines message type 987, a reply with retcode, roleid, uclient_sid and maps_tid, an IntVector
 * written last.
 */
using GNET.Common;

namespace GNET
{
    public class GetLeagueWarMapList_Re : Protocol
	{
		public int retcode;
		public long roleid;
		public uint uclient_sid;
		public GNET.Common.IntVector maps_tid;
		public const int PROTOCOL_TYPE = 987;

		public GetLeagueWarMapList_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			roleid = 0L;
			uclient_sid = 0u;
			// Created here because unmarshal fills maps_tid in place without ref.
			maps_tid = new GNET.Common.IntVector();
		}

		public override object Clone()
		{
			GetLeagueWarMapList_Re temp = new GetLeagueWarMapList_Re();
			temp.retcode = retcode;
			temp.roleid = roleid;
			temp.uclient_sid = uclient_sid;
			temp.maps_tid = (GNET.Common.IntVector)maps_tid.Clone();
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(maps_tid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(maps_tid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 1024 are accepted for the whole reply, including every entry of
			// maps_tid.
			return size <= 1024;
		}
	}
}
