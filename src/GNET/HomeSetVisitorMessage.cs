/*
 * Request of protocol type 1561 with owner_id, visitor_id, an Octets content buffer and
 * trigger_type, written and read in that order. Clone copies the scalars and takes Clone of
 * content.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class HomeSetVisitorMessage : Protocol
	{
		public long owner_id;
		public long visitor_id;
		public GNET.Common.Octets content;
		public int trigger_type;
		
		public const int PROTOCOL_TYPE = 1561;

		public HomeSetVisitorMessage() : base ( PROTOCOL_TYPE ) 
		{
			owner_id = 0;
			visitor_id = 0;
			content = new GNET.Common.Octets();
			trigger_type = 0;
		}
		public override Object Clone()
		{
			HomeSetVisitorMessage retval = new HomeSetVisitorMessage();
			retval.owner_id = owner_id;
			retval.visitor_id = visitor_id;
			retval.content = (GNET.Common.Octets)content.Clone();
			retval.trigger_type = trigger_type;
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(owner_id);
			os.marshal(visitor_id);
			os.marshal(content);
			// trigger_type follows the variable-length content, so the reader reaches it only
			// after decoding content to its full length.
			os.marshal(trigger_type);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref owner_id);
			os.unmarshal(ref visitor_id);
			os.unmarshal(content);
			os.unmarshal(ref trigger_type);
			return os;
		}
		
		internal override bool SizePolicy(int size) 
		{
			// Accepts sizes up to 409600, which bounds the length of content.
			return size<=409600;
		}
	}
}
