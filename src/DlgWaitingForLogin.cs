using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The wait for a login answer: while the account queues for the server, shows its place in the
/// queue and whether that is the VIP queue.
/// </summary>
public class DlgWaitingForLogin : DlgPanel
{
    public UILabel _queueIndex;
    public GameObject _vipQueue;

    public override void OnShow()
    {
        base.OnShow();
        RefreshQueue();
    }

    /// <summary>
    /// The place stored by the last QueueInfo; nothing while not queuing.
    /// </summary>
    public void RefreshQueue()
    {
        UELogin login = UELogin.Get();
        bool queuing = login.QueueIndex > 0;
        if (_queueIndex != null)
        {
            _queueIndex.text = queuing ? login.QueueIndex.ToString() : string.Empty;
        }
        if (_vipQueue != null)
        {
            _vipQueue.SetActive(queuing && login.InVipQueue);
        }
    }
}
