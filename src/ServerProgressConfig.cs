using System.IO;

/// <summary>
/// Server progress stages; a stage whose top_n is 0 ends the list. Arrays are stored with their
/// length first.
/// </summary>
public class ServerProgressConfig : DATA_CONFIG
{
    public class Progress
    {
        public int top_n;

        public void load_data(BinaryReader br)
        {
            top_n = br.ReadInt32();
        }
    }

    public Progress[] progress;

    public override void load_data(BinaryReader br)
    {
        progress = new Progress[br.ReadInt32()];
        for (int i = 0; i < progress.Length; i++)
        {
            progress[i] = new Progress();
            progress[i].load_data(br);
        }
    }
}
