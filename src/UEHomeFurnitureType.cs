/// <summary>Kind of a home furniture (furniture_type of its template).</summary>
public enum UEHomeFurnitureType
{
    ERROR = -1,
    NORMAL = 0,
    FLOOR = 1,
    WALL = 2,
    CEILING = 3,
    DOOR = 4,
    WINDOW = 5,
    CARPET = 6,
    MURAL = 7,
    DROPLIGHT = 8,
    FIREPLACE = 9,
}
