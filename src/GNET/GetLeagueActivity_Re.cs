/*
 * Defines message type 981, a reply with retcode, roleid, uclient_sid, activity_type, line_id,
 * map_id, a position given as three floats, and open_state. None of its fields is a vector or byte
 * buffer, and the same ten-field order is used by Clone, marshal and unmarshal.
 */
using GNET.Common;

namespace GNET
{
    public class GetLeagueActivity_Re : Protocol
	{
		public int retcode;
		public long roleid;
		public uint uclient_sid;
		public byte activity_type;
		public uint line_id;
		public uint map_id;
		/// <summary>
		/// pos_x, pos_y and pos_z are three separate floats, written in x, y, z order.
		/// </summary>
		public float pos_x;
		public float pos_y;
		public float pos_z;
		public byte open_state;
		public const int PROTOCOL_TYPE = 981;

		public GetLeagueActivity_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			roleid = 0L;
			uclient_sid = 0u;
			activity_type = 0;
			line_id = 0u;
			map_id = 0u;
			pos_x = 0f;
			pos_y = 0f;
			pos_z = 0f;
			open_state = 0;
		}

		public override object Clone()
		{
			GetLeagueActivity_Re temp = new GetLeagueActivity_Re();
			temp.retcode = retcode;
			temp.roleid = roleid;
			temp.uclient_sid = uclient_sid;
			temp.activity_type = activity_type;
			temp.line_id = line_id;
			temp.map_id = map_id;
			temp.pos_x = pos_x;
			temp.pos_y = pos_y;
			temp.pos_z = pos_z;
			temp.open_state = open_state;
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			// activity_type and open_state are bytes, so they go through the byte overloads rather
			// than the int ones.
			os.marshal(activity_type);
			os.marshal(line_id);
			os.marshal(map_id);
			os.marshal(pos_x);
			os.marshal(pos_y);
			os.marshal(pos_z);
			os.marshal(open_state);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref activity_type);
			os.unmarshal(ref line_id);
			os.unmarshal(ref map_id);
			os.unmarshal(ref pos_x);
			os.unmarshal(ref pos_y);
			os.unmarshal(ref pos_z);
			os.unmarshal(ref open_state);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit stays at 64 even with ten fields, the same as the request type 980.
			return size <= 64;
		}
	}
}
