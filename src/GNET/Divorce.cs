/*
 * Serializes a request of roleid, an int flag and uclient_sid, written and read in that order.
 * SizePolicy accepts sizes up to 512.
 */
using GNET.Common;

namespace GNET
{
   public class Divorce : Protocol
	{
		public const int PROTOCOL_TYPE = 888;

		public long roleid;
		/// <summary>
		/// This class gives flag no meaning of its own. It only carries the int through marshal and
		/// unmarshal.
		/// </summary>
		public int flag;
		public uint uclient_sid;

		public Divorce() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
			flag = 0;
			uclient_sid = 0;
		}

		public override object Clone()
		{
			return new Divorce
			{
				roleid = roleid,
				flag = flag,
				uclient_sid = uclient_sid
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(flag);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref flag);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size <= (512);
		}
	}
}
