/*
 * Request of protocol type 989 with roleid, target_rid, token, altar_id and only_query. marshal
 * and unmarshal follow that order, and Clone copies all five fields.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class HelpSacrifice : Protocol
	{
		public long roleid;
		public long target_rid;
		public int token;   
		/// <summary>
		/// The constant sits between the fields but has no effect on the wire layout. Only the
		/// order of calls in marshal and unmarshal fixes that layout.
		/// </summary>
		public const int PROTOCOL_TYPE = 989;
		public byte altar_id;
		public byte only_query;
		public HelpSacrifice() : base ( PROTOCOL_TYPE ) 
		{
			roleid = 0;
			target_rid = 0;
			token = 0;
			altar_id = 0;
			only_query = 0;
		}
		public override Object Clone()
		{
			HelpSacrifice retval = new HelpSacrifice();
			retval.roleid = roleid;
			retval.target_rid = target_rid;
			retval.token = token;
			retval.altar_id = altar_id;
			retval.only_query = only_query;
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(target_rid);	
			os.marshal(token);
			os.marshal(altar_id);
			os.marshal(only_query);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref target_rid);
			os.unmarshal(ref token);
			os.unmarshal(ref altar_id);
			os.unmarshal(ref only_query);
			return os;
		}
		
		internal override bool SizePolicy(int size) 
		{
			// Accepts sizes up to 64.
			return size<=64;
		}
	}
}
