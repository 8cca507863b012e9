/*
 * Protocol type 2 is made of three Octets fields, accountname, response and mac, each written and
 * read in that order. Clone copies every buffer, so the clone holds separate Octets objects, and
 * SizePolicy allows sizes up to 256.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class Response : Protocol
    {
		
		public Octets accountname;
        public Octets response;
        public Octets mac;
		public const int PROTOCOL_TYPE = 2;

        public Response() : base(PROTOCOL_TYPE)
		{
			accountname = new Octets();
            response = new Octets();
            mac = new Octets();
        }
        
        public override object Clone()
        {
			Response o = new Response();
			o.accountname = (Octets)this.accountname.Clone();
            o.response = (Octets)this.response.Clone();
            o.mac = (Octets)this.mac.Clone();
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.accountname);
			os.marshal(this.response);
			os.marshal(this.mac);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			// All three fields are filled in place, so each must be non-null before this runs; the
			// constructor ensures that.
			os.unmarshal(this.accountname);
			os.unmarshal(this.response);
			os.unmarshal(this.mac);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            return size <= 256;
        }
    }
}
