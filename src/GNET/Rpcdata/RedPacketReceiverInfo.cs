/*
 * Holds one receiver's roleid, name and amount, serialised in that order. RedPacketDetail uses it
 * both for luckiest_receiver and as the element type of receiver_list, so changing its layout
 * changes both.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
	public class RedPacketReceiverInfo : MarshalData
	{
		public long roleid;
		public Octets name;
		public int amount;
		public RedPacketReceiverInfo()
		{
			roleid = 0L;
			name = new Octets();
			amount = 0;
		}

		public override object Clone()
		{
			return new RedPacketReceiverInfo
			{
				roleid = roleid,
				name = (Octets)name.Clone(),
				amount = amount
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(name);
			os.marshal(amount);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(name);
			os.unmarshal(ref amount);
			return os;
		}
	}
}
