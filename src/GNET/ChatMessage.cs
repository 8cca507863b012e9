/*
 * Serializes one chat message. Three byte fields, src_roleid and two Octets payloads are written
 * by marshal and read by unmarshal in the same fixed order, and Clone copies them field by field.
 */
using GNET.Common;

namespace GNET
{
   public class ChatMessage : Protocol
	{
		public const int PROTOCOL_TYPE = 113;

		public byte channel;
		public byte emotion;
		public byte src_vip;
		public long src_roleid;
		public Octets msg;
		public Octets data;

		public ChatMessage() : base(PROTOCOL_TYPE)
		{
			channel = 0;
			emotion = 0;
			src_vip = 0;
			src_roleid = 0;
			msg = new Octets();
			data = new Octets();
		}

		public override object Clone()
		{
			return new ChatMessage
			{
				channel = channel,
				emotion = emotion,
				src_vip = src_vip,
				src_roleid = src_roleid,
				msg = (Octets)msg.Clone(),
				data = (Octets)data.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(channel);
			os.marshal(emotion);
			os.marshal(src_vip);
			os.marshal(src_roleid);
			os.marshal(msg);
			os.marshal(data);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref channel);
			os.unmarshal(ref emotion);
			os.unmarshal(ref src_vip);
			os.unmarshal(ref src_roleid);
			// msg and data are read into the instances the constructor created, in the order
			// marshal wrote them.
			os.unmarshal(msg);
			os.unmarshal(data);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is inclusive: 1024 passes and 1025 fails.
			return size <= (1024);
		}
	}
}
