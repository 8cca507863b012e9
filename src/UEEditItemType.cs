/// <summary>
/// Kinds of link items in chat input (UEEditItemBase); the number goes into the link text.
/// </summary>
public enum UEEditItemType
{
    Invalide = 0,
    IvtrItem = 1,
    InputCoord = 2,
    TeamCoord = 3,
    AnnounceCoord = 4,
    Voice = 5,
    Emotion = 6,
    PlayerName = 7,
    Sacrifice = 8,
    HomeNewWorld = 9,
    HomeHouseBuy = 10,
    IndoorUpdate = 11,
    HomeInputCoord = 12,
    RedPacket_world_link = 13,
    RedPacket_league_link = 14,
    Web_link = 15,
}
