using UnityEngine;

/// <summary>
/// A matter as the server describes it when it comes into sight.
/// </summary>
public class InfoMatter
{
    public long mid;
    public uint tid;
    // 0 mine, 1 dynamic object, 2 item, 16 money
    public int type;
    public Vector3 pos;
    // amount of a money matter
    public int money;
}
