/// <summary>Professions of a player; ids start at 1.</summary>
public enum PROFESSION_TYPE
{
    PT_WARRIOR = 1,
    PT_DEMON = 2,
    PT_MAGE = 3,
    PT_DANCER = 4,
    PT_DUELIST = 5,
    PT_ARCHER = 6,
    PROF_MUSE = 7,
}
