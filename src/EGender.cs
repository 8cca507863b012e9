namespace UEDGameSystem
{
    /// <summary>Genders by gender id.</summary>
    public enum EGender
    {
        Male = 0,
        Female = 1,
    }
}
