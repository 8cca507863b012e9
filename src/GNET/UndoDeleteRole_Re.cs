/*
 * Type 30 reply carrying an int result, a role id and a session id. The three fields are
 * marshalled and read back in the same order. The size cap is 128.
 */
using GNET.Common;

namespace GNET
{
/*
	UndoDeleteRole_Re
*/
	public class UndoDeleteRole_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 30;

		/// <summary>
		/// The result code here is named result, not retcode as in most replies in this set.
		/// </summary>
		public	int	result; 	//操作结果
		public	long	roleid; 	//回应的角色id
		public	uint	uclient_sid; 	//客户端会话id

		public UndoDeleteRole_Re() : base(PROTOCOL_TYPE)
		{
			result	=	0;
			roleid	=	0;
			uclient_sid	=	0;
		}

		public override object Clone()
		{
			return new UndoDeleteRole_Re() 
			{
				result 	= 	result 	,
				roleid 	= 	roleid 	,
				uclient_sid 	= 	uclient_sid 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// result leads the stream, ahead of the ids.
			os.marshal(result);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref result);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is 128.
			return size < 0 || size <= 128;
		}
	}
}
