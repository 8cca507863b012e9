using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The wedding about to open: the one who asked waits for the answer, the spouse answers the
/// server's request (GetMarriedNotify, kept as the RPC rpcid) with agree or refuse.
/// </summary>
public class DlgMarriageOpenReady : DlgPanel
{
    public GameObject WaitNode;
    public GameObject AnswerNode;
    public DlgButton AgreeBtn;
    public DlgButton RefuseBtn;

    private int mRpc;

    public override void OnInit()
    {
        base.OnInit();
        if (AgreeBtn != null)
        {
            AgreeBtn.SetOnClickCallback(OnAgreeClick);
        }
        if (RefuseBtn != null)
        {
            RefuseBtn.SetOnClickCallback(OnRefuseClick);
        }
    }

    /// <summary>hostAsked: the host asked (and waits); otherwise the host answers the request rpcid.</summary>
    public void SetInfo(bool hostAsked, int rpcid = 0)
    {
        mRpc = rpcid;
        if (WaitNode != null)
        {
            WaitNode.SetActive(hostAsked);
        }
        if (AnswerNode != null)
        {
            AnswerNode.SetActive(!hostAsked);
        }
    }

    // 0 agrees, 1 refuses, as DlgMarryEngaged answers the engagement
    private void OnAgreeClick()
    {
        UEC2SDlv.MarryRqset(0, mRpc);
        Close();
    }

    private void OnRefuseClick()
    {
        UEC2SDlv.MarryRqset(1, mRpc);
        Close();
    }
}
