/// <summary>Sign-up check results under their other name: the values of UEDungeon.DUNGEON_REGISTE_RESULT.</summary>
public static class CanRegisterType
{
    public const UEDungeon.DUNGEON_REGISTE_RESULT CanRegister = UEDungeon.DUNGEON_REGISTE_RESULT.REGISTE_OK;
}
