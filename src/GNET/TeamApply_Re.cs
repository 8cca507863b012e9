/*
 * Type 602 message carrying a result code, two role ids and a session id. marshal writes the four
 * fields in a fixed order and unmarshal reads them back in that same order. SizePolicy caps the
 * accepted size at 128.
 */
using GNET.Common;

namespace GNET
{
/*
	TeamApply_Re
*/
	public class TeamApply_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 602;

		public	int	retcode; 	//返回码，成功或失败原因
		public	long	applyer_id; 	//申请人
		public	long	dest_role_id; 	//队长
		public	uint	uclient_sid; 	//客户端会话id

		public TeamApply_Re() : base(PROTOCOL_TYPE)
		{
			retcode	=	0;
			applyer_id	=	0;
			dest_role_id	=	0;
			uclient_sid	=	0;
		}

		public override object Clone()
		{
			return new TeamApply_Re() 
			{
				retcode 	= 	retcode 	,
				applyer_id 	= 	applyer_id 	,
				dest_role_id 	= 	dest_role_id 	,
				uclient_sid 	= 	uclient_sid 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// This order must match unmarshal exactly; swapping two writes would load each value
			// into the wrong field on the reader's side.
			os.marshal(retcode);
			os.marshal(applyer_id);
			os.marshal(dest_role_id);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref applyer_id);
			os.unmarshal(ref dest_role_id);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Accepts any size up to and including 128: 128 passes, 129 fails.
			return size < 0 || size <= 128;
		}
	}
}
