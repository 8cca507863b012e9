/// <summary>Profession ids run from 1 below SIZE (see PROFESSION_TYPE).</summary>
public enum UEProf
{
    SIZE = 8,
}
