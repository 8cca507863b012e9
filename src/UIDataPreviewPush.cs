/// <summary>
/// Reads a preview push row: title, background and description, display switches with their texts,
/// a time window and schedule, a link id, layer and float priority, and trigger and limit settings.
/// </summary>
public class UIDataPreviewPush : UIDataBase
{
    public string title;
    public string bgPath;
    public string desc;
    public bool isShowTime;
    public string timeDesc;
    public bool isShowCountdown;
    public string countdownDesc;
    public string beginTime;
    public string endTime;
    public int timeType;
    public int delay;
    public int period;
    public int linkOperateId;
    public int layer;
    public float priority;
    public int triggerType;
    public int triggerParam;
    public int limitType;
    public int limitParam;
    public int limitThreshold;


    protected override bool ReadData()
    {
        base.ReadData();
        title = ReadStringByID();
        bgPath = ReadString();
        desc = ReadStringByID();
        // Only exactly 1 turns this on; 0, 2 or any other value give false.
        isShowTime = ReadInt() == 1;
        timeDesc = ReadStringByID();
        // Same rule: only 1 shows the countdown.
        isShowCountdown = ReadInt() == 1;
        countdownDesc = ReadStringByID();
        beginTime = ReadString();
        endTime = ReadString();
        timeType = ReadInt();
        delay = ReadInt();
        period = ReadInt();
        linkOperateId = ReadInt();
        layer = ReadInt();
        // Priority is the only float read in this row.
        priority = ReadFloat();
        triggerType = ReadInt();
        triggerParam = ReadInt();
        limitType = ReadInt();
        limitParam = ReadInt();
        limitThreshold = ReadInt();

        return true;
    }
}
