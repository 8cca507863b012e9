/// <summary>Professions of a player.</summary>
public enum PROFESSION_TYPE
{
    PT_WARRIOR = 0,
    PT_DEMON = 1,
    PT_MAGE = 2,
    PT_DANCER = 3,
    PT_DUELIST = 4,
    PT_ARCHER = 5,
    PROF_MUSE = 6,
}
