/// <summary>What the demo player dialog shows.</summary>
public enum DEMOPLAYER_UI_TYPE
{
    DEMO_PLAYER_EQUIP = 0,
}
