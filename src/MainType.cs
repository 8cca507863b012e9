/// <summary>
/// The ranking sub pages DlgRanksList keeps, one per kind of ranking list.
/// </summary>
public enum MainType
{
    SingleValues = 0,
    Mount = 1,
    Wings = 2,
    Servents = 3,
    Horcrux = 4,
    MilitaryTitle = 5,
    PlayerLevel = 6,
    OccPlayerLevel = 7,
    SocialRank = 8,
    War = 9,
    HundredTower = 10,
}
