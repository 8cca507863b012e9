/*
 * Carries one mail header to and from an OctetsStream, and can copy itself with Clone. marshal and
 * unmarshal walk the same eight fields in the same order. Reordering, adding or retyping a field
 * on one side breaks every record read on the other.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
	public class MailHeader : MarshalData
	{
		public ushort id;
		public long sender;
		public byte sender_type;
		public long receiver;
		public Octets title;
		public int send_time;
		public byte attribute;
		public Octets sender_name;
		public MailHeader()
		{
			id = 0;
			sender = 0L;
			sender_type = 0;
			receiver = 0L;
			title = new Octets();
			send_time = 0;
			attribute = 0;
			sender_name = new Octets();
		}

		public override object Clone()
		{
			return new MailHeader
			{
				id = id,
				sender = sender,
				sender_type = sender_type,
				receiver = receiver,
				title = (Octets)title.Clone(),
				send_time = send_time,
				attribute = attribute,
				sender_name = (Octets)sender_name.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(id);
			os.marshal(sender);
			os.marshal(sender_type);
			os.marshal(receiver);
			os.marshal(title);
			os.marshal(send_time);
			os.marshal(attribute);
			os.marshal(sender_name);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			// Scalars come back through ref, while both Octets fields are filled into the
			// instances the constructor made.
			os.unmarshal(ref id);
			os.unmarshal(ref sender);
			os.unmarshal(ref sender_type);
			os.unmarshal(ref receiver);
			os.unmarshal(title);
			os.unmarshal(ref send_time);
			os.unmarshal(ref attribute);
			os.unmarshal(sender_name);
			return os;
		}
	}
}
