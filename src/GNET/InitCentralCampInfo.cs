/*
 * Carries one int, cluster_id, as protocol type 1132. Clone copies it, and marshal and unmarshal
 * move it.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class InitCentralCampInfo : Protocol
	{
		public int cluster_id;
		
		public const int PROTOCOL_TYPE = 1132;

		public InitCentralCampInfo() : base ( PROTOCOL_TYPE ) 
		{
			cluster_id = 0;
		}
		public override Object Clone()
		{
			InitCentralCampInfo retval = new InitCentralCampInfo();
			retval.cluster_id = cluster_id;
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(cluster_id);			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref cluster_id);
			return os;
		}
		
		internal override bool SizePolicy(int size) 
		{
			// 16 is the smallest limit in this group, and this single int must fit under it.
			return size<=16;
		}
	}
}
