/*
 * Type 934 reply carrying a uint result code, a role id and a session id. The three fields are
 * marshalled and read in one matching order. The size cap is 128.
 */
using GNET.Common;

namespace GNET
{
/*
	UndoDismissLeague_Re
*/
	public class UndoDismissLeague_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 934;

		/// <summary>
		/// retcode is uint here, while several other replies use int, so this one is marshalled
		/// with the uint overload.
		/// </summary>
		public	uint	retcode; 
		public	long	roleid; 	//DomainPlayer发过来时用的roleid
		public	uint	uclient_sid; 

		public UndoDismissLeague_Re() : base(PROTOCOL_TYPE)
		{
			retcode	=	0;
			roleid	=	0;
			uclient_sid	=	0;
		}

		public override object Clone()
		{
			return new UndoDismissLeague_Re() 
			{
				retcode 	= 	retcode 	,
				roleid 	= 	roleid 	,
				uclient_sid 	= 	uclient_sid 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// The order retcode, roleid, uclient_sid must match unmarshal below.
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
			// Accepts sizes up to 128.
			return size < 0 || size <= 128;
		}
	}
}
