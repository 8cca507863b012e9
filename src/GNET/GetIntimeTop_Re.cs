/*
 * Defines message type 853, a reply whose items vector of TopItem entries comes first on the wire,
 * followed by tid, selfrank, uclient_sid, maxsize and pageid.
 */
using GNET.Common;

namespace GNET
{
    public class GetIntimeTop_Re : Protocol
	{
		public GNET.Common.RpcDataVector<GNET.Rpcdata.TopItem> items;
		public int tid;
		public int selfrank;
		public uint uclient_sid;
		public int maxsize;
		public int pageid;
		public const int PROTOCOL_TYPE = 853;

		public GetIntimeTop_Re() : base(PROTOCOL_TYPE)
		{
			// Created here because unmarshal fills items in place and cannot replace a null field.
			items = new GNET.Common.RpcDataVector<GNET.Rpcdata.TopItem>();
			tid = 0;
			selfrank = 0;
			uclient_sid = 0u;
			maxsize = 0;
			pageid = 0;
		}

		public override object Clone()
		{
			GetIntimeTop_Re temp = new GetIntimeTop_Re();
			temp.items = (GNET.Common.RpcDataVector<GNET.Rpcdata.TopItem>)items.Clone();
			temp.tid = tid;
			temp.selfrank = selfrank;
			temp.uclient_sid = uclient_sid;
			temp.maxsize = maxsize;
			temp.pageid = pageid;
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// items is written first, so a decoder must read the vector before any scalar, and
			// moving it would misread every later field.
			os.marshal(items);
			os.marshal(tid);
			os.marshal(selfrank);
			os.marshal(uclient_sid);
			os.marshal(maxsize);
			os.marshal(pageid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(items);
			os.unmarshal(ref tid);
			os.unmarshal(ref selfrank);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref maxsize);
			os.unmarshal(ref pageid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 40960 are accepted.
			return size <= 40960;
		}
	}
}
