/*
 * Carries one reply message as public fields and turns it into bytes and back: marshal writes the
 * eight fields to an OctetsStream in declaration order, and unmarshal reads them in the same
 * order. Reordering or retyping a field in only one of the two methods misaligns every field after
 * it. SizePolicy accepts sizes up to 256.
 */
using GNET.Common;

namespace GNET
{
   public class ChangeCS_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 755;

		public int retcode;
		public Octets accountid;
		public long roleid;
		public byte flag;
		public int platform_type;
		public Octets random;
		public int dst_cluster_id;
		public uint uclient_sid;

		/// <summary>
		/// Both Octets fields get real instances here because unmarshal passes them without ref and
		/// fills them in place.
		/// </summary>
		public ChangeCS_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			accountid = new Octets();
			roleid = 0;
			flag = 0;
			platform_type = 0;
			random = new Octets();
			dst_cluster_id = 0;
			uclient_sid = 0;
		}

		public override object Clone()
		{
			return new ChangeCS_Re
			{
				retcode = retcode,
				accountid = (Octets)accountid.Clone(),
				roleid = roleid,
				flag = flag,
				platform_type = platform_type,
				random = (Octets)random.Clone(),
				dst_cluster_id = dst_cluster_id,
				uclient_sid = uclient_sid
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(accountid);
			os.marshal(roleid);
			os.marshal(flag);
			os.marshal(platform_type);
			os.marshal(random);
			os.marshal(dst_cluster_id);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(accountid);
			os.unmarshal(ref roleid);
			os.unmarshal(ref flag);
			os.unmarshal(ref platform_type);
			os.unmarshal(random);
			os.unmarshal(ref dst_cluster_id);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is inclusive: a size of 256 passes and 257 fails.
			return size <= (256);
		}
	}
}
