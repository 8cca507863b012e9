/*
 * Serializes one integer followed by ten Octets fields. marshal writes channel_id and then each
 * Octets in declaration order, and unmarshal reads them back in that order. Clone gives the copy
 * each Octets field's own Clone result rather than the same reference. unmarshal relies only on
 * position, so inserting a field in one method but not the other misreads every field after it.
 */
using GNET.Common;

namespace GNET
{
   public class CommonResponse : Protocol
	{
		public const int PROTOCOL_TYPE = 37;

		public int channel_id;
		public Octets uid;
		public Octets token;
		public Octets device;
		public Octets os_info;
		public Octets mac;
		public Octets device_token;
		public Octets app_id;
		public Octets provider_type;
		public Octets provider_key;
		public Octets time_stamp;

		/// <summary>
		/// All ten Octets fields start as empty instances. unmarshal fills each one in place and
		/// cannot replace a null one, because it receives them without ref.
		/// </summary>
		public CommonResponse() : base(PROTOCOL_TYPE)
		{
			channel_id = 0;
			uid = new Octets();
			token = new Octets();
			device = new Octets();
			os_info = new Octets();
			mac = new Octets();
			device_token = new Octets();
			app_id = new Octets();
			provider_type = new Octets();
			provider_key = new Octets();
			time_stamp = new Octets();
		}

		public override object Clone()
		{
			return new CommonResponse
			{
				channel_id = channel_id,
				uid = (Octets)uid.Clone(),
				token = (Octets)token.Clone(),
				device = (Octets)device.Clone(),
				os_info = (Octets)os_info.Clone(),
				mac = (Octets)mac.Clone(),
				device_token = (Octets)device_token.Clone(),
				app_id = (Octets)app_id.Clone(),
				provider_type = (Octets)provider_type.Clone(),
				provider_key = (Octets)provider_key.Clone(),
				time_stamp = (Octets)time_stamp.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(channel_id);
			os.marshal(uid);
			os.marshal(token);
			os.marshal(device);
			os.marshal(os_info);
			os.marshal(mac);
			os.marshal(device_token);
			os.marshal(app_id);
			os.marshal(provider_type);
			os.marshal(provider_key);
			os.marshal(time_stamp);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref channel_id);
			os.unmarshal(uid);
			os.unmarshal(token);
			os.unmarshal(device);
			os.unmarshal(os_info);
			os.unmarshal(mac);
			os.unmarshal(device_token);
			os.unmarshal(app_id);
			os.unmarshal(provider_type);
			os.unmarshal(provider_key);
			os.unmarshal(time_stamp);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is inclusive: 2048 passes and 2049 is rejected.
			return size <= (2048);
		}
	}
}
