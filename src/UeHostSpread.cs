/*
 * Holds the spread info and online member list received through UpdateInfo. The accessors return
 * null until that data arrives. It also validates a spread code before sending it to be bound.
 */
using UnityEngine;
using GNET;
using GNET.Common;
using GNET.Rpcdata;
public class UeHostSpread
{
    public LongVector mOnline_member;
    public Spread mInfo;
    public UeHostSpread()
    {
    }

    public void UpdateInfo(Spread info,LongVector online_member)
    {
        mInfo = info;
        mOnline_member = online_member;
    }

    /// <summary>
    /// Each character must pass IsLetterOrNum and is stored as its low byte, followed by a
    /// terminating 0. Example: "AB12" becomes 5 bytes ending in 0. The first invalid character
    /// shows a notice and nothing is sent.
    /// </summary>
    public void BindSpreadCode(string code)
    {
        char[] arraye = code.ToCharArray();
        byte[] data = new byte[code.Length + 1];
        for (int idex = 0; idex < code.Length; idex++)
        {
            if (!CommonUtility.IsLetterOrNum(arraye[idex]))
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("GENERALIZE_NUM_INVALIDE"), DlgTipMan.MessageType.ERROR, false);
                return;
            }
            data[idex] = (byte)arraye[idex];
        }
        data[code.Length] = (byte)0;
        UEC2SCmd.BindSpreadCode(data);
    }

    public void RequestInfo()
    {
        UEC2SDlv.GetSpreadInfo();
    }

    public SpreadMember GetSpreadLeader()
    {
        if (mInfo != null)
        {
            return mInfo.leader;
        }
        return null;
    }
    public RpcDataVector<SpreadMember> GetFollowers()
    {
        if (mInfo != null)
        {
            return mInfo.followers;
        }
        return null;
    }
    public LongVector GetOnlineMember()
    {
        return mOnline_member;
    }
}
