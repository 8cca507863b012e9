/*
 * Defines message type 508, a request with accountid, roleid, game_id, channel_id, cluster_id and
 * goods_id. The two Octets byte buffers come first and last on the wire, with four scalars between
 * them, and unmarshal reads them in that same order.
 */
using GNET.Common;

namespace GNET
{
    public class GetLineShopOrderID : Protocol
	{
		public GNET.Common.Octets accountid;
		public long roleid;
		public int game_id;
		public int channel_id;
		public int cluster_id;
		public GNET.Common.Octets goods_id;
		public const int PROTOCOL_TYPE = 508;

		public GetLineShopOrderID() : base(PROTOCOL_TYPE)
		{
			accountid = new GNET.Common.Octets();
			roleid = 0L;
			game_id = 0;
			channel_id = 0;
			cluster_id = 0;
			// Both Octets fields are allocated here because unmarshal fills them in place without
			// ref.
			goods_id = new GNET.Common.Octets();
		}

		public override object Clone()
		{
			GetLineShopOrderID temp = new GetLineShopOrderID();
			// Clone is called on each Octets field instead of sharing the reference.
			temp.accountid = (GNET.Common.Octets)accountid.Clone();
			temp.roleid = roleid;
			temp.game_id = game_id;
			temp.channel_id = channel_id;
			temp.cluster_id = cluster_id;
			temp.goods_id = (GNET.Common.Octets)goods_id.Clone();
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(accountid);
			os.marshal(roleid);
			os.marshal(game_id);
			os.marshal(channel_id);
			os.marshal(cluster_id);
			os.marshal(goods_id);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(accountid);
			os.unmarshal(ref roleid);
			os.unmarshal(ref game_id);
			os.unmarshal(ref channel_id);
			os.unmarshal(ref cluster_id);
			os.unmarshal(goods_id);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 2048 are accepted.
			return size <= 2048;
		}
	}
}
