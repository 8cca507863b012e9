/*
 * Defines message type 509, a reply with retcode, accountid, roleid, goods_id and order_id. It has
 * the accountid, roleid and goods_id fields of request type 508, drops game_id, channel_id and
 * cluster_id, and adds order_id.
 */
using GNET.Common;

namespace GNET
{
    public class GetLineShopOrderID_Re : Protocol
	{
		public int retcode;
		public GNET.Common.Octets accountid;
		public long roleid;
		public GNET.Common.Octets goods_id;
		public GNET.Common.Octets order_id;
		public const int PROTOCOL_TYPE = 509;

		public GetLineShopOrderID_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			accountid = new GNET.Common.Octets();
			roleid = 0L;
			goods_id = new GNET.Common.Octets();
			// All three Octets fields must be non-null before unmarshal, which fills them in
			// place.
			order_id = new GNET.Common.Octets();
		}

		public override object Clone()
		{
			GetLineShopOrderID_Re temp = new GetLineShopOrderID_Re();
			temp.retcode = retcode;
			temp.accountid = (GNET.Common.Octets)accountid.Clone();
			temp.roleid = roleid;
			temp.goods_id = (GNET.Common.Octets)goods_id.Clone();
			temp.order_id = (GNET.Common.Octets)order_id.Clone();
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// The order retcode, accountid, roleid, goods_id, order_id must match unmarshal.
			os.marshal(retcode);
			os.marshal(accountid);
			os.marshal(roleid);
			os.marshal(goods_id);
			os.marshal(order_id);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(accountid);
			os.unmarshal(ref roleid);
			os.unmarshal(goods_id);
			os.unmarshal(order_id);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 1024 are accepted, half the request's 2048.
			return size <= 1024;
		}
	}
}
