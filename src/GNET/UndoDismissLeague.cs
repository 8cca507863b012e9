/*
 * Type 933 message carrying a role id and a session id. The two fields are marshalled and read
 * back in the same order. Sizes up to 128 are accepted.
 */
using GNET.Common;

namespace GNET
{
/*
	UndoDismissLeague
*/
	public class UndoDismissLeague : Protocol
	{
		public const int PROTOCOL_TYPE = 933;

		public	long	roleid; 
		public	uint	uclient_sid; 	//DomainPlayer发过来时用的roleid

		public UndoDismissLeague() : base(PROTOCOL_TYPE)
		{
			roleid	=	0;
			uclient_sid	=	0;
		}

		public override object Clone()
		{
			return new UndoDismissLeague() 
			{
				roleid 	= 	roleid 	,
				uclient_sid 	= 	uclient_sid 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// Both values are written in declaration order, and unmarshal must read them the same
			// way.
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
			// Sizes up to 128 pass.
			return size < 0 || size <= 128;
		}
	}
}
