using System;
using System.Collections.Generic;

/// <summary>
/// One active task as the server sends it in the task list.
/// </summary>
public class InfoTask
{
    public uint taskTID;
    public int taskState;
    public int quality;
    public uint timeStampReceiveTask;
    public uint timeStampLastIO;
    public uint timeUsedOnLastIO;
    public uint timeLimit;
    public List<uint> finishedSubTargetList;
    public long NPCID;
    public List<uint> subTargetIDList;
    public List<long> summonedUniteList;
    public Dictionary<int, int> slotNumMap;
}
