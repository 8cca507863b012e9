/*
 * Serializes the reply to a mail deletion: retcode, roleid, uclient_sid and the ushort mail_id.
 * marshal and unmarshal use that order, and SizePolicy accepts sizes up to 128.
 */
using GNET.Common;

namespace GNET
{
   public class DeleteMail_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 409;

		public int retcode;
		public long roleid;
		public uint uclient_sid;
		public ushort mail_id;

		public DeleteMail_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			mail_id = 0;
		}

		public override object Clone()
		{
			return new DeleteMail_Re
			{
				retcode = retcode,
				roleid = roleid,
				uclient_sid = uclient_sid,
				mail_id = mail_id
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(mail_id);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			// mail_id is read last into the ushort field, matching the final write in marshal.
			os.unmarshal(ref mail_id);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size <= (128);
		}
	}
}
