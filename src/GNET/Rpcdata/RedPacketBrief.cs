/*
 * Summarises one red packet as id, sender id, sender name and total amount, written and read in
 * that order through an OctetsStream. Clone clones sender_name.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
	public class RedPacketBrief : MarshalData
	{
		/// <summary>
		/// Unsigned id, while sender_id is long and total_amount is a signed int, each marshalled
		/// by its own overload.
		/// </summary>
		public uint id;
		public long sender_id;
		public Octets sender_name;
		public int total_amount;
		public RedPacketBrief()
		{
			id = 0u;
			sender_id = 0L;
			sender_name = new Octets();
			total_amount = 0;
		}

		public override object Clone()
		{
			return new RedPacketBrief
			{
				id = id,
				sender_id = sender_id,
				sender_name = (Octets)sender_name.Clone(),
				total_amount = total_amount
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(id);
			os.marshal(sender_id);
			os.marshal(sender_name);
			os.marshal(total_amount);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref id);
			os.unmarshal(ref sender_id);
			os.unmarshal(sender_name);
			os.unmarshal(ref total_amount);
			return os;
		}
	}
}
