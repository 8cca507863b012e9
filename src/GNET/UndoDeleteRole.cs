/*
 * Type 29 message holding a role id and a session id. It marshals those two values in declaration
 * order and accepts sizes up to 128.
 */
using GNET.Common;

namespace GNET
{
/*
	UndoDeleteRole
*/
	public class UndoDeleteRole : Protocol
	{
		public const int PROTOCOL_TYPE = 29;

		public	long	roleid; 	//取消角色名
		public	uint	uclient_sid; 	//客户端会话id

		public UndoDeleteRole() : base(PROTOCOL_TYPE)
		{
			roleid	=	0;
			uclient_sid	=	0;
		}

		public override object Clone()
		{
			return new UndoDeleteRole() 
			{
				roleid 	= 	roleid 	,
				uclient_sid 	= 	uclient_sid 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// roleid goes first, then uclient_sid. unmarshal reads them in the same order.
			os.marshal(roleid);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 128 pass; 129 is refused.
			return size < 0 || size <= 128;
		}
	}
}
