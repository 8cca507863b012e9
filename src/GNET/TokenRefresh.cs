/*
 * Type 899 message carrying two Octets fields around a role id, with no session id. The Octets
 * values are filled in place on read and cloned on copy. Sizes up to 102400 are accepted.
 */
using GNET.Common;

namespace GNET
{
/*
	TokenRefresh
*/
	public class TokenRefresh : Protocol
	{
		public const int PROTOCOL_TYPE = 899;

		public	Octets	accountid; 	
		public	long	roleid; 	
		public	Octets	token; 	

		public TokenRefresh() : base(PROTOCOL_TYPE)
		{
			// Both Octets are allocated so that unmarshal has existing objects to read into, since
			// it gets them without ref.
			accountid	=	new Octets();
			roleid	=	0;
			token	=	new Octets();
		}

		public override object Clone()
		{
			return new TokenRefresh() 
			{
				accountid 	= 	(Octets)accountid.Clone() 	,
				roleid 	= 	roleid 	,
				token 	= 	(Octets)token.Clone() 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// The role id sits between the two Octets values, so the reader must process accountid
			// fully before it reaches roleid.
			os.marshal(accountid);
			os.marshal(roleid);
			os.marshal(token);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(accountid);
			os.unmarshal(ref roleid);
			os.unmarshal(token);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Accepts sizes up to 102400.
			return size < 0 || size <= 102400;
		}
	}
}
