/*
 * A notification of one ladder fight between two roles. It carries both role IDs and names, each
 * side's combo value and rank before and after the fight, the fight result, a connection ID and a
 * one-round knockout flag. The constructor zeroes the scalars and creates both name buffers. Clone
 * clones the names and copies the rest, and marshal and unmarshal walk all fifteen fields in the
 * same order. The change in combo or rank is not stored; with an old rank of 12 and a new rank of
 * 9, the difference of 3 has to be computed from the pair.
 */
using GNET.Common;
using GNET.Rpcdata;

namespace GNET
{
    public class PvpLadderEventNotify : Protocol
    {
        public const int PROTOCOL_TYPE = 861;// 0x035D

        public PvpLadderEventNotify() : base(PROTOCOL_TYPE)
        {
            this.attacker = 0L;
            this.defender = 0L;
            // The names are Octets built here because unmarshal reads into the existing buffers.
            this.attacker_name = new Octets();
            this.defender_name = new Octets();
            this.attacker_old_combo = 0;
            this.attacker_new_combo = 0;
            this.attacker_old_rank = 0;
            this.attacker_new_rank = 0;
            this.defender_old_combo = 0;
            this.defender_new_combo = 0;
            this.defender_old_rank = 0;
            this.defender_new_rank = 0;
            this.battle_result = 0;
            this.uclient_sid = 0U;
            this.is_ko = 0;
        }

        public override object Clone()
        {
            return new PvpLadderEventNotify
            {
                attacker = this.attacker,
                defender = this.defender,
                attacker_name = (Octets)this.attacker_name.Clone(),
                defender_name = (Octets)this.defender_name.Clone(),
                attacker_old_combo = this.attacker_old_combo,
                attacker_new_combo = this.attacker_new_combo,
                attacker_old_rank = this.attacker_old_rank,
                attacker_new_rank = this.attacker_new_rank,
                defender_old_combo = this.defender_old_combo,
                defender_new_combo = this.defender_new_combo,
                defender_old_rank = this.defender_old_rank,
                defender_new_rank = this.defender_new_rank,
                battle_result = this.battle_result,
                uclient_sid = this.uclient_sid,
                is_ko = this.is_ko
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.attacker);
            os.marshal(this.defender);
            os.marshal(this.attacker_name);
            os.marshal(this.defender_name);
            // The eight combo and rank fields are all int. They are written as four attacking-side
            // values, then four defending-side values, with old before new in each pair. A reorder
            // on one side only would decode cleanly but attach numbers to the wrong side or the
            // wrong moment.
            os.marshal(this.attacker_old_combo);
            os.marshal(this.attacker_new_combo);
            os.marshal(this.attacker_old_rank);
            os.marshal(this.attacker_new_rank);
            os.marshal(this.defender_old_combo);
            os.marshal(this.defender_new_combo);
            os.marshal(this.defender_old_rank);
            os.marshal(this.defender_new_rank);
            os.marshal(this.battle_result);
            os.marshal(this.uclient_sid);
            // is_ko is an sbyte, so it holds -128 to 127, and it is written last, after
            // uclient_sid.
            os.marshal(this.is_ko);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.attacker);
            os.unmarshal(ref this.defender);
            os.unmarshal(this.attacker_name);
            os.unmarshal(this.defender_name);
            os.unmarshal(ref this.attacker_old_combo);
            os.unmarshal(ref this.attacker_new_combo);
            os.unmarshal(ref this.attacker_old_rank);
            os.unmarshal(ref this.attacker_new_rank);
            os.unmarshal(ref this.defender_old_combo);
            os.unmarshal(ref this.defender_new_combo);
            os.unmarshal(ref this.defender_old_rank);
            os.unmarshal(ref this.defender_new_rank);
            os.unmarshal(ref this.battle_result);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.is_ko);
            return os;
        }

        override internal bool SizePolicy(int size)
        {
            // The 512 limit covers the two names plus thirteen scalars; 512 passes and 513 fails.
            return size <= 512;
        }

        // ! 进攻方rid
        public long attacker;
        // ! 防守方rid
        public long defender;
        // ! 进攻方角色名
        public Octets attacker_name;
        // ! 防守方角色名
        public Octets defender_name;
        // ! 进攻方旧连胜值
        public int attacker_old_combo;
        // ! 进攻方新连胜值
        public int attacker_new_combo;
        // ! 进攻方旧名次
        public int attacker_old_rank;
        // ! 进攻方新名次
        public int attacker_new_rank;
        // ! 防守方旧连胜值
        public int defender_old_combo;
        // ! 防守方新连胜值
        public int defender_new_combo;
        // ! 防守方旧名次
        public int defender_old_rank;
        // ! 防守方新名次
        public int defender_new_rank;
        // ! 战斗结果
        public int battle_result;
        // ! 链接ID（推送local角色的链接ID，对于进攻方侧没有意义）
        public uint uclient_sid;
        // ! 是否一回合秒杀
        public sbyte is_ko;
    }
}
