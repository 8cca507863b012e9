/*
 * Combines a packet id and two counts with a nested RedPacketSenderInfo, one RedPacketReceiverInfo
 * in luckiest_receiver, and a list of receivers. marshal and unmarshal serialise them in one fixed
 * order, with the nested records placed at their positions in that sequence. Clone clones each of
 * the three nested objects.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
	public class RedPacketDetail : MarshalData
	{
		public uint id;
		public RedPacketSenderInfo sender;
		public int total_num;
		public int received_num;
		public RedPacketReceiverInfo luckiest_receiver;
		public RpcDataVector<RedPacketReceiverInfo> receiver_list;
		/// <summary>
		/// Creates the nested objects so unmarshal has targets to fill and Clone can call Clone on
		/// them.
		/// </summary>
		public RedPacketDetail()
		{
			id = 0u;
			sender = new RedPacketSenderInfo();
			total_num = 0;
			received_num = 0;
			luckiest_receiver = new RedPacketReceiverInfo();
			receiver_list = new RpcDataVector<RedPacketReceiverInfo>();
		}

		public override object Clone()
		{
			return new RedPacketDetail
			{
				id = id,
				sender = (RedPacketSenderInfo)sender.Clone(),
				total_num = total_num,
				received_num = received_num,
				luckiest_receiver = (RedPacketReceiverInfo)luckiest_receiver.Clone(),
				receiver_list = (RpcDataVector<RedPacketReceiverInfo>)receiver_list.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(id);
			os.marshal(sender);
			os.marshal(total_num);
			os.marshal(received_num);
			os.marshal(luckiest_receiver);
			os.marshal(receiver_list);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref id);
			os.unmarshal(sender);
			os.unmarshal(ref total_num);
			os.unmarshal(ref received_num);
			os.unmarshal(luckiest_receiver);
			os.unmarshal(receiver_list);
			return os;
		}
	}
}
