/// <summary>Direction of a private chat message.</summary>
public enum MsgOrientation
{
    IN = 0,
    OUT = 1,
}
