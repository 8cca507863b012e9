/*
 * Type 614 reply carrying a result code, a role id and a session id. The three fields are
 * marshalled and read back in the same order, and the size limit is 128.
 */
using GNET.Common;

namespace GNET
{
/*
	TeamInstanceReset_Re
*/
	public class TeamInstanceReset_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 614;

		public	int	retcode; 	//返回码，成功或失败原因
		public	long	roleid; 	//重置副本的人
		public	uint	uclient_sid; 	//客户端会话id

		public TeamInstanceReset_Re() : base(PROTOCOL_TYPE)
		{
			retcode	=	0;
			roleid	=	0;
			uclient_sid	=	0;
		}

		public override object Clone()
		{
			return new TeamInstanceReset_Re() 
			{
				retcode 	= 	retcode 	,
				roleid 	= 	roleid 	,
				uclient_sid 	= 	uclient_sid 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// retcode is written first. Any reader that checks it before the ids depends on this
			// position.
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is 128: a size of 129 is refused.
			return size < 0 || size <= 128;
		}
	}
}
