/*
 * Type 626 message with two one-byte tags, an Octets payload and a session id. The payload is
 * marshalled between the tags and the session id, and the layout inside it is not interpreted
 * here. The size cap is 1024.
 */
using GNET.Common;

namespace GNET
{
/*
	TeamMessageNotify
*/
	public class TeamMessageNotify : Protocol
	{
		public const int PROTOCOL_TYPE = 626;

		public	byte	channel; 	//CHANNEL_TEAM=2 队伍聊天
		public	byte	message_type; 	//MSG_HEAD_TEXT=0 纯文字
		public	Octets	data; 	//MSG_HEAD_TEXT：text&chatterinfo; MSG_HEAD_EMOTION：EmotionID&chatterinfo
		public	uint	uclient_sid; 	//客户端会话id

		public TeamMessageNotify() : base(PROTOCOL_TYPE)
		{
			channel	=	0;
			message_type	=	0;
			// Allocated here because unmarshal fills data in place, without ref.
			data	=	new Octets();
			uclient_sid	=	0;
		}

		public override object Clone()
		{
			return new TeamMessageNotify() 
			{
				channel 	= 	channel 	,
				message_type 	= 	message_type 	,
				data 	= 	(Octets)data.Clone() 	,
				uclient_sid 	= 	uclient_sid 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(channel);
			os.marshal(message_type);
			// The payload follows channel and message_type, so a reader can check both tags before
			// handling data.
			os.marshal(data);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref channel);
			os.unmarshal(ref message_type);
			os.unmarshal(data);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 1024 pass, and the payload has to fit within that total.
			return size < 0 || size <= 1024;
		}
	}
}
