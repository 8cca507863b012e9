/// <summary>Main tabs of the ranking dialog.</summary>
public enum MainType
{
    PlayerLevel = 0,
    OccPlayerLevel = 1,
    SingleValues = 2,
    Mount = 3,
    Wings = 4,
    Servents = 5,
    Horcrux = 6,
    MilitaryTitle = 7,
    HundredTower = 8,
    SocialRank = 9,
    War = 10,
}
