/*
 * Serializes the role deletion reply. result, roleid, uclient_sid and delete_time are written and
 * read in that order, Clone copies them, and SizePolicy accepts sizes up to 128.
 */
using GNET.Common;

namespace GNET
{
   public class DeleteRole_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 28;

		public int result;
		public long roleid;
		public uint uclient_sid;
		/// <summary>
		/// delete_time is written last and read last. It has the same int type as result, so only
		/// the order keeps the two apart.
		/// </summary>
		public int delete_time;

		public DeleteRole_Re() : base(PROTOCOL_TYPE)
		{
			result = 0;
			roleid = 0;
			uclient_sid = 0;
			delete_time = 0;
		}

		public override object Clone()
		{
			return new DeleteRole_Re
			{
				result = result,
				roleid = roleid,
				uclient_sid = uclient_sid,
				delete_time = delete_time
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(result);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(delete_time);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref result);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref delete_time);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size <= (128);
		}
	}
}
