using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using BelraVex;
using Xunit;

// The host's jobs (tasks, adventure, dungeons, arena and duel, transform, quick goto) through the
// first commit's managers, handlers and dialogs, with the host entered into a world as the game
// does it (start, then SyraTixRun.StartGame).
public class TaskTests : IDisposable
{
    const float kFrame = 1f / 30f;
    readonly string mData;
    readonly RES_LOAD_TYPE mLoadType;
    readonly GameObject mMain;

    public TaskTests()
    {
        string root = AppContext.BaseDirectory;
        while (root != null && !File.Exists(Path.Combine(root, "Game.sln"))) root = Path.GetDirectoryName(root);
        mData = Path.Combine(Path.GetTempPath(), "TaskTests", Guid.NewGuid().ToString("N"));
        EngineLoop.Initialize(Path.Combine(root, "Assets"), mData);
        Directory.CreateDirectory(mData);
        File.Copy(Path.Combine(Application.streamingAssetsPath, "debugconf.txt"), Path.Combine(mData, "debugconf.txt"));
        UEPlatform.Platform.DEBUG_CONFIG_FILE = Path.Combine(mData, "debugconf.txt");
        mLoadType = UEPlatform.Platform.CurResLoadType;
        mMain = new GameObject("MainFramework");
        mMain.AddComponent<UEMainFrame>();
        for (int i = 0; i < 600 && !(UIManager.Instance.GetDialog<DlgLogin>() != null && UIManager.Instance.GetDialog<DlgLogin>().IsShow()); i++)
            EngineLoop.RunFrame(kFrame);
        // The server chosen on the server list (the shipped list's local one), as the session keeps
        // it once connected.
        UEGlobal.GetServerListMan().SetSelectID(1, 0);
        UEServerInfo server = UEGlobal.GetServerListMan().GetSelectServer();
        Assert.NotNull(server);
        typeof(UESession).GetProperty("curSever").SetValue(UEGlobal.GetSession(), server);
        UEGlobal.GetGameRun().StartGame(1, Vector3.zero);
        EngineLoop.RunFrame(kFrame);
        UEC2SCmd.GetCmdCache().RemoveAllCmds();
    }

    public void Dispose()
    {
        UEC2SCmd.GetCmdCache().RemoveAllCmds();
        UEGlobal.GetGameRun().EndGame();
        UnityEngine.Object.Destroy(mMain);
        UIManager.Instance.CloseAllDialogBut(null);
        EngineLoop.RunFrame(kFrame);
        BelraVexRoot.Release();
        UEPlatform.Platform.CurResLoadType = mLoadType;
        try { Directory.Delete(mData, true); } catch (IOException) { }
    }

    // The commands that waited for the session (no link in the tests), oldest first.
    static List<UEGSCmd> Sent()
    {
        FieldInfo f = typeof(UEC2SCmd.CmdCache).GetField("mCmds", BindingFlags.NonPublic | BindingFlags.Instance);
        return (List<UEGSCmd>)f.GetValue(UEC2SCmd.GetCmdCache());
    }

    static int Receive(UEGSCmd cmd)
    {
        return new UEGSCmdHandler().ProcessCmd(cmd);
    }

    // ---- tasks (job 25) ----

    // A task of the task data file: key task 100 (level 10 to take, redo not allowed) and branch
    // task 101 counted in group 7, at most 2 finishes.
    static void LoadTasks()
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter w = new BinaryWriter(ms, Encoding.UTF8, true);
        w.Write(1); w.Write(2);                 // version, dataVersion
        w.Write(1); w.Write(900u); w.Write("Talk to the smith");
        w.Write(2);
        WriteTask(w, 100u, "Find the smith", UETaskDef.TaskType.TASK_KEY, -1, false, 0u, 10);
        WriteTask(w, 101u, "Ore for the forge", UETaskDef.TaskType.TASK_BRANCH, 7, true, 2u, 0);
        ms.Position = 0;
        Assert.True(UEGlobal.GetTaskMan().Load(ms));
    }

    static void WriteTask(BinaryWriter w, uint id, string name, UETaskDef.TaskType type, int group, bool redo, uint max, int minLevel)
    {
        w.Write(id); w.Write(name); w.Write("desc " + id); w.Write((int)type); w.Write(group);
        // canBeShown canRedo clientTrigManually recFinishCount needRecord forceTrace absTime
        // needClientGetAward renameTask autoHelp
        foreach (bool b in new[] { true, redo, true, group >= 0, true, false, false, false, false, false }) w.Write(b);
        w.Write(max); w.Write(0u); w.Write(0u); w.Write(3u);   // maxFinishCount timeLimit timeInterval targetTotalScore
        w.Write(0); w.Write("");                               // help
        w.Write(false); w.Write(false); w.Write(0); w.Write(0f); w.Write(0f); w.Write(0f); w.Write(0f);
        if (minLevel > 0)
        {
            w.Write(1); w.Write((int)UETaskDef.ETaskCondition.enumTCLevel); w.Write(minLevel); w.Write(0);
        }
        else
        {
            w.Write(0);
        }
        w.Write(1);                                            // one target: 3 ores
        w.Write(900u); w.Write((int)UETaskDef.EFinishMethod.enumTMMine); w.Write(0u);
        w.Write(false); w.Write(false); w.Write(0); w.Write(0f); w.Write(0f); w.Write(0f); w.Write(0f);
        w.Write(55u); w.Write(0); w.Write(3);
        w.Write(1); w.Write((int)UETaskDef.ETaskOperation.enumTOGold); w.Write(500L); w.Write(0);
    }

    [Fact]
    public void TaskIsAskedForAndTheTaskListShowsIt()
    {
        LoadTasks();
        UEGlobal.GetHostPlayer().Level = 12;
        Assert.Equal(UEHostTask.TaskState.NotSelf_Acceptable, UEGlobal.GetHostTaskMan().GetTaskState(100));

        // Taking the task sends the request notify with the task id.
        Assert.True(UEHostTask.TrackTask(100));
        UEGSC2STaskNotify req = Assert.IsType<UEGSC2STaskNotify>(Assert.Single(Sent()));
        Assert.Equal((byte)UETaskDef.ECliNotif.enumCliNotifyReqTask, req.notify_type);
        Assert.Equal(100u, req.task_id);

        // The server's task list: the task held with 2 ores of 3 gathered.
        UEGSS2CTaskList list = new UEGSS2CTaskList();
        InfoTask held = new InfoTask { taskTID = 100, finishedSubTargetList = new List<uint>(), subTargetIDList = new List<uint> { 0 },
            summonedUniteList = new List<long>(), slotNumMap = new Dictionary<int, int> { { 0, 2 } } };
        list._taskList.Add(held);
        list._taskList.Add(new InfoTask { taskTID = 4242 });   // unknown to the data: left out
        Assert.Equal(0, Receive(list));

        UEHostTask host = UEGlobal.GetHostTaskMan();
        UETaskDef.ActiveTask main = host.GetActiveMainTask();
        Assert.Equal(100u, main.taskTID);
        Assert.Null(host.GetActiveTaskByID(4242));
        Assert.Equal(2u, main.GetCurrentScore());
        Assert.True(main.IsNeedGatherMine());
        Assert.Equal(500L, main.taskTemp.GetGoldAwardPoint());
        Assert.Equal(UEHostTask.TaskState.OnSelf_CannotGetPrize_CanTracing, host.GetTaskState(100));

        // The main menu's task button opens the task window on its task list.
        DlgMainMenu menu = UEGlobal.GetUIMan().OpenDialog<DlgMainMenu>(false);
        menu._dailyTaskButton.SimulateClick();
        EngineLoop.RunFrame(kFrame);
        Assert.True(UEGlobal.GetUIMan().GetDialog<DlgTaskMain>().IsShow());
        DlgFeederTask feeder = UEGlobal.GetUIMan().GetDialog<DlgFeederTask>();
        Assert.True(feeder.IsShow());
        DlgFeederTask.FeederTaskParam row = Assert.Single(feeder._innerData);
        Assert.Equal("Find the smith", row.name);
        Assert.Equal(2u, row.curScore);
        Assert.Equal(3u, row.maxScore);
    }

    [Fact]
    public void TaskIsRefusedBelowItsLevelWhenHeldAndWhenDone()
    {
        LoadTasks();
        UEHostTask host = UEGlobal.GetHostTaskMan();
        UEGlobal.GetHostPlayer().Level = 9;
        Assert.False(host.CheckCanReceiveTaskMannually(100));
        Assert.Equal(UEHostTask.TaskState.NotOnSelf_Unacceptable_NotCompleted, host.GetTaskState(100));
        UEHostTask.TrackTask(100);
        Assert.Empty(Sent());

        // Finished once (bits 200 and 201 of the bitset): a task that cannot be redone is refused.
        UEGlobal.GetHostPlayer().Level = 10;
        Assert.True(host.CheckCanReceiveTaskMannually(100));
        UEGSS2CTaskList list = new UEGSS2CTaskList();
        list._finishedTaskList.taskCount = 101;
        list._finishedTaskList.arrBitset = new byte[26];
        list._finishedTaskList.arrBitset[25] = 0x03;
        // Branch task 101 finished once of its two (group 7).
        list._taskFinishCounterInfo.count = 1;
        list._taskFinishCounterInfo.dataList = new[] { new UEGSS2CTaskList.FinishCounterData { groupID = 7, finishCount = 1 } };
        Receive(list);
        Assert.True(host.IsTaskComplete(100));
        Assert.False(host.CheckCanReceiveTaskMannually(100));
        Assert.Equal(UEHostTask.TaskState.NotOnSelf_Unacceptable_Completed, host.GetTaskState(100));
        Assert.Equal("1/2", host.GetTaskCompleteDes(101));
        Assert.True(host.CheckCanReceiveTaskMannually(101));

        // The second finish reaches the count limit.
        list._taskFinishCounterInfo.dataList[0].finishCount = 2;
        Receive(list);
        Assert.False(host.CheckCanReceiveTaskMannually(101));

        // A held task is not asked for again.
        list._taskFinishCounterInfo.count = 0;
        list._taskList.Add(new InfoTask { taskTID = 101, finishedSubTargetList = new List<uint>(), subTargetIDList = new List<uint>(),
            summonedUniteList = new List<long>(), slotNumMap = new Dictionary<int, int>() });
        Receive(list);
        Assert.False(host.CheckCanReceiveTaskMannually(101));
        Assert.Empty(Sent());
    }
}
