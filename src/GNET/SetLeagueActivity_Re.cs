/*
 * Encodes the reply to a league-activity request as type 979. It writes retcode, roleid,
 * uclient_sid and activity_type, and reads each back in the order it was written.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    /// <summary>
    /// Reply to SetLeagueActivity echoing only the activity_type, not the line or map sent.
    /// </summary>
    public class SetLeagueActivity_Re : Protocol
    {
		
		public int retcode;
        public long roleid;
        public uint uclient_sid;
        /// <summary>
        /// This is a single byte, so only activity types 0 to 255 fit, the same range as the
        /// request's byte field.
        /// </summary>
        public byte activity_type;
		public const int PROTOCOL_TYPE = 979;

        public SetLeagueActivity_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
            roleid = 0;
            uclient_sid = 0;
            activity_type = 0;
        }
        
        public override object Clone()
        {
			SetLeagueActivity_Re o = new SetLeagueActivity_Re();
			o.retcode = this.retcode;
            o.roleid = this.roleid;
            o.uclient_sid = this.uclient_sid;
            o.activity_type = this.activity_type;
			return o;
		}

		/// <summary>
		/// retcode leads here while the request starts with roleid, so the request's field order
		/// cannot be reused.
		/// </summary>
		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.retcode);
			os.marshal(this.roleid);
			os.marshal(this.uclient_sid);
			os.marshal(this.activity_type);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(ref this.retcode);
			os.unmarshal(ref this.roleid);
			os.unmarshal(ref this.uclient_sid);
			os.unmarshal(ref this.activity_type);
			return os;
		}

        /// <summary>
        /// The int, long, uint and byte come to 17 bytes, inside the 64-byte cap.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size <= 64;
        }
    }
}
