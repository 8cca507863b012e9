/*
 * Serializes the reply of retcode, roleid and uclient_sid, in the same order for marshal and
 * unmarshal. SizePolicy accepts sizes up to 512, so 513 fails.
 */
using GNET.Common;

namespace GNET
{
   public class Divorce_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 889;

		public int retcode;
		public long roleid;
		public uint uclient_sid;

		public Divorce_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
		}

		public override object Clone()
		{
			return new Divorce_Re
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
			// retcode comes first on the stream, so it is read before the ids.
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size <= (512);
		}
	}
}
