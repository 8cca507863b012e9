/*
 * Serializes a mail deletion request of roleid, uclient_sid and mail_id, written and read in that
 * order. Sizes up to 128 are accepted.
 */
using GNET.Common;

namespace GNET
{
   public class DeleteMail : Protocol
	{
		public const int PROTOCOL_TYPE = 408;

		public long roleid;
		public uint uclient_sid;
		/// <summary>
		/// mail_id is a ushort, so ids above 65535 cannot be expressed in this message.
		/// </summary>
		public ushort mail_id;

		public DeleteMail() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
			uclient_sid = 0;
			mail_id = 0;
		}

		public override object Clone()
		{
			return new DeleteMail
			{
				roleid = roleid,
				uclient_sid = uclient_sid,
				mail_id = mail_id
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(mail_id);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref mail_id);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size <= (128);
		}
	}
}
