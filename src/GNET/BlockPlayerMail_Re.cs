/*
 * Replies to BlockPlayerMail as protocol 430 with a signed int retcode, both role ids, the client
 * sid and a UShortVector of mail ids. The vector is the only reference field: the constructor
 * creates it, Clone copies it, and unmarshal fills it in place.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class BlockPlayerMail_Re : Protocol
	{
		///<summary>
		///错误码
		///</summary>
		public int retcode; 

		///<summary>
		///role_id
		///</summary>
		public long roleid; 

		///<summary>
		///通过安全码验证的目标玩家role_id
		///</summary>
		public long target_roleid; 

		///<summary>
		///玩家的GS IP绑定的sid
		///</summary>
		public uint uclient_sid; 

		///<summary>
		///要回复的玩家的邮件IDs
		///</summary>
		public GNET.Common.UShortVector mail_ids; 

		public const int PROTOCOL_TYPE = 430;

		public BlockPlayerMail_Re() : base(PROTOCOL_TYPE)
		{
			// retcode is a signed int here, unlike the uint and ushort codes in the auction
			// replies, so negative codes fit.
			retcode = 0;
			roleid = 0;
			target_roleid = 0;
			uclient_sid = 0;
			mail_ids = new GNET.Common.UShortVector();
		}

		public override object Clone()
		{
			return new BlockPlayerMail_Re() {
				retcode = retcode,
				roleid = roleid,
				target_roleid = target_roleid,
				uclient_sid = uclient_sid,
				mail_ids = (GNET.Common.UShortVector)mail_ids.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(target_roleid);
			os.marshal(uclient_sid);
			os.marshal(mail_ids);

			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref target_roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(mail_ids);

			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The 4096 limit bounds the length of the mail id list.
			return size <= 4096;
		}
	}
}
