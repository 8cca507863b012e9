/*
 * Reply of protocol type 990 with seven fields: retcode, roleid, target_rid, uclient_sid, token,
 * altar_id and sacrifice_tid. marshal and unmarshal both follow that order, which matches the
 * declaration order apart from the constant; the two call sequences must stay identical.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class HelpSacrifice_Re : Protocol
	{	
		public int retcode;
		public long roleid;
		public long target_rid;
        public uint uclient_sid;
		public int token;
		public const int PROTOCOL_TYPE = 990;
		public byte altar_id;
		public int sacrifice_tid;
		public HelpSacrifice_Re() : base ( PROTOCOL_TYPE ) 
		{
			retcode = 0;
			roleid = 0;
			target_rid = 0;
            uclient_sid = 0;
			token = 0;
			altar_id = 0;
			sacrifice_tid = 0;
		}
		public override Object Clone()
		{
			HelpSacrifice_Re retval = new HelpSacrifice_Re();
			retval.retcode = retcode;
			retval.roleid = roleid;
			retval.target_rid = target_rid;   
			retval.uclient_sid = uclient_sid;
			retval.token = token;
			retval.altar_id = altar_id;
			retval.sacrifice_tid = sacrifice_tid;
			
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);			
			os.marshal(target_rid);   
			os.marshal(uclient_sid);
			os.marshal(token);
			os.marshal(altar_id);
			// sacrifice_tid has no counterpart in the request and is the last value written.
			os.marshal(sacrifice_tid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref target_rid);  
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref token);
			os.unmarshal(ref altar_id);
			os.unmarshal(ref sacrifice_tid);
			
			return os;
		}
		
		internal override bool SizePolicy(int size) 
		{
			// Uses the same 64 limit as the request, although this message carries two more
			// fields.
			return size<=64;
		}
	}
}
