/*
 * Wraps a single Octets name that marshal writes and unmarshal fills into the instance made by the
 * constructor. Clone clones it.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
	public class RandomRoleName : MarshalData
	{
		public Octets name;
		public RandomRoleName()
		{
			name = new Octets();
		}

		public override object Clone()
		{
			return new RandomRoleName
			{
				name = (Octets)name.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(name);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(name);
			return os;
		}
	}
}
