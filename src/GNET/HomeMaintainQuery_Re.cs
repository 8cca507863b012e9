/*
 * Reply of protocol type 1538 made of seven ints: retcode, uclient_sid, time, money, statu,
 * next_maintain_money and takeback_time. marshal and unmarshal walk them in that order, and Clone
 * copies each.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class HomeMaintainQuery_Re : Protocol
	{
		public int retcode;
		public int uclient_sid;
		public int time;
		public int money;
		public int statu;
		public int next_maintain_money;
		public int takeback_time;
		
		public const int PROTOCOL_TYPE = 1538;

		public HomeMaintainQuery_Re() : base ( PROTOCOL_TYPE ) 
		{
			retcode = 0;
			uclient_sid = 0;
			time = 0;
			money = 0;
			statu = 0;
			next_maintain_money = 0;
			takeback_time = 0;
		}
		public override Object Clone()
		{
			HomeMaintainQuery_Re retval = new HomeMaintainQuery_Re();
			retval.retcode = retcode;
			retval.uclient_sid = uclient_sid;
			retval.time = time;
			retval.money = money;
			retval.statu = statu;
			retval.next_maintain_money = next_maintain_money;
			retval.takeback_time = takeback_time;
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			// Every field has the same int type, so reordering on only one side would decode
			// without error yet put values in the wrong fields. Both sequences must change
			// together.
			os.marshal(retcode);
			os.marshal(uclient_sid);
			os.marshal(time);
			os.marshal(money);
			os.marshal(statu);
			os.marshal(next_maintain_money);
			os.marshal(takeback_time);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref time);
			os.unmarshal(ref money);
			os.unmarshal(ref statu);
			os.unmarshal(ref next_maintain_money);
			os.unmarshal(ref takeback_time);
			return os;
		}
		
		internal override bool SizePolicy(int size) 
		{
			// Accepts sizes up to 1024.
			return size<=1024;
		}
	}
}
