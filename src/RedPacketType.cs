/// <summary>Channel a red packet is sent to.</summary>
public enum RedPacketType
{
    ERROR = -1,
    World = 0,
    League = 1,
}
