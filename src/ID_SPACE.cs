/// <summary>
/// Id spaces of the template store: the same id may name one record in each space.
/// </summary>
public enum ID_SPACE
{
    ID_SPACE_ESSENCE = 0,
    ID_SPACE_CONFIG = 1,
    ID_SPACE_ADDON = 2,
}
