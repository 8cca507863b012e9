/*
 * Tracks the NPC that is serving the host: nidSevNPC holds its id, and any non-zero value means a
 * service is active. On each call, Tick checks the active service and routes both a deferred end
 * and a lost NPC through EndServece.
 */
using UnityEngine;
using GNET;
using GNET.Rpcdata;
using BelraVex;

public class UEService
{
    /// <summary>
    /// 是否结束服务，将下一帧结束服务。上一版本在GS_OnTick中直接调用EndServece();会导致
    /// EndServece去调用ClearTargetState函数，而调用SetTargetState修改_CurTickState为StateNoChange
    /// 之后再次iter的时候迭代器失效，从而导致断言错误。
    /// </summary>
    private bool _endInNextTick = false;

    public long nidSevNPC
    {
        get;
        set;
    }

    /// <summary>
    /// 检查服务的NPC是否可用或合法。
    /// </summary>
    private bool CheckNPCAvailable()
    {
        // The NPC must still resolve from its id and be within 5.0 units of the host, with 5.0
        // itself allowed.
        if (IsInteracting() == false)
            return false;

        UENPC pNPC = UEGlobal.GetNPC(this.nidSevNPC, 0u, false);
        if (pNPC != null)
            return pNPC.DistToHost <= 5.0f;

        return false;
    }

    public void Tick(uint deltime)
    {
        if (IsInteracting() == true)
        {
            // A pending deferred end takes priority over the availability check.
            if (_endInNextTick == true)
            {
                EndServece();
            }
            else
            {
                if (CheckNPCAvailable() == false)
                {
                    EndServece();
                }
            }
        }
    }

    public bool IsInteracting()
    {
        return nidSevNPC != 0;
    }

    public UEService()
    {

    }

    /// <summary>
    /// 发起服务前的预处理部分如果有需求卸载后需要还原的设置都可以放在这里
    /// </summary>
    public void PrepareService()
    {

    }

    public bool BeginNPCService(UENPC npc)
    {
        return true;
    }

    public bool BeginNPCService(long nid)
    {
        // Returns false when the id no longer resolves to an NPC.
        UENPC pNPC = UEGlobal.GetNPC(nid, 0u, false);
        if (pNPC == null)
            return false;

        return BeginNPCService(pNPC);
    }

    public bool BeginSelfService(uint tidNPC)
    {
        return false;
    }

    public void EndServece()
    {

    }
}
