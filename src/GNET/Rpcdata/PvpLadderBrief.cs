/*
 * Carries level, fight_value, gender and a league name through an OctetsStream in that order for
 * both marshal and unmarshal. Clone clones league_name.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
	public class PvpLadderBrief : MarshalData
	{
		public byte level;
		public uint fight_value;
		public byte gender;
		public Octets league_name;
		public PvpLadderBrief()
		{
			level = 0;
			fight_value = 0u;
			gender = 0;
			league_name = new Octets();
		}

		public override object Clone()
		{
			return new PvpLadderBrief
			{
				level = level,
				fight_value = fight_value,
				gender = gender,
				league_name = (Octets)league_name.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(level);
			os.marshal(fight_value);
			os.marshal(gender);
			os.marshal(league_name);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			// level and gender are both bytes separated by the uint fight_value, so moving
			// fight_value shifts where each byte is read from.
			os.unmarshal(ref level);
			os.unmarshal(ref fight_value);
			os.unmarshal(ref gender);
			os.unmarshal(league_name);
			return os;
		}
	}
}
