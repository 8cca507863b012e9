/*
 * Type 890 message holding thirteen fields: role ids, a session id, five Octets text or data
 * values, several ints, a long time value and a uint flag. marshal writes every field in
 * declaration order and unmarshal reads them back in that same order. The Octets fields are
 * created in the constructor, filled in place when read, and cloned one by one when the message is
 * copied. At 409600, its size limit is the largest in this set.
 */
using GNET.Common;

namespace GNET
{
/*
	WeddingInvitation
*/
	public class WeddingInvitation : Protocol
	{
		public const int PROTOCOL_TYPE = 890;

		public	long	roleid; 	//真实的sender roleid
		public	uint	uclient_sid; 	//只带了真实的发送者id
		public	long	receiver; 	//真实的接收者roleid
		public	Octets	title; 	//标题
		public	Octets	context; 	//正文
		/// <summary>
		/// location, attach_obj_pos and attach_obj_num are signed ints, and this class places no
		/// range checks on them.
		/// </summary>
		public	int	location; 	//位置
		public	int	attach_obj_pos; 	//物品在背包里的位置
		public	int	attach_obj_num; 	//物品个数
		public	Octets	receiver_name; 	//接收者名字
		public	Octets	sender_name; 	//发送者名字
		public	long	time; 	//发送时间
		public	Octets	vdata; 	//保留
		public	uint	flag; 	//发送标记

		public WeddingInvitation() : base(PROTOCOL_TYPE)
		{
			roleid	=	0;
			uclient_sid	=	0;
			receiver	=	0;
			// Each Octets field is allocated here because unmarshal receives them without ref and
			// fills the existing objects.
			title	=	new Octets();
			context	=	new Octets();
			location	=	0;
			attach_obj_pos	=	0;
			attach_obj_num	=	0;
			receiver_name	=	new Octets();
			sender_name	=	new Octets();
			time	=	0;
			vdata	=	new Octets();
			flag	=	0;
		}

		public override object Clone()
		{
			return new WeddingInvitation() 
			{
				roleid 	= 	roleid 	,
				uclient_sid 	= 	uclient_sid 	,
				receiver 	= 	receiver 	,
				title 	= 	(Octets)title.Clone() 	,
				context 	= 	(Octets)context.Clone() 	,
				location 	= 	location 	,
				attach_obj_pos 	= 	attach_obj_pos 	,
				attach_obj_num 	= 	attach_obj_num 	,
				receiver_name 	= 	(Octets)receiver_name.Clone() 	,
				sender_name 	= 	(Octets)sender_name.Clone() 	,
				time 	= 	time 	,
				vdata 	= 	(Octets)vdata.Clone() 	,
				flag 	= 	flag 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(receiver);
			// title and context are adjacent Octets, and the same is true of receiver_name and
			// sender_name. Swapping either pair would still parse but exchange their contents.
			os.marshal(title);
			os.marshal(context);
			os.marshal(location);
			os.marshal(attach_obj_pos);
			os.marshal(attach_obj_num);
			os.marshal(receiver_name);
			os.marshal(sender_name);
			os.marshal(time);
			os.marshal(vdata);
			os.marshal(flag);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref receiver);
			os.unmarshal(title);
			os.unmarshal(context);
			os.unmarshal(ref location);
			os.unmarshal(ref attach_obj_pos);
			os.unmarshal(ref attach_obj_num);
			os.unmarshal(receiver_name);
			os.unmarshal(sender_name);
			// time is read as a long in the same slot where marshal wrote it.
			os.unmarshal(ref time);
			os.unmarshal(vdata);
			os.unmarshal(ref flag);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Accepts sizes up to 409600. The five Octets values together must fit within that
			// total.
			return size < 0 || size <= 409600;
		}
	}
}
