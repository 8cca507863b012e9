/*
 * Type 916 message holding a role id and a session id. The two values are marshalled and read back
 * in the same order. Sizes up to 128 are accepted.
 */
using GNET.Common;

namespace GNET
{
/*
	WithdrawLeague
*/
	public class WithdrawLeague : Protocol
	{
		public const int PROTOCOL_TYPE = 916;

		public	long	roleid;
		public	uint	uclient_sid; 	//UserLogin发过来时用的，在联盟服这里是建帮者ID

		public WithdrawLeague() : base(PROTOCOL_TYPE)
		{
			roleid	=	0;
			uclient_sid	=	0;
		}

		public override object Clone()
		{
			return new WithdrawLeague() 
			{
				roleid 	= 	roleid 	,
				uclient_sid 	= 	uclient_sid 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// roleid is written before uclient_sid, and unmarshal follows the same order.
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
			// The limit is 128; a size of 129 fails.
			return size < 0 || size <= 128;
		}
	}
}
