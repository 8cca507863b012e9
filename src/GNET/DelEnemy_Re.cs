/*
 * Serializes a two-field reply, retcode then uclient_sid, in the same order for writing and
 * reading. SizePolicy accepts sizes up to 128.
 */
using GNET.Common;

namespace GNET
{
   public class DelEnemy_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 821;

		public int retcode;
		public uint uclient_sid;

		public DelEnemy_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			uclient_sid = 0;
		}

		public override object Clone()
		{
			return new DelEnemy_Re
			{
				retcode = retcode,
				uclient_sid = uclient_sid
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is inclusive: 128 passes and 129 fails.
			return size <= (128);
		}
	}
}
