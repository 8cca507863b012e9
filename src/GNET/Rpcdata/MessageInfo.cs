/*
 * Holds one message entry made of a timestamp, a roleid, four byte fields and two Octets payloads.
 * marshal and unmarshal move it through an OctetsStream in one shared field order. Clone copies
 * the numbers and clones msg and data.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
	public class MessageInfo : MarshalData
	{
		public long timestamp;
		public long roleid;
		public byte status;
		public byte orientation;
		public byte src_vip;
		public byte emotion;
		public Octets msg;
		public Octets data;
		public MessageInfo()
		{
			timestamp = 0L;
			roleid = 0L;
			status = 0;
			orientation = 0;
			src_vip = 0;
			emotion = 0;
			msg = new Octets();
			data = new Octets();
		}

		public override object Clone()
		{
			return new MessageInfo
			{
				timestamp = timestamp,
				roleid = roleid,
				status = status,
				orientation = orientation,
				src_vip = src_vip,
				emotion = emotion,
				msg = (Octets)msg.Clone(),
				data = (Octets)data.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(timestamp);
			os.marshal(roleid);
			os.marshal(status);
			os.marshal(orientation);
			os.marshal(src_vip);
			os.marshal(emotion);
			os.marshal(msg);
			os.marshal(data);
			return os;
		}

		/// <summary>
		/// Reads the four bytes in the exact order marshal wrote them. They share one type, so
		/// swapping two would compile cleanly yet mix up their values.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref timestamp);
			os.unmarshal(ref roleid);
			os.unmarshal(ref status);
			os.unmarshal(ref orientation);
			os.unmarshal(ref src_vip);
			os.unmarshal(ref emotion);
			os.unmarshal(msg);
			os.unmarshal(data);
			return os;
		}
	}
}
