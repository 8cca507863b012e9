/*
 * Type 660 message naming a team, a line and an instance, plus a template, a task and a session
 * id. The six fields are written and read in one shared order. SizePolicy allows up to 1024.
 */
using GNET.Common;

namespace GNET
{
/*
	TeamInstanceNotify
*/
	public class TeamInstanceNotify : Protocol
	{
		public const int PROTOCOL_TYPE = 660;

		public	long	team_id; 	//队伍id
		public	int	line_id; 	//哪一条线
		/// <summary>
		/// instance_id and task_id are uint while line_id and templ_id are int, and each type picks
		/// its own stream overload; changing one alters the layout both peers must agree on.
		/// </summary>
		public	uint	instance_id; 	//副本id
		public	int	templ_id; 	//副本模板
		public	uint	task_id; 	//任务id
		public	uint	uclient_sid; 	//客户端会话id

		public TeamInstanceNotify() : base(PROTOCOL_TYPE)
		{
			team_id	=	0;
			line_id	=	0;
			instance_id	=	0;
			templ_id	=	0;
			task_id	=	0;
			uclient_sid	=	0;
		}

		public override object Clone()
		{
			return new TeamInstanceNotify() 
			{
				team_id 	= 	team_id 	,
				line_id 	= 	line_id 	,
				instance_id 	= 	instance_id 	,
				templ_id 	= 	templ_id 	,
				task_id 	= 	task_id 	,
				uclient_sid 	= 	uclient_sid 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// Write order is the wire order; unmarshal below reads the fields in exactly this
			// sequence.
			os.marshal(team_id);
			os.marshal(line_id);
			os.marshal(instance_id);
			os.marshal(templ_id);
			os.marshal(task_id);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref team_id);
			os.unmarshal(ref line_id);
			os.unmarshal(ref instance_id);
			os.unmarshal(ref templ_id);
			os.unmarshal(ref task_id);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Any size up to 1024 passes, so 1024 is accepted and 1025 is refused.
			return size < 0 || size <= 1024;
		}
	}
}
