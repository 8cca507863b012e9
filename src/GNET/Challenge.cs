/*
 * Sends protocol type 1, the lowest number here, with a nonce, server time, timezone bias, a
 * client version, four data and task version numbers and a 64-bit func_mask. The nonce is the only
 * reference field: the constructor creates it, Clone copies it through its own Clone, and
 * unmarshal fills it in place. Marshal writes the nonce first and the scalars after it, and
 * unmarshal must read them in that same order.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class Challenge : Protocol
	{
		///<summary>
		///nonce 只会被重复10次
		///</summary>
		public GNET.Common.Octets nonce; 

		///<summary>
		///服务器世界时间
		///</summary>
		public int server_time; 

		///<summary>
		///服务器时区的偏移
		///</summary>
		public int timezone_bias; 

		///<summary>
		///客户端版本号
		///</summary>
		public int version; 

		///<summary>
		///data版本号
		///</summary>
		public int data_data_version; 

		///<summary>
		///data结构版本号
		///</summary>
		public int data_struct_version; 

		///<summary>
		///task版本号
		///</summary>
		public int task_data_version; 

		///<summary>
		///task结构版本号
		///</summary>
		public int task_struct_version; 

		///<summary>
		///功能开关
		///</summary>
		public long func_mask; 

		public const int PROTOCOL_TYPE = 1;

		public Challenge() : base(PROTOCOL_TYPE)
		{
			// The nonce starts empty so that unmarshal has an instance to fill.
			nonce = new GNET.Common.Octets();
			server_time = 0;
			timezone_bias = 0;
			version = 0;
			data_data_version = 0;
			data_struct_version = 0;
			task_data_version = 0;
			task_struct_version = 0;
			func_mask = 0;
		}

		public override object Clone()
		{
			return new Challenge() {
				nonce = (GNET.Common.Octets)nonce.Clone(),
				server_time = server_time,
				timezone_bias = timezone_bias,
				version = version,
				data_data_version = data_data_version,
				data_struct_version = data_struct_version,
				task_data_version = task_data_version,
				task_struct_version = task_struct_version,
				func_mask = func_mask
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(nonce);
			os.marshal(server_time);
			os.marshal(timezone_bias);
			os.marshal(version);
			os.marshal(data_data_version);
			os.marshal(data_struct_version);
			os.marshal(task_data_version);
			os.marshal(task_struct_version);
			// func_mask is a long, so it can hold up to 64 one-bit flags, and it is written last.
			os.marshal(func_mask);

			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(nonce);
			os.unmarshal(ref server_time);
			os.unmarshal(ref timezone_bias);
			os.unmarshal(ref version);
			os.unmarshal(ref data_data_version);
			os.unmarshal(ref data_struct_version);
			os.unmarshal(ref task_data_version);
			os.unmarshal(ref task_struct_version);
			os.unmarshal(ref func_mask);

			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The 4096 limit leaves room for a variable-length nonce.
			return size <= 4096;
		}
	}
}
