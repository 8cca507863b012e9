/*
 * Type 1046 reply carrying a uint result code, a role id, a session id and a one-byte flag. Its
 * four fields are marshalled and read back in the same order. Sizes up to 64 are accepted,
 * matching the request's limit.
 */
using GNET.Common;

namespace GNET
{
/*
	UnlockAuctionBar_Re
*/
	public class UnlockAuctionBar_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 1046;

		/// <summary>
		/// retcode is uint, so it uses the uint overload.
		/// </summary>
		public	uint	retcode; 
		public	long	roleid; 
		public	uint	uclient_sid; 
		public	byte	auction_bar_unlocked; 	//是否成功解锁了

		public UnlockAuctionBar_Re() : base(PROTOCOL_TYPE)
		{
			retcode	=	0;
			roleid	=	0;
			uclient_sid	=	0;
			auction_bar_unlocked	=	0;
		}

		public override object Clone()
		{
			return new UnlockAuctionBar_Re() 
			{
				retcode 	= 	retcode 	,
				roleid 	= 	roleid 	,
				uclient_sid 	= 	uclient_sid 	,
				auction_bar_unlocked 	= 	auction_bar_unlocked 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// The flag byte comes last, after uclient_sid. Appending a field after it would keep
			// the earlier offsets unchanged.
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(auction_bar_unlocked);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref auction_bar_unlocked);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 64 pass; 65 is refused.
			return size < 0 || size <= 64;
		}
	}
}
