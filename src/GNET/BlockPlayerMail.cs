/*
 * Sends a request as protocol 429 naming a player and a target player by 64-bit role ids, plus a
 * client sid. Marshal and unmarshal keep the order roleid, target_roleid, uclient_sid.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class BlockPlayerMail : Protocol
	{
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

		public const int PROTOCOL_TYPE = 429;

		public BlockPlayerMail() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
			target_roleid = 0;
			uclient_sid = 0;
		}

		public override object Clone()
		{
			return new BlockPlayerMail() {
				roleid = roleid,
				target_roleid = target_roleid,
				uclient_sid = uclient_sid
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			// The two ids are longs written back to back; swapping them in only one method would
			// exchange player and target on the other side.
			os.marshal(target_roleid);
			os.marshal(uclient_sid);

			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref target_roleid);
			os.unmarshal(ref uclient_sid);

			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size <= 128;
		}
	}
}
