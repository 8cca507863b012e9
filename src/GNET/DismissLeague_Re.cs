/*
 * Serializes the dismissal reply of retcode, roleid and uclient_sid, written and read in that
 * order. SizePolicy accepts sizes up to 128.
 */
using GNET.Common;

namespace GNET
{
   public class DismissLeague_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 909;

		/// <summary>
		/// retcode is uint rather than int, so OctetsStream may choose a different overload for it
		/// than for int return codes, and both ends must agree on the type.
		/// </summary>
		public uint retcode;
		public long roleid;
		public uint uclient_sid;

		public DismissLeague_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
		}

		public override object Clone()
		{
			return new DismissLeague_Re
			{
				retcode = retcode,
				roleid = roleid,
				uclient_sid = uclient_sid
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size <= (128);
		}
	}
}
