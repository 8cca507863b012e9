/*
 * Carries command 111's int wipeout_tid followed by a single ResultInfo of four ints, with no
 * count in front of it.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 111.
/// </summary>
public class UEGSS2CInstanceWipeoutRe : UEGSCmd
{
    public int wipeout_tid;
    public ResultInfo result;

    public UEGSS2CInstanceWipeoutRe() : base(111) { }

    /// <summary>
    /// Its four ints go out and come back as evaluate_exp, evaluate_money, battle_money and
    /// battle_exp, and both methods must keep that order.
    /// </summary>
    public class ResultInfo
    {
        public int evaluate_exp;
        public int evaluate_money;
        public int battle_money;
        public int battle_exp;

        public void UnMarshal(OctetsStreamLE os)
        {
            evaluate_exp = os.unmarshal_int();
            evaluate_money = os.unmarshal_int();
            battle_money = os.unmarshal_int();
            battle_exp = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(evaluate_exp);
            os.marshal(evaluate_money);
            os.marshal(battle_money);
            os.marshal(battle_exp);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(wipeout_tid);
        // result has no initializer, so it must be set before Marshal is called.
        result.Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        wipeout_tid = os.unmarshal_int();
        // A new ResultInfo is created for each read, so an earlier result object is left
        // untouched.
        result = new ResultInfo();
        result.UnMarshal(os);
    }
}
