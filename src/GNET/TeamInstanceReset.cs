/*
 * Type 613 message holding one role id. It marshals that single long and accepts sizes up to 128.
 */
using GNET.Common;

namespace GNET
{
/*
	TeamInstanceReset
*/
	public class TeamInstanceReset : Protocol
	{
		public const int PROTOCOL_TYPE = 613;

		public	long	roleid; 	//谁

		public TeamInstanceReset() : base(PROTOCOL_TYPE)
		{
			roleid	=	0;
		}

		public override object Clone()
		{
			return new TeamInstanceReset() 
			{
				roleid 	= 	roleid 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Passes for sizes up to 128; for example, 129 fails.
			return size < 0 || size <= 128;
		}
	}
}
