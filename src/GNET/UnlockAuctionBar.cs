/*
 * Type 1044 message carrying a role id, a session id and a one-byte count. The three fields are
 * marshalled in declaration order and read back the same way. The size cap is 64.
 */
using GNET.Common;

namespace GNET
{
/*
	UnlockAuctionBar
*/
	public class UnlockAuctionBar : Protocol
	{
		public const int PROTOCOL_TYPE = 1044;

		public	long	roleid; 
		public	uint	uclient_sid; 
		/// <summary>
		/// As a byte, bars ranges from 0 to 255.
		/// </summary>
		public	byte	bars; 	//解锁的拍卖行栏格数

		public UnlockAuctionBar() : base(PROTOCOL_TYPE)
		{
			roleid	=	0;
			uclient_sid	=	0;
			bars	=	0;
		}

		public override object Clone()
		{
			return new UnlockAuctionBar() 
			{
				roleid 	= 	roleid 	,
				uclient_sid 	= 	uclient_sid 	,
				bars 	= 	bars 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			// bars is written last, after the session id, unlike most messages here where the
			// session id comes at the end.
			os.marshal(bars);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref bars);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The cap is 64: 64 passes, 65 fails.
			return size < 0 || size <= 64;
		}
	}
}
