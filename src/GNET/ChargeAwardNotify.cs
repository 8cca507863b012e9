/*
 * Serializes a notice of added cash and award entries. marshal writes accountid, roleid,
 * uclient_sid, cash_add and the award vector in that order, unmarshal reads them back in the same
 * order, and Clone copies them.
 */
using GNET.Common;

namespace GNET
{
   public class ChargeAwardNotify : Protocol
	{
		public const int PROTOCOL_TYPE = 225;

		public Octets accountid;
		public long roleid;
		public uint uclient_sid;
		public int cash_add;
		public RpcDataVector<GNET.Rpcdata.ChargeAwardInfo> award;

		public ChargeAwardNotify() : base(PROTOCOL_TYPE)
		{
			accountid = new Octets();
			roleid = 0;
			uclient_sid = 0;
			cash_add = 0;
			// award starts as an empty vector so that unmarshal has an instance to fill from the
			// stream.
			award = new RpcDataVector<GNET.Rpcdata.ChargeAwardInfo>();
		}

		public override object Clone()
		{
			return new ChargeAwardNotify
			{
				accountid = (Octets)accountid.Clone(),
				roleid = roleid,
				uclient_sid = uclient_sid,
				cash_add = cash_add,
				award = (RpcDataVector<GNET.Rpcdata.ChargeAwardInfo>)award.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(accountid);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(cash_add);
			os.marshal(award);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(accountid);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref cash_add);
			os.unmarshal(award);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is inclusive: 10240 passes and 10241 fails.
			return size <= 10240;
		}
	}
}
