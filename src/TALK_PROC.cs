/// <summary>
/// One line of a scripted talk (a row of the TalkProc UI data, rows in the order of the talk):
/// the talk it belongs to, the talk text ids of its content and speaker name, and the speaker
/// model (path id) with its side.
/// </summary>
public class TALK_PROC : UIDataBase
{
    public enum ModelDirType
    {
        TYPE_LEFT = 0,
    }

    public uint id_talk;
    public uint text;
    public uint text_name;
    public int modelID;
    public ModelDirType modelDir;

    protected override bool ReadData()
    {
        base.ReadData();
        id_talk = ReadUInt();
        text = ReadUInt();
        text_name = ReadUInt();
        modelID = ReadInt();
        modelDir = (ModelDirType)ReadInt();
        return true;
    }
}
