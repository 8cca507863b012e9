/// <summary>
/// A short-lived object a skill puts in the world (a trap, a field, a flying bolt).
/// </summary>
public class UESubObj : UEObject
{
    public UESubObj(UESubObjMan man)
    {
        SubObjMan = man;
    }

    public override bool IsSubObj() { return true; }

    public UESubObjMan SubObjMan { get; private set; }

    public long SID { get; set; }

    // the life of the object: one found again by its id must have the same stamp
    public uint BornStamp { get; set; }

    /// <summary>
    /// The server says the object hit: its life is over and it leaves the world.
    /// </summary>
    public void TakeEffect(UEGSS2CSubObjTakeEffect cmd)
    {
        SubObjMan.SubObjLeave(SID);
    }
}
